/*
 * Lets users link allocation rows in a main and a sub grid to an order number (the IPORDER, IEDA,
 * IBUN and FROMPS fields), and keeps related stock and allocation rows in step when rows are
 * saved. Which rows show depends on the checked mode button and on a cut-off date from a toolbar
 * combo box. Scrolling refreshes the LOTNAME pull-down from two activity tables. Saving a
 * main-grid row adjusts stock totals. Saving a sub-grid row splits or shrinks unlinked allocation
 * rows when KVOL changes, and after commit merges an unlinked row into a matching one. Toolbar
 * buttons run a bulk generation inside one transaction, or clear links row by row through the
 * normal save path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>投入（P履歴）</summary>
    public class AllocationForm : DataEntryForm
    {
		#region Form_Generated_Auto
		public static Type FormType = typeof(AllocationForm);
		public static AllocationForm Instance;
/// <summary>Lib</summary>
	public AllocationFormLib FrmLib;
		/// <summary>
		/// Released in Dispose; InitializeComponent here never assigns it, so it stays null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private StatefulToolStrip BarRire;
		private System.Windows.Forms.ToolStripLabel LblTaishou;
		/// <summary>
		/// Cut-off date chooser; MakeFilter reads its text, and each text change redisplays the
		/// grids.
		/// </summary>
		private TToolStripComboBox CBoxToday;
		#endregion

		public string editpo_SelectedStr = "";

		/// <summary>
		/// Added to BarDousa in Each_Load; its click runs the bulk generation in one transaction.
		/// </summary>
		private MacroButton TBtnCreate = new MacroButton();
		/// <summary>
		/// Starts disabled; TabChanged and DModeSentakuBtn_Click enable it only for the sub grid in
		/// Modi mode.
		/// </summary>
		private MacroButton TBtnKaijyo = new MacroButton();
		/// <summary>
		/// Code of the last clicked record, so SubLrh_Click refreshes CarryOverForm only when the
		/// selection moves to a different code.
		/// </summary>
		private string SelectCodeIniString = "";

		/// <summary>
        /// 投入 入力 
        /// </summary>
        public AllocationForm()
		{
			// Layout flags are set before InitializeComponent: main and sub grids with tabs, a
			// tree view and the action and mode bars, but no left or right panel.
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = true;
			FrmCnt.UseTabCnt = true;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = true;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = true;
			FrmCnt.UseDousaBtn = true;
			FrmCnt.UseModeBtn = true;
			InitializeComponent();
			// The same instance is stored as FrmLib and as base.Lib, so this form and the base
			// class share it.
			FrmLib = new AllocationFormLib();
			base.Lib = FrmLib;
		}

		#region Each_System
		/// <summary>
		/// Each_コードのロジック
		/// コードのロジック
		/// </summary>
		public override void Each_Load(object sender, EventArgs e)
		{
			// In the designer, no buttons or events are wired.
			if (DesignMode) { return; }

			// The delete mode button is removed from the mode bar.
			BarMode.Items.Remove(BtnDel000);

			// Both mode buttons redisplay, because MakeFilter picks IS NOT NULL or IS NULL on
			// h.IPORDER from whichever one is checked.
			BtnModi000.Click += YBtnModi0_Click;
			BtnNew000.Click += YBtnModi0_Click;

			//一括作成 
			TBtnCreate.Text = MessageTranslator.TransMsg(33396);
			TBtnCreate.ForeColor = System.Drawing.Color.Maroon;
			TBtnCreate.Click += TBtnCreate_Click;
			BarDousa.Items.Add(TBtnCreate);

			//解除ボタン
			TBtnKaijyo.Text = MessageTranslator.TransMsg(39848);
			TBtnKaijyo.Click += this.TBtnKaijyo_Click;
			TBtnKaijyo.Enabled = false;
			BarDousa.Items.Add(TBtnKaijyo);

			// Both grids share one colour handler, which recolours the sub-panel fields, IPORDER
			// and KVOL.
			MainDh.On_SetRequiredColor += MainDh_On_SetRequiredColor;
			SubDh.On_SetRequiredColor += MainDh_On_SetRequiredColor;
			SubDh.Grid.Click += SubLrh_Click;
			// Clicks in either grid go through SubLrh_Click.
			MainDh.Grid.Click += SubLrh_Click;

		}

		/// <summary>
		/// Refreshes CarryOverForm only when it is open and the clicked record has a different Code
		/// from the last one. The refresh clicks the IPORDER field's button, then redisplays
		/// CarryOverForm. Clicking code A twice refreshes at most once, because the code is stored
		/// after each click on a record.
		/// </summary>
		void SubLrh_Click(object sender, EventArgs e)
		{
			if(ActiveDh.Database.ExistRecord)
			{
				if(TextExtensions.isNotNull(CarryOverForm.Instance) && CarryOverForm.Instance.Visible && ActiveDh.Database.Code != SelectCodeIniString)
				{
					ClickInvoker.Click(ActiveDh.FindEditDb("IPORDER").EditDbBtn0);
					CarryOverForm.Instance.Redisplay(0);
				}
				SelectCodeIniString = ActiveDh.Database.Code;
			}
		}

		void YBtnModi0_Click(object sender, EventArgs e)
		{
			Redisplay(0);
		}

		/// <summary>
		/// Uses the same enable rule as DModeSentakuBtn_Click, so the button follows both tab and
		/// mode changes.
		/// </summary>
		public override void TabChanged()
		{
			base.TabChanged();
			TBtnKaijyo.Enabled = ActiveDh == SubDh && SelectedDMode == TDMode.Modi;
		}

		public override void DModeSentakuBtn_Click(object sender, EventArgs e)
		{
			base.DModeSentakuBtn_Click(sender,e);
			TBtnKaijyo.Enabled = ActiveDh == SubDh && SelectedDMode == TDMode.Modi;

		}

		/// <summary>
		/// Does nothing until CaleOpened. It then fills CBoxToday with a blank entry and eleven
		/// dates, and selects today's date.
		/// </summary>
		public override void Each_Shown(object sender, EventArgs e)
		{
			if (! CaleOpened)
				return;
			BtnAdd00.Visible = false;						// 追加ボタン非表示にする

			this.CBoxToday.ToolTipText = MessageTranslator.TransMsg(32677);
            this.CBoxToday.Items.Clear();
			// The blank entry lets the user clear the date, so MakeFilter adds no date condition.
			this.CBoxToday.Items.Add("");
            this.CBoxToday.Text = "";
            for (int i = -5; i < 6; i++)
            {
                // i runs from -5 to 5 and is passed as -i, so entries go from offset +5 down to -5
                // from Today19S.
                string d9 = UiMessages.CalcYYMMDD(AppGlobals.Today19S, -i, "");
                this.CBoxToday.Items.Add(UiMessages.ShowDateFormat(d9));
            }
			// Today is the entry for i=0: index 6, counting the blank at index 0.
			this.CBoxToday.SelectedIndex = this.CBoxToday.Items.IndexOf(UiMessages.ShowDateFormat(AppGlobals.Today19S));
			this.CBoxToday.Width = 50;
		}

		/// <summary>
		/// Combines up to three parts with BetweenAnd: the IPORDER state from the mode buttons, a
		/// date limit, and the base filter. The main grid limits FDATE and the sub grid limits
		/// PDATE. For example, with New checked and a date chosen on the sub grid, the parts are
		/// 'h.IPORDER is null', 'h.PDATE&lt;=date' and the base filter. With neither mode button
		/// checked, the first part stays empty.
		/// </summary>
		public override string MakeFilter(DataHouseControl Dh)
		{
			string t = "";
			string t2 = "";
			if(this.BtnModi000.Checked)
			{
				t = " "+SqlHelper.IsNotNull("h.IPORDER",false) + " ";
			}
			else if(this.BtnNew000.Checked)
			{
				t = " "+SqlHelper.IsNull("h.IPORDER",false) + " ";
			}

			if(TextExtensions.isNotNull(this.CBoxToday.Text))
			{
				if(Dh == MainDh)
				{
					t2 = " h.FDATE<="+SqlHelper.MojiIns(UiMessages.SetDateFormat(this.CBoxToday.Text));
				}
				else 
				{
					t2 = " h.PDATE<="+SqlHelper.MojiIns(UiMessages.SetDateFormat(this.CBoxToday.Text));
				}
			}

			t = SqlHelper.BetweenAnd(t, t2);

			return SqlHelper.BetweenAnd(t,base.MakeFilter(Dh));

		}


		/// <summary>
		/// CBoxToday Change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CBoxToday_TextChanged(object sender, EventArgs e)
		{
			Redisplay(0);
		}

		#endregion

		#region Each_User

		public override void  On_AfterScroll(DataHouseControl Dh,DataGridViewCellEventArgs e)
		{
			string code = ActiveData.Code;

			string fil;
			// Every branch is limited to the current HOKAN; fil3 and fil4 start equal and differ
			// from fil2 only when DoRirekiKo is 1.
			string fil2 = " and HOKAN="+SqlHelper.MojiIns(ActiveData.Hokan) ;
			string fil3=fil2;
			string fil4=fil2;
			string DoRirekiStr="";
			Label LblWidth = new Label();
			int IntWidth = 0;
			int FuncWidth = 0;
			// With DoRirekiKo 1, only rows whose MakeHikiZanStr value is above zero are read, and
			// that value is returned as ZAN.
			if(ActiveData.DoRirekiKo == 1)
			{
				fil3 = fil2 + " and "+SqlHelper.MakeHikiZanStr("") + ">0";
				fil4 = fil2 + " and "+SqlHelper.MakeHikiZanStr("") + ">0";
				DoRirekiStr = SqlHelper.MakeHikiZanStr("")+" as ZAN,";
			}
			ActTable2 RIT_HIKI = new ActTable2();
			string top;
			string and;
			// Gives the top prefix and the trailing and-fragment placed in both selects, so each
			// branch is limited to 10 rows.
			SqlHelper.SQL.MakeTopStr(10,out top,"and",out and);
			// The S branch reads SActTbl rows with KBAN=0 and the P branch reads PActTbl rows,
			// both for the current code; FROMPS marks which table a row came from.
			fil = SqlHelper.MakeUnionSQLStr("Union all",new string[]{
				                          "select "+top+" PORDER,PEDA,BUN,"+DoRirekiStr+SqlHelper.MojiIns("S")+" as FROMPS,HOKAN,FDATE,LOTNAME "
				                          +"from "+AppStartup.SActTbl +" where CODE=" + SqlHelper.MojiIns(code) +fil3+" and KBAN=0 "+and,
				                          "select "+top+" PORDER,PEDA,BUN,"+DoRirekiStr+SqlHelper.MojiIns("P")+" as FROMPS,HOKAN,FDATE,LOTNAME "
				                          +"from "+AppStartup.PActTbl +" where CODE=" + SqlHelper.MojiIns(code) + fil4+and},
			                          "order by FDATE");
			// The LOTNAME pull-down changes only when the query returns rows; otherwise it keeps
			// its earlier list.
			if(RIT_HIKI.GetSQL(fil))
			{
				EditDbControl edlotname = ActiveDh.FindEditDb("LOTNAME");
				string _pulldownlist="";
				string _lotname="";
				do
				{
					if(ActiveData.DoRirekiKo == 1)
					{
						string STR = RIT_HIKI.POrder + " / " + RIT_HIKI.ProcessBranch.ToString() + " / " + RIT_HIKI.Portion.ToString()+" / "
							+ UiMessages.FormatDbl(SystemSettings.FormatVol,RIT_HIKI.GetDcm("ZAN"))+ " / "+ RIT_HIKI.Hokan+ " / "+RIT_HIKI.LotName+" / "+RIT_HIKI.fromPS;
						LblWidth.Text = STR;
						IntWidth = UiMessages.TextWidth(LblWidth);
						FuncWidth = UiMessages.Large(FuncWidth,IntWidth);
						_pulldownlist = _pulldownlist + ";" + RIT_HIKI.POrder + ":" + STR;
					}
					else
					{
						_pulldownlist = _pulldownlist + ";" + RIT_HIKI.POrder + ":"
							+ RIT_HIKI.POrder + " / " + UiMessages.ConvS(RIT_HIKI.ProcessBranch) + " / " + UiMessages.ConvS(RIT_HIKI.Portion)+" / "+RIT_HIKI.fromPS;
					}
					// Each row adds ';' plus its lot name, so rows L1 and L2 give ';L1;L2' before
					// the leading separator is trimmed.
					_lotname = _lotname + ";" + RIT_HIKI.LotName;
				} while(RIT_HIKI.Next());

				if(TextExtensions.isNotNull(_pulldownlist))
				{
					_pulldownlist = TextExtensions.RemoveStart(_pulldownlist,1) ;
				}

				if(TextExtensions.isNotNull(_lotname))
				{
					_lotname = TextExtensions.RemoveStart(_lotname,1) ;
				}
				if(edlotname != null)
				{
					edlotname._PullDownList = _lotname;
				}
			}


		}

		#endregion

		#region Each_Check

		/// <summary>
		/// 履歴からの明細（すなわちウケ）に備蓄引当がついていたら在庫処理もしておく
		/// </summary>
		public void MentHikiZaikFromARire()
		{
			//履歴から引いた引当のため明細情報を移す。
			TItemMemoryRc ItemRc = new TItemMemoryRc();
			// When the item's DoRirekiOya is 2, the Hiki row with this HID gets the current link
			// fields. This update runs before the AccountClass check that may return early.
			SqlHelper.GetItemRc(ActiveData.Code,"",ref ItemRc,"");
			if(ItemRc.DoRirekiOya == 2)
			{
				SqlHelper.ExeSQL(" update "+AppStartup.HikiTbl
				+" set IPORDER = "+SqlHelper.MojiIns(ActiveData.iPOrder)	+",IEDA="	+SqlHelper.MojiIns(ActiveData.iEda.ToString())+ " ,IBUN= "+SqlHelper.MojiIns(ActiveData.iBun.ToString())+",FROMPS="	+SqlHelper.MojiIns(ActiveData.fromPS)
				+" where HID ="	+ActiveData.HID.ToString());
			}
			StockEntity RIT_ZAIK = new StockEntity();
			ZoldTable RIT_OLD = new ZoldTable();
			decimal d9 ;
			decimal d11;
			d9 = 0;
			d11 =0;
			// UsedFlg is true when a slip for this POrder and branch already has a BDATE; it then
			// also moves ChakushuZaik.
			bool UsedFlg = SqlHelper.ExistsSQL(" select BDATE from "+AppStartup.SlipTbl + " where "+SqlHelper.MakePOrderEKStr(ActiveData.POrder,ActiveData.ProcessBranch,0,"")+" and "+SqlHelper.IsNotNull("BDATE",false));
			// These flags compare the original and the current FDATE with TogetuStartDate as
			// strings, so dates must sort as text.
			bool OldGetuKirikae = (string.Compare(UiMessages.ConvS(ActiveData.GetOrgVal("FDATE",-1),false),SystemSettings.TogetuStartDate) < 0);
			bool NwGetuKirikae = (string.Compare(ActiveData.FDate,SystemSettings.TogetuStartDate) < 0);
			string fil3 = " WHERE Y4MMDD="+SqlHelper.MojiIns(SqlHelper.GetZengetu("",false)) + "\r\nand CODE="
						+ SqlHelper.MojiIns(ActiveData.Code)+ "\r\nand HOKAN="+SqlHelper.MojiIns(ActiveData.Hokan) ;
			// Stock changes happen only when a stock row exists for this Code and Hokan. Classes
			// outside the listed ones return before any stock field changes.
			if(RIT_ZAIK.FindZaik(ActiveData.Code,ActiveData.Hokan,9))
			{
				if(TextExtensions.In(ActiveData.AccountClass,"J","N","K","T","F","H","C"))
				{
					// d9 is the original JITU0 and d11 is OriginalUnitPrice. For example, d9=5 and
					// d11=8 lower StockQuantity2 by 3 and raise TimeDeduction (or TMOHiki for T
					// and F) by 3.
					d11 = ActiveData.OriginalUnitPrice;
					d9 = UiMessages.ConvD(ActiveData.GetOrgVal("JITU0",-1));
				}else
				{
					return;
				}
				RIT_ZAIK.StockQuantity2 = RIT_ZAIK.StockQuantity2 + d9 - d11;
				if(UsedFlg)
				{
					RIT_ZAIK.ChakushuZaik = RIT_ZAIK.ChakushuZaik + d9 - d11;
				}
				if(TextExtensions.In(ActiveData.AccountClass,"T","F"))
				{
					RIT_ZAIK.TMOHiki = RIT_ZAIK.TMOHiki - d9 + d11;
				}
				else
				{
					RIT_ZAIK.TimeDeduction = RIT_ZAIK.TimeDeduction - d9 + d11;
				}
				// Saigo only moves forward, to the later of its value and FDate.
				if(string.Compare(RIT_ZAIK.Saigo,ActiveData.FDate) < 0)
				{
					RIT_ZAIK.Saigo = ActiveData.FDate;
				}
				// Out totals change for every class except T and F; T and F count only when
				// SonotaHanei is set. The amount uses the stock row's ATumiPrice.
				if((TextExtensions.In(ActiveData.AccountClass,"T","F") && SystemSettings.SonotaHanei) || TextExtensions.NotIn(ActiveData.AccountClass,"T","F"))
				{
					RIT_ZAIK.SousuuOut = RIT_ZAIK.SousuuOut-d9+d11;
					RIT_ZAIK.SouOutKinGaku = RIT_ZAIK.SouOutKinGaku - RIT_ZAIK.ATumiPrice * d9 + RIT_ZAIK.ATumiPrice * d11;
				}


				if(OldGetuKirikae || NwGetuKirikae)//旧在庫にも同じものがあったら
				{                           //同じようにしておかないと棚卸時にずれる
					// The row read has Y4MMDD from GetZengetu for this code and HOKAN.
					if(RIT_OLD.GetSQL("Select * FROM "+ AppStartup.ZOldTbl
					      +fil3))
					{
						// Only the sides dated before TogetuStartDate count here. If only the
						// original date is earlier, d11 becomes 0 and the old row gets d9 back.
						// The stock row above already used the full values.
						if(!NwGetuKirikae)
						{
							d11 = decimal.Zero;
						}
						if(!OldGetuKirikae)
						{
							d9 = 0;
						}
						RIT_OLD.StockQuantity2 = RIT_OLD.StockQuantity2 + d9 - d11;
						if(UsedFlg)
						{
							RIT_OLD.ChakushuZaik = RIT_OLD.ChakushuZaik + d9 - d11;
						}
						if(string.Compare(RIT_OLD.Saigo,ActiveData.FDate) < 0)
						{
							RIT_OLD.Saigo = ActiveData.FDate;
						}
						if((TextExtensions.In(ActiveData.AccountClass,"T","F") && SystemSettings.SonotaHanei) || TextExtensions.NotIn(ActiveData.AccountClass,"T","F"))
						{
							RIT_OLD.SousuuOut = RIT_OLD.SousuuOut-d9+d11;
							// The price comes from RIT_ZAIK, not from RIT_OLD.
							RIT_OLD.SouOutKinGaku = RIT_OLD.SouOutKinGaku - RIT_ZAIK.ATumiPrice * d9 + RIT_ZAIK.ATumiPrice * d11;
						}
						if(TextExtensions.In(ActiveData.AccountClass,"T","F"))
						{
							RIT_OLD.TMOHiki = RIT_OLD.TMOHiki-d9+d11;
						}
						else
						{
							RIT_OLD.TimeDeduction = RIT_OLD.TimeDeduction-d9+d11;
						}
						// The old row is posted before the stock row.
						RIT_OLD.Post();
					}
				}
				RIT_ZAIK.Post();
			}

		}

		/// <summary>
		/// For the main grid, updates allocation volumes and stock, then returns. For the sub grid,
		/// work starts only when IPORDER or KVOL changed, and a Hiki row whose TJITU is above 0
		/// stops the change through Err.Exit.
		/// </summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord,ref AppGlobals.TKoushinMode koushinMode)
		{
			if(Dh == MainDh)
			{
                ClickInvoker.MentRireHikiateVol(Dh, false, false);
                MentHikiZaikFromARire();
                return;
			}

			if(Dh == SubDh)
			{
				if(Dh.Database.IPOrderChanged() || Dh.Database.Changed("KVOL"))
				{
					decimal dc = SqlHelper.GetDcm(" select TJITU from "+AppStartup.HikiTbl +" where HID="+Dh.Database.HID.ToString() );
					if(dc > 0M && Dh.Database.IPOrderChanged())
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(35430));
					}
					if(dc > 0M && Dh.Database.Changed("KVOL"))
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(35429));
					}

                    ClickInvoker.MentRireHikiateVol(Dh, true, false);

                    if (Dh.Database.Changed("KVOL"))
					{
						decimal oldKVol = UiMessages.ConvD(Dh.Database.OrgVal("KVOL"));
						decimal oldKVol0 = UiMessages.ConvD(Dh.Database.OrgVal("KVOL0"));
						// KVOL0 is recalculated from the old KVOL, the old KVOL0 and the new KVOL.
						Dh.Database.KeyVolumeOriginal = SqlHelper.CalcNewKVol0_forHiki(oldKVol,oldKVol0,Dh.Database.KeyVolume);
						// A decrease inserts an unlinked row for the difference. For example, old
						// 10 and new 6 insert a row with KVOL 4 and the original HOKAN.
						if(oldKVol > Dh.Database.KeyVolume)
						{
							decimal SplitVal = oldKVol - Dh.Database.KeyVolume;
							// rc comes from the current row's All record; its link fields, HOKAN,
							// volumes and HID are overwritten before Insert.
							THikiRc rc = ((HikiTable)Dh.Database).All;
							rc.iPOrder = "";
							rc.iEda = 0;
							rc.iBun = 0;
							rc.fromPS = "";
							rc.Hokan = UiMessages.ConvS(Dh.Database.OrgVal("HOKAN"));
							rc.KVol0 = SqlHelper.CalcNewKVol0_forHiki(oldKVol,oldKVol0,SplitVal);
							rc.KVol = SplitVal;
							rc.HID = CommonLib.GetMaxID(AppStartup.HikiTbl);
							((HikiTable)Dh.Database).Insert(rc,TDMode.New);
						}
						else if(Dh.Database.KeyVolume > oldKVol)
						{
							decimal SplitVal = Dh.Database.KeyVolume - oldKVol;
							HikiTable Hiki = new HikiTable();
							if(Hiki.GetSQL("Select HID,KVOL,KVOL0 from "+AppStartup.HikiTbl
							              +" where PORDER="+SqlHelper.MojiIns(Dh.Database.POrder) + " and PEDA="+Dh.Database.ProcessBranch.ToString()+" and CODE="+SqlHelper.MojiIns(Dh.Database.Code)
							              +" and "+SqlHelper.IsNull("IPORDER",false)+" order by HID desc"))
							{
								do
								{
									// Skips the row being saved.
									if(Dh.Database.HID != Hiki.HID)
									{
										// A row the remaining difference fully covers is deleted.
										// Otherwise it is reduced by the difference. For example,
										// a difference of 5 with rows of 3 and 4 deletes the first
										// and leaves the second at 2.
										if(SplitVal >= Hiki.KeyVolume)
										{
											SqlHelper.ExeSQL("delete from "+AppStartup.HikiTbl+" where HID="+Hiki.HID.ToString());
											SplitVal -= Hiki.KeyVolume;
										}
										else
										{
											decimal mae = Hiki.KeyVolume;
											decimal mae0 = Hiki.KeyVolumeOriginal;
											decimal ato0 = SqlHelper.CalcNewKVol0_forHiki(mae,mae0,(mae-SplitVal));
											SqlHelper.ExeSQL("update "+AppStartup.HikiTbl+" set KVOL=KVOL-"+SqlHelper.KakkoF(SplitVal)+",KVOL0="+SqlHelper.KakkoF(ato0)+SqlHelper.SetInputDate(false)+" where HID="+Hiki.HID.ToString());
											// Subtracting the row's whole KeyVolume brings
											// SplitVal to zero or below, which ends the loop.
											SplitVal -= Hiki.KeyVolume;
										}
									}
								}
								while(Hiki.Next() && SplitVal > 0M);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Acts only on the sub tab in Modi mode, and only when IPORDER is empty and IEDA and IBUN
		/// are not both nonzero.
		/// </summary>
		public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
		{
			if(TabCntMain.SelectedTab != TabSub || ! this.BtnModi000.Checked)
				return;
			if(TextExtensions.isNotNull(Dh.Database.iPOrder) || (Dh.Database.iEda != 0 && Dh.Database.iBun != 0))
			{
				return;
			}

			base.EachCheckAfterCommit(Dh,NewRecord);

			HikiTable RC_HIKI = new HikiTable();
			string keda = "";
			if(SystemSettings.MakeHikiByEachPrtsData)
			{
				keda = " and KEDA="+Dh.Database.KBranchNumber.ToString();
			}
			// Looks for another unlinked row with the same order, branch, code and WCODE (plus
			// KEDA when MakeHikiByEachPrtsData is set), excluding this HID. The first by PEDA is
			// used.
			if(RC_HIKI.GetSQL("select HID,KVOL,KVOL0,INPUTUSER,INPUTDATE from "+AppStartup.HikiTbl
				+" where "+SqlHelper.MakePOrderECodeStr(Dh.Database.POrder,Dh.Database.ProcessBranch,Dh.Database.Code,"")+" and WCODE="+SqlHelper.MojiIns(Dh.Database.WCode)+keda
				+" and "+SqlHelper.MakeIPOrderEBStr("",0,0,"")+" and "+AppStartup.LedgerDb.NotEqOrNull("HID",Dh.Database.HID.ToString())
				+" order by PEDA "))
			{
				// Merges this row into the match and deletes it. For example, an unlinked row of 3
				// joins a row of 7, giving 10.
				RC_HIKI.KeyVolume = RC_HIKI.KeyVolume + Dh.Database.KeyVolume;
				RC_HIKI.KeyVolumeOriginal = RC_HIKI.KeyVolumeOriginal + Dh.Database.KeyVolumeOriginal;
				RC_HIKI.Post();
				SqlHelper.ExeSQL("delete from "+AppStartup.HikiTbl+" where HID="+Dh.Database.HID.ToString());
			}

		}

		#endregion

		#region Button

		/// <summary>
		/// Blanks the link fields and clicks the register button, so each cleared row goes through
		/// the normal save checks.
		/// </summary>
		private void TBtnClear()
		{
			if(! ActiveData.ExistRecord){return ;}
			ActiveData.iPOrder="";
			ActiveData.iEda = 0;
			ActiveData.iBun = 0;
            ActiveData.fromPS = "";
			ClickInvoker.Click(BtnTouroku00);
		}


		public void TBtnKaijyo_Click(object sender, EventArgs e)
		{
			if(! (TabCntMain.SelectedTab == TabSub && this.BtnModi000.Checked))
				return ;
			// With no selection, only the current row is cleared; otherwise each selected index
			// becomes current and is cleared in turn.
			List<int> rows = ActiveDh.SelectedList(0,false);
			if(rows.Count == 0)
			{
				TBtnClear();
			}
			else
			{
				foreach(int i in rows)
				{
					ActiveData.CurrentIndex = i;
					TBtnClear();
				}
			}
		}


		private void TBtnCreate_Click(object sender, EventArgs e)
		{
			TabCntMain.SelectedTab = TabSub;
			// With no rows shown and BtnAll not checked, BtnAll is clicked first so the sub grid
			// has rows to process.
			if(!SubData.ExistRecord && ! SubDh.BtnAll.Checked)
			{
				ClickInvoker.Click (SubDh.BtnAll);
			}

			if(! UiMessages.MsgDlg(MessageTranslator.TransMsg(33395),null))
				return;
			
			new SlipProcessor(SystemSettings);
			try{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(510),true);
				
					// Locks heads for every code that the active grid's current FROM and WHERE
					// return, inside the transaction.
					SqlHelper.LockWithAllHead("where CODE in (select h.CODE "+ActiveDh.FromActStr+ActiveDh.WhereActStr+")",false,"",false);

				foreach(int I in ActiveDh.SelectedList(9,true))
				{
					ActiveData.CurrentIndex = I;

					// Any row that is already linked stops the whole run through Err.Exit, with
					// its order, code and link values in the message.
					if(TextExtensions.isNotNull(ActiveData.iPOrder))
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(47319) + "\r\n"
							+ MessageTranslator.TransMsg(3297) + "=" + ActiveData.POrder
							+ " " + MessageTranslator.TransMsg(3311) + "=" + ActiveData.ProcessBranch.ToString()
							+ " " + MessageTranslator.TransMsg(3390) + "=" + ActiveData.OyaCode
							+ " " + MessageTranslator.TransMsg(1739) + "=" + ActiveData.Code
							+ " " + MessageTranslator.TransMsg(33702) + "=" + ActiveData.iPOrder
							+ " " + MessageTranslator.TransMsg(33703) + "=" + ActiveData.iEda.ToString()
							+ " " + MessageTranslator.TransMsg(33704) + "=" + ActiveData.iBun.ToString() );
					}
					UserAccess.Hikiate_Genr(((HikiTable)ActiveDh.Database).All,false);
				}
				SqlHelper.EndTrans(MessageTranslator.TransMsg(510));
				if(TabCntMain.SelectedTab != TabSub)
				{
					TabCntMain.SelectedTab = TabSub;
				}
				Redisplay(0);
				UiMessages.MsgEnd(AppGlobals.EndMsg,null);
			}
			catch(Exception e4)
			{
				// Any exception rolls the transaction back through RBTransErr.
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(510),e4);
			}

		}

		/// <summary>
		/// Cancelling also resets the skip flags and clears MasterChecker.
		/// </summary>
		public override void On_BtnCancel_Click(object sender, EventArgs e)
		{
			ActiveDh.On_nvCancel_Click(sender,e);
			SetBtnAndSkipFlg(false);
			MasterChecker.Clear();
		}

		public override void On_BtnTouroku_Click(object sender, EventArgs e)
		{
			base.On_BtnTouroku_Click(sender, e);
            // If base registration left an error, the user sees it and may cancel the edit; either
            // way nothing more is saved.
            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou, null))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }
                return;
            }
			// Validation runs only after base registration reported no error, and skip flags are
			// set before saving. They are reset and the grid redisplayed only when the save failed.
			if(!Validate()) return;
			SetBtnAndSkipFlg(true);
			ActiveDh.On_nvPut_Click(sender,e);
			ActiveDh.Database.AcceptChanges();

			if(ActiveDh.result == AppGlobals.KoushinResult.Failed)
			{
				SetBtnAndSkipFlg(false);
				Redisplay(0);
			}
		}

		//Boolナル型返す
		public override bool? EachValidatingChk(DataRowEditor AllData,string FName,object FVal,ref string ErrStr)
		{
			// Only the four link fields are checked; other fields return null. SearchedRc is reset
			// after every call so a lookup does not carry over to the next field.
			bool? temp = null;
			if(TextExtensions.In(FName,"IPORDER","IEDA","IBUN","FROMPS") )
			{
				//ロット名、備蓄番号チェック処理
				temp =  UserAccess.IPOrderValidatingChk(AllData,FName,FVal,ref ErrStr,ref SearchedRc,false);
			}
			SearchedRc = null;
			return temp;
		}

		public override void On_CalcFields(OrderGrid g,int StartRow,int LastRow,DataRowEditor Db)
		{
			base.On_CalcFields(g,StartRow,LastRow,Db);

			// LastRow is exclusive. An empty IPORDER gets NeedColor, any other gets RequiredColor,
			// with black text.
			for(int i = StartRow; i < LastRow; i++)
			{	
				g.GetDtRowIndex(i);
					
				if(TextExtensions.isNull(g["IPORDER",i].Value))
				{
					g["IPORDER",i].Style.BackColor = AppGlobals.NeedColor;
				}
				else
				{
					g["IPORDER",i].Style.BackColor = AppGlobals.RequiredColor;
				}
				g["IPORDER",i].Style.ForeColor = System.Drawing.Color.Black;
			}
		}
		public override void Call_CellFormatting(System.Object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Formats only cells of the active grid.
			if(!(sender is EnhancedGrid) || (EnhancedGrid)sender != ActiveDh.Grid)
				return ;

			int Colu = e.ColumnIndex;
			int Roww = e.RowIndex;
			OrderGrid G;
			if(sender is EnhancedGrid)
			{
				G =(OrderGrid)sender;
			}
			else
			{
				UiMessages.MsgS("in CellFormatting sender is not TxGrid");
				return ;
			}
			// For rows with an OyaCode whose AKUBU is set but not in HikiKubuSet, the AKUBU cell
			// gets a translated suffix.
			if(TextExtensions.isNotNull(G.OyaCodeR(Roww)) && G.Columns[Colu].DataPropertyName == "AKUBU" &&
			   TextExtensions.isNotNull(G.RowAKubuAt(Roww)) && TextExtensions.NotIn(G.RowAKubuAt(Roww),AppGlobals.HikiKubuSet))
			{
				e.Value = e.Value + MessageTranslator.TransMsg(38657);
				e.FormattingApplied = true;
			}
		}

		void MainDh_On_SetRequiredColor(bool InitFlg = true)
		{
			System.Drawing.Color iPOrderColor,requiredColor,normalColor;
			// Required, empty and editable fields turn RequiredColor; fields still in
			// RequiredColor but no longer matching go back to white.
			foreach(EditDbControl editDb in this.PnlBaseSub.Panel1.Controls)
			{
				if(ActiveDh.RequiredList.Contains(editDb._DataField) && TextExtensions.isNull(editDb._Value) && !editDb._ReadOnly)
				{
					editDb._BackColor = AppGlobals.RequiredColor;
				}
				else if(editDb._BackColor == AppGlobals.RequiredColor)
				{
					editDb._BackColor = System.Drawing.Color.White;
				}
			}
			requiredColor = AppGlobals.RequiredColor;
			normalColor = System.Drawing.Color.White;
			if(TextExtensions.isNull(ActiveDh.Database.iPOrder))
			{
				iPOrderColor = AppGlobals.NeedColor;
			}
			else
			{
				iPOrderColor = AppGlobals.RequiredColor;
			}
			EditDbControl editField = ActiveDh.FindEditDb("IPORDER");
			if(editField != null)
			{
				editField._BackColor = iPOrderColor;
			}
			editField = SubDh.FindEditDb("KVOL");
			// KVOL shows RequiredColor only when it is 0 and the required-colour menu item is
			// checked.
			if(SubDh.Database.KeyVolume == 0M && MenuColorRequiredField.Checked)
			{
				editField._BackColor =  requiredColor;
			}
			else
			{
				editField._BackColor = normalColor;
			}
		}

		#endregion
		#region Designer
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Puts BarRire at the front of PnlHeader with CBoxToday as its only item, and wires
		/// TextChanged; the other calls reorder base panels.
		/// </summary>
		private void InitializeComponent()
		{
			this.BarRire = new StatefulToolStrip();
			this.CBoxToday = new TToolStripComboBox();
			this.LblTaishou = new System.Windows.Forms.ToolStripLabel();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.BarRire.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarRire);
			this.PnlHeader.Controls.SetChildIndex(this.BarRire, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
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
			// BarRire
			// 
			this.BarRire._AllUpOnClosing = false;
			this.BarRire.Dock = System.Windows.Forms.DockStyle.None;
			this.BarRire.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.CBoxToday});
			this.BarRire.Location = new System.Drawing.Point(755, 4);
			this.BarRire.Name = "BarRire";
			this.BarRire.Size = new System.Drawing.Size(135, 26);
			this.BarRire.TabIndex = 22;
			this.BarRire.Text = "BarRire";
			// 
			// CBoxToday
			// 
			this.CBoxToday.Name = "CBoxToday";
			this.CBoxToday.Size = new System.Drawing.Size(121, 26);
			this.CBoxToday.TextChanged += new System.EventHandler(this.CBoxToday_TextChanged);
			// 
			// LblTaishou
			// 
			this.LblTaishou.Name = "LblTaishou";
			this.LblTaishou.Size = new System.Drawing.Size(44, 23);
			this.LblTaishou.Text = MessageTranslator.TransMsg(15469);
			// 
			// ARire
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1284, 640);
			this.Name = "ARire";
			this.Text = "ARire";
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.PnlHeader.ResumeLayout(false);
			this.PnlHeader.PerformLayout();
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
			this.BarRire.ResumeLayout(false);
			this.BarRire.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
    /// <summary>
    /// Empty SharedServices subclass, created in the constructor and stored as FrmLib and base.Lib.
    /// </summary>
    public class AllocationFormLib : SharedServices { }
}

/*
 * Rebuilds the IPORDER and HOKAN drop-downs of the current HActDh row from the database, and runs
 * the register (Touroku) path for single and multi-row selections. GQFHActAfterScroll fills both
 * combo cells from queries keyed by HaData.Code, and GQFHActRowEnter reruns it only while HaData
 * is modified. GQFMeiSubNewRecord fills a new detail record from Context.MotoRc and a slip lookup.
 * BitBtnTourokuClickNakami_New checks MeiSubData, opens a transaction, and then takes one of three
 * paths: it queues a remote request row in AllActData, opens the KoutMoto dialog, or calls
 * Context.MentSAct. Its finally block commits or rolls back from the ok flag.
 * BitBtnTourokuClick_for_GridMultiSelect drives that path once per selected MainDh row, using
 * multiSelectMode to hold back the per-row Redisplay.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry
{
	// 親クラス : DataEntryForm
	public partial class InputForm : DataEntryForm
	{
		/// <summary>
		/// Runs when the source grid moves. It replaces the choices in the IPORDER and HOKAN combo
		/// cells of the current HActDh row, sizes each drop-down to its widest label, and then
		/// calls GridHikiMotoCellClick.
		/// </summary>
		public void GQFHActAfterScroll(object sender, DataGridViewCellEventArgs e)
		{
			if (HaData.DbState == DataRowState.Deleted) return;

			string Code1, HokanOrg, s, style, fstr;
			decimal jit, vol;

			string qrystr, fti, to;
			DataTable befDT;
			DataRow newrow;
			// This label is never shown; it only carries text so UiMessages.TextWidth can measure
			// each entry for DropDownWidth.
			Label testlabel = new Label();
			int testwidth = 0;
			int maxwidth = 0;

			if (GridHikiMoto.CurrentRow == null) return;

			MasterChecker.Clear();

			style = "";

			Code1 = HaData.Code;
			// The original Hokan is kept so that it can be added back at the end when it is not
			// among the stock rows, which keeps the cell's current value displayable.
			HokanOrg = HaData.Hokan;

			UiMessages.MsgF(Footer, Code1);
			//ｺﾝﾎﾞが無いので直接型で指定
			if (HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IPORDER"] is DataGridViewComboBoxCell)
			{
				//.t ←引き先工程
				befDT = new DataTable();
				((DataGridViewComboBoxCell)HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IPORDER"]).DataSource = null;
				// After DataSource is cleared, entries go straight into the cell's Items. Every
				// add checks Contains first, so repeated labels appear once.
				DataGridViewComboBoxCell.ObjectCollection myColl = ((DataGridViewComboBoxCell)HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IPORDER"]).Items;
				// The VV column takes the grid table's IPORDER type so its values match what the
				// cell stores.
				befDT.Columns.Add("VV", HActDh.Database.Table.Columns["IPORDER"].DataType);
				befDT.Columns.Add("DD", typeof(string));

				// Candidate source rows are listed only for DoRirekiKo == 1 or a DoSeiban in the
				// seiban set. Otherwise the list holds only HaData.iPOrder and the cell's current
				// value.
				if (HaData.DoRirekiKo == 1 || TextExtensions.In(HaData.DoSeiban, AppGlobals.temp_fbs_SeibanSet))
				{
					// The date floor starts as NDATE of the HikiTbl row with this HID.
					to = SqlHelper.GetStr("Select NDATE from " + AppStartup.HikiTbl + " where HID=" + HaData.HID.ToString());
					// When MeiSubData is being added or edited for the same POrder, ProcessBranch
					// and Portion and has an FDate, that FDate replaces NDATE as the floor.
					if (TextExtensions.In(MeiSubData.DbState, DataRowState.Modified, DataRowState.Added)
						&& MeiSubData.POrder == HaData.POrder
						&& MeiSubData.ProcessBranch == HaData.ProcessBranch
						&& MeiSubData.Portion == HaData.Portion
						&& TextExtensions.isNotNull(MeiSubData.FDate))
					{
						to = MeiSubData.FDate;
					}
					// Rows qualify when GDATE is on or after the floor, or when GDATE is null.
					fti = " and ((GDATE>=" + SqlHelper.QuoteValue(to) + ")or" + SqlHelper.IsNull("GDATE", false) + ")";

					// A seiban row narrows the query to its own PORDER and PEDA; otherwise any
					// DORIREKIKO=1 row qualifies.
					if (TextExtensions.In(HaData.DoSeiban, AppGlobals.temp_fbs_SeibanSet))
					{
						qrystr = " and PORDER=" + SqlHelper.QuoteValue(HaData.iPOrder) + " and PEDA=" + UiMessages.ConvS(HaData.iEda);
					}
					else
					{
						qrystr = " and DORIREKIKO=1";
					}

					// This selects SActTbl rows of this code with open quantity (JITU0 >
					// TUVOL+KARIUVOL), filtered by the configured kubu settings, oldest GDATE
					// first.
					fstr = "Select * From " + AppStartup.SActTbl + " Where CODE=" + SqlHelper.QuoteValue(Code1) + qrystr
						+ " and JITU0>TUVOL+KARIUVOL " + SqlHelper.AndPlus(SqlHelper.MakeKubu(SystemSettings.SikaJituKubu))
						+ SqlHelper.AndPlus(SqlHelper.MakeNotKubuHojyo(SystemSettings.SikaJituKubuHojyo)) + fti
						+ " Order by GDATE asc,FDATE asc,FTIME asc";

					// GetSQL returning true is taken to mean a current row exists, so the do-while
					// reads the first row before calling Next.
					if (JituData.GetSQL(fstr, false))
					{
						do
						{
							// Open quantity is OriginalUnitPrice minus TotalVolume minus KariUVol;
							// for example 10 - 6 - 3 = 1. A row is listed only if this exceeds
							// Gosa, so a result of 0 or tiny leftovers are skipped.
							vol = JituData.OriginalUnitPrice - JituData.TotalVolume - JituData.KariUVol;
							if (vol > SystemSettings.Gosa)
							{
								s = "";
								// The location text is filled only when a stock row exists. It is
								// wrapped in parentheses when that row's ExclusionFlag is 1.
								if (UserAccess.UAct_ZaikData.FindZaik(JituData.Code, JituData.Hokan, 9))
								{
									if (UserAccess.UAct_ZaikData.ExclusionFlag == 1)
									{
										s = "(" + JituData.Hokan + ")";
									}
									else
									{
										s = JituData.Hokan;
									}
								}
								// Each label is "order / branch / portion / open qty / location /
								// lot / S". The trailing S marks SActTbl rows and P marks PActTbl
								// rows.
								style = JituData.POrder + " / " + JituData.ProcessBranch + " / " + JituData.Portion + " / " + UiMessages.FormatDbl(SystemSettings.FormatVol, vol) + " / " + s + " / " + JituData.LotName + " / S ";
								newrow = befDT.NewRow();
								newrow["VV"] = JituData.POrder;
								newrow["DD"] = style;
								if (!myColl.Contains(style)) myColl.Add(style);
								befDT.Rows.Add(newrow);
								testlabel.Text = style;
								testwidth = UiMessages.TextWidth(testlabel);
								maxwidth = UiMessages.Large(maxwidth, testwidth);
							}
						} while (JituData.Next());
					}
					// PActTbl rows are read next with the same date floor and open-quantity test.
					// This query always requires DORIREKIKO=1 and has no seiban variant.
					if(PActData.GetSQL("select * from " + AppStartup.PActTbl + " where CODE=" + SqlHelper.QuoteValue(Code1)
						+ " and JITU0>TUVOL+KARIUVOL and DORIREKIKO=1" + fti + " order by GDATE asc,FDATE asc", false))
					{
						do
						{
							vol = PActData.OriginalUnitPrice - PActData.TotalVolume - PActData.KariUVol;
							if (vol > SystemSettings.Gosa)
							{
								s = "";
								if (UserAccess.UAct_ZaikData.FindZaik(PActData.Code, PActData.Hokan, 9))
								{
									if (UserAccess.UAct_ZaikData.ExclusionFlag == 1)
									{
										s = "(" + PActData.Hokan + ")";
									}
									else
									{
										s = PActData.Hokan;
									}
								}
								style = PActData.POrder + " / " + PActData.ProcessBranch + " / " + PActData.Portion + " / " + UiMessages.FormatDbl(SystemSettings.FormatVol, vol) + " / " + s + " / " + PActData.LotName + " / P ";
								newrow = befDT.NewRow();
								newrow["VV"] = JituData.iPOrder;
								newrow["DD"] = style;
								if (!myColl.Contains(style)) myColl.Add(style);
								befDT.Rows.Add(newrow);
								testlabel.Text = style;
								testwidth = UiMessages.TextWidth(testlabel);
								maxwidth = UiMessages.Large(maxwidth, testwidth);
							}
						} while (PActData.Next());
					}
				}

				// The row's own iPOrder and the cell's current value are always added so the
				// selected value stays valid in the combo.
				newrow = befDT.NewRow();
				newrow["VV"] = HaData.iPOrder;
				newrow["DD"] = HaData.iPOrder;
				if (!myColl.Contains(HaData.iPOrder)) myColl.Add(HaData.iPOrder);
				style = HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IPORDER"].Value.ToString();
				if (!myColl.Contains(style)) myColl.Add(style);
				befDT.Rows.Add(newrow);
				befDT.AcceptChanges();
				((DataGridViewComboBoxCell)HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IPORDER"]).DropDownWidth = maxwidth + 5;
			}

			// The location combo gets one row per stock location of this code. The texts show the
			// location name and its quantity.
			if (HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["HOKAN"] is DataGridViewComboBoxCell)
			{
				//.t ←引き先場所
				befDT = new DataTable();
				befDT.Columns.Add("VV", HActDh.Database.Table.Columns["HOKAN"].DataType);
				befDT.Columns.Add("DD", typeof(string));
				// The primary key on VV makes Rows.Contains below a key lookup and makes the table
				// refuse two rows with the same HOKAN.
				DataColumn[] pkey = { befDT.Columns["VV"] };
				befDT.PrimaryKey = pkey;
				// The width trackers are reset so the IPORDER widths do not carry over into this
				// combo.
				testlabel.Text = "";
				testwidth = 0;
				maxwidth = 0;

				if (UserAccess.UAct_ZaikData.GetSQL("Select * From " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(Code1)
					+ " order by HOKAN", false))
				{
					// HyoujiItemD is loaded here because the quantity conversion below reads its
					// Kanzan fields.
					SqlHelper.GetItemRc(Code1, HaData.Bumo, ref SqlHelper.HyoujiItemD, "", true);
					do
					{
						style = UserAccess.UAct_ZaikData.Hokan;
						// The cDefBumo location is left out of the list.
						if (style != AppGlobals.cDefBumo)
						{
							// The BName replaces the code when the section lookup succeeds;
							// otherwise the raw Hokan code is shown.
							if (SqlHelper.GetSectRc(style, ref SqlHelper.HyoujiBumoD, false, true))
							{
								style = SqlHelper.HyoujiBumoD.BName;
							}
							if (UserAccess.UAct_ZaikData.ExclusionFlag == 1)
							{
								style = "(" + style + ")";
							}
							// StockQuantity2 is converted in place when DoKanzan is on and the
							// item's KanzanK is non-zero.
							jit = UserAccess.UAct_ZaikData.StockQuantity2;
							if (SystemSettings.DoKanzan && SqlHelper.HyoujiItemD.KanzanK != 0)
							{
								AppStartup.Transactions.SetKanzanVol(SqlHelper.HyoujiItemD, SqlHelper.HyoujiItemD.KanzanZ, ref jit);
							}

							style = style + " : " + UiMessages.FormatDbl(SystemSettings.FormatVol, jit);
							newrow = befDT.NewRow();
							newrow["VV"] = UserAccess.UAct_ZaikData.Hokan;
							newrow["DD"] = style;
							befDT.Rows.Add(newrow);

							testlabel.Text = style;
							testwidth = UiMessages.TextWidth(testlabel);
							maxwidth = UiMessages.Large(maxwidth, testwidth);
						}
					} while (UserAccess.UAct_ZaikData.Next());

					befDT.AcceptChanges();
				}
				// If the original location has no stock row, it is added with the label "code :
				// BName" so the cell can still show its existing value.
				if (!befDT.Rows.Contains(HokanOrg))
				{
					style = HokanOrg;
					if (SqlHelper.GetSectRc(style, ref SqlHelper.HyoujiBumoD, true, true))
					{
						style = style + " : " + SqlHelper.HyoujiBumoD.BName;
					}
					newrow = befDT.NewRow();
					newrow["VV"] = HokanOrg;
					newrow["DD"] = style;
					befDT.Rows.Add(newrow);
					befDT.AcceptChanges();
				}

				((DataGridViewComboBoxCell)HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["HOKAN"]).DataSource = befDT;
				//新画面対応 comboWidth設定
				((DataGridViewComboBoxCell)HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["HOKAN"]).DisplayMember = "DD";
				((DataGridViewComboBoxCell)HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["HOKAN"]).DropDownWidth = maxwidth + 5;
			}
			// This runs after both combos are rebuilt, including when neither cell is a combo.
			GridHikiMotoCellClick();
		}

		/// <summary>
		/// 手動編集中以外は処理を行わない
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void GQFHActRowEnter(object sender, DataGridViewCellEventArgs e)
		{
			// Passing null sender and args is fine here, because the scroll handler reads neither.
			if (HaData.DbState == DataRowState.Modified)
			{
				GQFHActAfterScroll(null, null);
			}
		}

		/// <summary>
		/// This fills a new detail record from the source record in Context.MotoRc, and only when
		/// that source has a POrder.
		/// </summary>
		public void GQFMeiSubNewRecord(DataRowEditor DataSet)
		{
			// TextReadWrite is true while the remote path is writing AllActData, so records
			// created then are left unfilled.
			if (AppGlobals.TextReadWrite)
			{
				return;
			}
			else
			{
				if (TextExtensions.isNotNull(Context.MotoRc.POrder))
				{
					SlipTable SZData = new SlipTable();
					// A missing item or slip shows a message and stops before any data is set.
					if (!UserAccess.UAct_ItemData.FindCodeBumoH(Context.MotoRc.Code, Context.MotoRc.Bumo, false))
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(30441) + Context.MotoRc.Code, null);
						return;
					}

					if (!SZData.FindPOrderEdaKBan(Context.MotoRc.POrder, Context.MotoRc.PEda, Context.MotoRc.KBan))
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(413) + SZData.tName + "/" + Context.MotoRc.POrder + "/" + Context.MotoRc.PEda.ToString() + "/" + Context.MotoRc.KBan.ToString(), null);
						return;
					}
					// A slip with PSumi "N" is routed to MsgIkkatu instead of being filled.
					if (SZData.PSumi == "N")
					{
						UiMessages.MsgIkkatu(Footer, Context.IkkatuBtnClick, MessageTranslator.TransMsg(47164) + "\r\n" + MessageTranslator.TransMsg(352) + Context.MotoRc.POrder + MessageTranslator.TransMsg(2) + Context.MotoRc.PEda.ToString());
						return;
					}
					// New data is set only while key volume exceeds actual quantity. For example,
					// 100 - 100 = 0 skips the fill.
					if (SZData.KeyVolume - SZData.ActualQuantity > 0)
					{
						Context.SetNewData(DataSet, SZData);
						Context.SetNewDataK((ActTable2)DataSet);
					}

					if (IsConfirmMode)
					{
						MCAHokanSet(Context.MotoRc.Code);
					}

					// In Modi mode OrgRc keeps its earlier snapshot, while NowInputRc is always
					// refreshed.
					if (SelectedDMode != TDMode.Modi)
					{
						SetMentRc(MeiSubData, ref Context.OrgRc, TextReadMode);
					}
					SetMentRc(MeiSubData, ref NowInputRc, TextReadMode);

					SZData.Free();
					// If the record's account class maps to a mode other than the current one, the
					// matching button is clicked, with isLoading raised during the click.
					string dack = UiMessages.GetAKubu(MeiSubData.AccountClass, MeiSubData.AccountClass2);
					if (dack != ModeSelector.Text)
					{
						MacroButton dan = FindButton(dack);

						if (dan != null)
						{
							isLoading = true;
							ClickInvoker.Click(dan, true);
							isLoading = false;
						}
					}
				}
			}
		}
		public string CharKubu()
		{
			return UiMessages.Character(ModeSelector.Text);
		}

		/// <summary>
		/// Data must be an ActTable2, or the cast throws. MRc receives its All record, and the
		/// register button is enabled unless the form is read-only.
		/// </summary>
		public void SetMentRc(DataRowEditor Data, ref TSActRc MRc, bool TextReadMode)
		{
			MRc = ((ActTable2)Data).All;
			BtnTouroku00.Enabled = !ThisReadOnly;
			ClickInvoker.BtnCaptionSet(BarMode, BtnTouroku00);
		}

		/// <summary>
		/// This returns true unless every condition holds and the user declines the confirmation.
		/// ZaikRData is freed in finally even when the lookup throws.
		/// </summary>
		public bool NewActCheckMaesyori(string Code, string Hokan, string Porder, int PEda, int Hand)
		{
			bool aa = true;
			StockEntity ZaikRData = new StockEntity();
			try
			{
				if (!SystemSettings.UseRemoteAct
					&& SelectedDMode == TDMode.New
					&& IsConfirmMode
					&& TextExtensions.isNotNull(Code) &&
					ZaikRData.FindZaikR(Code, Hokan, 9) &&
					Hand == 0 &&
					ZaikRData.ExclusionFlag == 1 &&
					!Context.IkkatuBtnClick)
				{
					aa = UiMessages.MsgDlg(MessageTranslator.TransMsg(8786) + "\r\n" + MessageTranslator.TransMsg(8784) + "\r\n" + MessageTranslator.TransMsg(52) + MessageTranslator.TransMsg(8785) + Hokan);

				}
			}
			finally
			{
				ZaikRData.Free();
			}
			return aa;
		}

		protected bool HaikiKubuCheck(DataRowEditor Data, string dumAkubu)
		{
			return true;
		}

		/// <summary>
		/// Remote mode applies to new entries whenever UseRemoteAct is on, and to other modes only
		/// when UseRemoteModi is also on.
		/// </summary>
		protected bool NowRemoteActMode()
		{
			if (SystemSettings.UseRemoteAct
				&& (SelectedDMode == TDMode.New || SystemSettings.UseRemoteModi))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		//複数件選択時、登録ボタンをクリック(登録ボタンクリック時に登録処理漏れが発生するので)
		public void BitBtnTourokuClick_for_GridMultiSelect()
		{
			// A non-zero multiSelectMode keeps the register path from calling Redisplay after each
			// row.
			multiSelectMode = 1;
			foreach (int ArrCrnt in MainDh.SelectedList(0, false, "OYAK"))
			{
				MasterChecker.Clear();
				// The current index is moved before MainDh_g_Click, so the click loads the row
				// that is about to be registered.
				MainDh.Database.CurrentIndex = ArrCrnt; //CurrentIndexを移動

				MainDh_g_Click(null, null);

				bool ok;
				BitBtnTourokuClickNakami_New(BtnTouroku00, out ok);
				// This finds the grid row matching the registered POrder and PEDA, and also KBAN
				// when that column exists. With several matches, the last one is deselected.
				if (multiSelectMode != 0)
				{
					int lowuraindex = 0;
					foreach (DataGridViewRow cl in MainDh.Grid.SelectedRows)
					{
						if (cl.Cells["PORDER"].Value.ToString()
							.Equals(MainDh.Database.POrder))//PORDERが同じ
						{
							if (UiMessages.ConvI(cl.Cells["PEDA"].Value).Equals(MainDh.Database.ProcessBranch)) //PEDAが同じ
							{
								if (MainDh.Grid.Columns.Contains("KBAN"))
								{
									//KBANが同じ
									if (!UiMessages.ConvI(cl.Cells["KBAN"].Value).Equals(MainDh.Database.BatchNumber)) continue;
								}
								lowuraindex = cl.Index;
							}
						}
					}
					//登録した行の選択をはずす
					MainDh.Grid.Rows[lowuraindex].Selected = false;
					// Once no rows are selected, multiSelectMode returns to 0.
					if (MainDh.Grid.SelectedRows.Count == 0) multiSelectMode = 0;
					// While the source panel or the action bar is open, the loop stops and leaves
					// the remaining rows selected without calling Redisplay.
					if (DblPanelHikiMoto.Visible && StateCombo.Visible) return;
					if (actionBar.Visible) return;
				}
				// A failed registration ends the loop and clears multiSelectMode.
				if(!ok)
				{
					multiSelectMode = 0;
					break;
				}
			}
			Redisplay(0);
		}
		/// <summary>
		/// This is true only for a new entry with more than one selected grid row.
		/// </summary>
		public bool NowMultiTourokuMode
		{
			get
			{
				return SelectedDMode == TDMode.New && MainDh.Grid.SelectedRows.Count > 1;
			}
		}
		/// <summary>
		/// This registers MeiSubData. The checks at the top return before the transaction starts;
		/// after BeginTrans, every exit passes through the finally block, which commits or rolls
		/// back.
		/// </summary>
		public virtual void BitBtnTourokuClickNakami_New(object sender, out bool ok)
		{
			string nuStr = "", errmsg = "", windstr, zh;
			string s;
			ok = true;
			bool Checksumi = true;


			if (TextExtensions.isNull(MeiSubData.POrder) || TextExtensions.isNull(MeiSubData.Code))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(1659));
				ok = false;
				return;
			}


			//登録済ボタン(変更モード)
			if (SelectedDMode == TDMode.Modi && SubDh.State != DataRowState.Modified)
			{
				ok = false;
				return;
			}

			// A record with a PayOrder cannot be modified or deleted.
			if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del) && TextExtensions.isNotNull(MeiSubData.PayOrder.Trim()))
			{
				ok = false;
				UiMessages.MsgS(MessageTranslator.TransMsg(45919));
				return;
			}


			JikaMentRc.Clear();

			//引き元パネル
			DblPanelHikiMoto.Visible = false;
			PanelHikimotoShowing = false;

			if (SystemSettings.WriteLogInpRireSAct)
			{
				if (SelectedDMode == TDMode.New)
				{
					s = BtnNew000.Text;
				}
				else if (SelectedDMode == TDMode.Modi)
				{
					s = BtnModi000.Text;
				}
				else if (SelectedDMode == TDMode.Del)
				{
					s = BtnDel000.Text;
				}
				else
				{
					s = "";
				}

				// The sender is cast to MacroButton for the log text, so it must be one.
				s = "[" + BtnTitle00.Text + "]" + "  " + s + " [" + ((MacroButton)sender).Text + "]"
					+ MessageTranslator.TransMsg(19710) + " "
					+ MessageTranslator.TransMsg(6) + MeiSubData.POrder + MessageTranslator.TransMsg(2) + MeiSubData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + MeiSubData.BatchNumber.ToString()
					+ MessageTranslator.TransMsg(3) + MeiSubData.Portion.ToString() + MessageTranslator.TransMsg(118) + MeiSubData.Code + MessageTranslator.TransMsg(8509) + MeiSubData.AccountClass
					+ MessageTranslator.TransMsg(30442) + MeiSubData.UnitPrice.ToString() + MessageTranslator.TransMsg(30443) + MeiSubData.OriginalUnitPrice.ToString();
				AppStartup.Log.Write(1, s);
			}

			if (IsConfirmMode && !NewActCheckMaesyori(MeiSubData.Code, MeiSubData.Hokan, MeiSubData.POrder, MeiSubData.ProcessBranch, Context.MotoRc.Hand))
			{
				ok = false;
				return;
			}

			TourokuBtnClick = true;

			// This is computed before the transaction: the mode is not New, the setting is on, the
			// batch is the highest KBAN, and SActTbl has no row for this order at KBAN 0.
			bool autoKoutMoto = GetDMode() != TDMode.New
				&& SystemSettings.AutoInputKouteiMoto
				&& MeiSubData.BatchNumber == SqlHelper.GetMaxKBan(MeiSubData.POrder, MeiSubData.ProcessBranch, true)
				&& !SqlHelper.ExistsSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(MeiSubData.POrder, MeiSubData.ProcessBranch, 0, MeiSubData.Portion, ""));

			try
			{
				SqlHelper.BeginTrans("AInpt_BitBtnTourokuClick", true);
				// Non-remote registers lock the code and order first; a failed lock ends with ok
				// false, which rolls back.
				if (!NowRemoteActMode() && !SqlHelper.LockWithHiki(MeiSubData.Code, MeiSubData.POrder, MeiSubData.ProcessBranch))
				{
					ok = false;
				}
				if (!ok)
				{
					return;
				}

				if (SelectedDMode != TDMode.Del)
				{
					// Blank dates default to today, and a blank time defaults to the current
					// HH:mm.
					if (TextExtensions.isNull(MeiSubData.IDate))
					{
						MeiSubData.IDate = AppGlobals.Today19S;
					}
					if (TextExtensions.isNull(MeiSubData.FDate))
					{
						MeiSubData.FDate = AppGlobals.Today19S;
					}

					if (TextExtensions.isNull(MeiSubData.FTime))
					{
						MeiSubData.FTime = UiMessages.FormatDateTime("HH:mm", DateTime.Now);
					}

				}

				//引当のチェック
				if (IsConfirmMode)
				{
					// The InputDate must match the snapshot taken when the record was opened;
					// otherwise the register stops with a message.
					ok = (Context.OrgRc.InputDate == MeiSubData.InputDate);
					if (!ok)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(17739) + "\r\n" + MessageTranslator.TransMsg(17740));
						return;
					}
				}

				// This warns about a date other than today. Once the user accepts, FDateFstMsg is
				// cleared and the form does not ask again.
				if (FDateFstMsg && MeiSubData.FDate != AppGlobals.Today19S)
				{
					if (SelectedDMode == TDMode.New || SelectedDMode == TDMode.Modi)
					{
						if (UiMessages.MsgDlg(MessageTranslator.TransMsg(17547) + "\r\n" + MessageTranslator.TransMsg(52) + "\r\n" + MessageTranslator.TransMsg(17548) + UiMessages.ShowDateFormat(MeiSubData.FDate))
						 == true)
						{
							FDateFstMsg = false;
						}
						else { return; }
					}
				}

				if (SelectedDMode != TDMode.Del)
				{
					if (SelectedDMode == TDMode.New)
					{
						Context.OrgRc.Clear();
					}
					SetMentRc(MeiSubData, ref Context.NewRc, TextReadMode);

					if (NowRemoteActMode())
					{
						if (SelectedDMode == TDMode.Modi)
						{
							ok = Context.NewActCheck(Context.PlanData, ref Context.NewRc, SelectedDMode, false, ref errmsg);
						}
						else
						{
							ok = Context.NewActCheck(Context.PlanData, ref Context.NewRc, SelectedDMode, NowRemoteActPOrderNullMode, ref errmsg);
						}

						if (!ok)
						{
							return;
						}
					}
				}
				else
				{
					// A delete registers an empty NewRc.
					Context.NewRc.Clear();
				}

				Context.SetMentRc(MeiSubData, ref Context.NewRc);

				if (NowRemoteActMode())
				{
					//引当リモート

					nuStr = "SA-" + UiMessages.GetDKubu(SelectedDMode);

					// TextReadWrite stays true while AllActData is being filled and is cleared on
					// every exit from this branch.
					AppGlobals.TextReadWrite = true;
					// The "where 1=2" query opens AllActData with its columns and no rows, ready
					// for an insert.
					AllActData.GetSQL("Select * from " + AppStartup.AActTbl + " where 1=2", true);
					AllActData.AddMode = true;
					SqlHelper.CopyDt2Dt(MeiSubData, AllActData, null, false, null, true, true);

					// With print checked in POrder-null mode, the request is queued with a blank
					// order, branch 0 and portion 1.
					if (btnPrint.Checked == true
						&& SelectedDMode == TDMode.New
						&& NowRemoteActPOrderNullMode)
					{
						AllActData.POrder = "";
						AllActData.ProcessBranch = 0;
						AllActData.Portion = 1;
					}
					if (SelectedDMode == TDMode.MinusJitu)
					{
						//.t 引当−実績は、枝番を元の枝番と同じにして登録する
						AllActData.Portion = Context.AkaMotoRc.Bun;
					}

					windstr = " where PORDER=" + SqlHelper.QuoteValue(MeiSubData.POrder) +
							" and PEDA=" + MeiSubData.ProcessBranch.ToString() +
							" and KBAN=" + MeiSubData.BatchNumber.ToString();

					// When the wrote flag is not used, only pending delete requests count as
					// duplicates; otherwise a pending request of the same kind counts as well.
					if (SystemSettings.NotUseWroteFlagOnRemoteAct)
					{
						//削除データの場合だけダブルチェックを行う
						zh = "DKUBU=" + SqlHelper.QuoteValue("SA-" + SystemSettings.DKubuDel);
					}
					else
					{
						//DKubuに関わらず同一データがないかどうかのcheck
						zh = "DKUBU in(" + SqlHelper.QuoteValue(nuStr) + "," + SqlHelper.QuoteValue("SA-" + SystemSettings.DKubuDel) + ")";
					}

					int cnt;
					// Pending requests are those with ASTATUS 0, 2 or 8 and HID 0 for the same
					// order, branch, batch and portion.
					cnt = SqlHelper.GetInt("select Count(PORDER) from " + AppStartup.AActTbl + windstr +
						" and ASTATUS in (0,2,8)" +
						" and BUN=" + AllActData.Portion.ToString() +
						" and HID=0" +
						" and " + zh);

					if (cnt > 0)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(32650) + "\r\n" + MessageTranslator.TransMsg(32651));
						TourokuBtnClick = false;
						AppGlobals.TextReadWrite = false;

						AllActData.CancelEdit(false);
						return;
					}

					SqlHelper.AllActSet(AllActData, nuStr);

					AllActData.Post(true, false, true);
					ok = true;

					TourokuBtnClick = false;
					AppGlobals.TextReadWrite = false;

					BtnTouroku00.Text = MessageTranslator.TransMsg(408);

					Context.MotoRc.Clear();
					//**下段用のｸﾘｱ**
					SubDh.CancelEdit();
					//**次画面の為の指令Noｸﾘｱ**
					SubDh.GetNoRecord();

				}
				else if (!autoKoutMoto && SystemSettings.AutoInputKouteiMoto
					  && TextExtensions.In(SystemSettings.KouteiType, 1, 2) && MeiSubData.BatchNumber > 0
					&& MeiSubData.BatchNumber == SqlHelper.GetMaxKBan(MeiSubData.POrder, MeiSubData.ProcessBranch, true))
				{
					if (SystemSettings.OpenKmoto == true)
					{
						ShowKoutMoto(MeiSubData, true);
					}
					else
					{
						ShowKoutMoto(MeiSubData, false);
					}
				}
				else
				{
					TDMode vAct_mode = GetDMode();

					if (autoKoutMoto && MeiSubData.BatchNumber > 0)
					{
						// A stored KoutErr message is shown for confirmation; declining calls
						// CancelProc.
						string kouterr = Context.GetLastKoutErrMsg(vAct_mode);
						if (TextExtensions.isNotNull(kouterr) && !UiMessages.MsgDlg(kouterr))
						{
							AppStartup.Err.CancelProc(MessageTranslator.TransMsg(32452));
						}
					}

					s = "";
					// A reload query for the written row is built only when SubDh has a user
					// filter; otherwise an empty string is passed.
					if (TextExtensions.isNotNull(SubDh) && TextExtensions.isNotNull(SubDh.UserWhereStr) && TextExtensions.isNotNull(MeiSubData))
					{
						s = SubDh.SelectActStr + SubDh.FromActStr + " where " + SqlHelper.MakePOrderEKBStr(MeiSubData.POrder, MeiSubData.ProcessBranch, MeiSubData.BatchNumber, MeiSubData.Portion, "s")
							+ " and " + SubDh.WhereOrgStr + SubDh.GroupByOrgStr;
					}

					Context.MentSAct(MeiSubData, vAct_mode, false, false, false, null, s, SubDh.WhereOrgStr, SubDh.UserWhereStr);

					//.t ★引き元の表示（引き元画面は除く）
					ShowHikiMoto(Context.NewRc.POrder, Context.NewRc.PEda, Context.NewRc.Bun, Context.NewRc.WCode, Context.NewRc.KBan, Context.NewRc.AKubu, Context.NewRc.DoSeiban, Context.NewRc.DoRirekiOya, true);

				}

				return;
			}
			catch (Exception ex)
			{
				// After an exception, Checksumi false makes finally skip the commit, and
				// RBTransErr takes the rollback.
				Checksumi = false;
				ok = false;
				if (NowRemoteActMode()) AppGlobals.TextReadWrite = false;
				SqlHelper.RBTransErr("AInpt_BitBtnTourokuClick", ex);
				return;
			}
			finally
			{
				if (!Checksumi)
				{
					TourokuBtnClick = false;
				}
				else
				{
					// New entries remember FDate and WMan for the next input. MName is also
					// remembered only for the three named forms and only outside the remote path.
					if (SelectedDMode == TDMode.New)
					{
						Context.LastInputRc.FDate = MeiSubData.FDate;
						Context.LastInputRc.WMAN = MeiSubData.WMan;
						if (!AppGlobals.TextReadWrite)
						{
							if (Name == "ATAct" || Name == "AInpt" || Name == "ASing")
							{
								Context.LastInputRc.MNAME = MeiSubData.MName;
							}
						}
					}

					// In Modi mode with the source panel showing, finally neither commits nor
					// rolls back here.
					if (!(SelectedDMode == TDMode.Modi && PanelHikimotoShowing == true))
					{
						// Commit or rollback happens only when the sender is BtnTouroku00, which
						// the multi-select loop also passes.
						if (sender == BtnTouroku00)
						{
							if (ok) //ok=True
							{
								// KarivolReset runs before EndTrans, so it is part of the same
								// transaction.
								KarivolReset(Context.PlanData);

								SqlHelper.EndTrans("AInpt_BitBtnTourokuClick");

								if (!DblPanelHikiMoto.Visible && !actionBar.Visible)
								{
									ChakushuTorikesiAftBunNou();
									BtnTouroku00.Text = MessageTranslator.TransMsg(408);

									Context.MotoRc.Clear();
									SubDh.GetNoRecord();
									TourokuBtnClick = false;

								}


								// Redisplay here is skipped during multi-row registration; the
								// loop redisplays once at its end.
								if (!NowMultiTourokuMode && multiSelectMode == 0)
								{
									Redisplay(0);
								}
							}
							else //ok=False
							{
								TourokuBtnClick = false;
								if (AppGlobals.ProtectMode)
								{
									UiMessages.MsgS(MessageTranslator.TransMsg(10271) + "\r\n" + MessageTranslator.TransMsg(10272));
									AppGlobals.ProtectMode = false;
								}
								((SqlBuilder)SqlHelper).RBTrans("AInpt_BitBtnTourokuClick");
							}

							// Error text collected during the checks is shown only after the
							// transaction has ended, and never during an Ikkatu run.
							if (!ok && errmsg != "" && !Context.IkkatuBtnClick)
							{
								UiMessages.MsgAfterTrans(errmsg);
								errmsg = "";
							}
							if (UserAccess.NoHokanErrmsgShowedUAct
								&& !Context.IkkatuBtnClick
								 && TextExtensions.isNotNull(UserAccess.NoNewActCheckErrmsgUAct))
							{
								UiMessages.MsgS(UserAccess.NoNewActCheckErrmsgUAct);
								UserAccess.NoHokanErrmsgShowedUAct = false;
								UserAccess.NoNewActCheckErrmsgUAct = "";
							}

							if (SelectedDMode == TDMode.Modi)
							{
								//変更時はここでGenrTourokuBtnClickを戻す
								GenrTourokuBtnClick = false;
							}
						}
					}
				}
			}

		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;


namespace OrderEntry
{
	public partial class InputForm : DataEntryForm
	{
		public void AExpt_BitBtnTourokuClick_New(object sender, System.EventArgs e)
		{
			bool Ret;
            string DKubu;
            string MesStr = "";
            string Msg = "";
            bool Ty = true;

            if (this == Current && !UiMessages.CanJituInput()) return;

			if (SelectedDMode == TDMode.New && BtnTouroku00.Text == MessageTranslator.TransMsg(35))
			{   // 追加を続ける場合
				MeiSubData.AddMode = true;
				ClickInvoker.BtnCaptionSet(this.BarMode, BtnTouroku00);
				return;
			}


			if (!SubDh.Active || (!SystemSettings.UseRemoteAct && TextExtensions.isNull(MeiSubData.POrder) || TextExtensions.isNull(MeiSubData.Code)))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(1659) + "\r\n" + MessageTranslator.TransMsg(8751));
				return;
			}


			if (SelectedDMode == TDMode.Modi)
			{   // 修正で何も変更しないで更新ボタンを押した場合
				if (SubDh.State != System.Data.DataRowState.Modified)
					return;
			}

			if (TextExtensions.In(SelectedDMode, new object[] { TDMode.Modi, TDMode.Del }) && MeiSubData.PayOrder.Trim() != "")
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(45919));
				return;
			}


			Ret = false;
			int DKubunSakiIpari = 1;
			DblPanelHikiMoto.Visible = false;
			PanelHikimotoShowing = false;

			if (IsConfirmMode)
			{
				JikaMentRc.Clear();

				if (SelectedDMode == TDMode.New)
				{
					if (this.BtnTouroku00.Text != MessageTranslator.TransMsg(35) && SubDh.State != System.Data.DataRowState.Added)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(7510));
						return;

					}
				}
				else if (SelectedDMode == TDMode.Del)
				{
					if (Context.OrgRc.POrder != MeiSubData.POrder || Context.OrgRc.PEda != MeiSubData.ProcessBranch || Context.OrgRc.Bun != MeiSubData.Portion)
						this.SetMentRc(MeiSubData, ref Context.OrgRc);
					if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(10823) + "\r\n" + MessageTranslator.TransMsg(352) + Context.OrgRc.POrder + " " + MessageTranslator.TransMsg(56) + Context.OrgRc.PEda.ToString() + " " + MessageTranslator.TransMsg(8773) + Context.OrgRc.Bun.ToString() + "\r\n" + MessageTranslator.TransMsg(395) + Context.OrgRc.Code))
						return;
				}
				else if (SelectedDMode == TDMode.Modi)
				{
					if (Context.OrgRc.POrder != MeiSubData.POrder || Context.OrgRc.PEda != MeiSubData.ProcessBranch || Context.OrgRc.KBan != MeiSubData.BatchNumber || Context.OrgRc.Bun != MeiSubData.Portion)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(365) + "\r\n" + MessageTranslator.TransMsg(366));
						return;
					}
				}
			}

			if (SelectedDMode == TDMode.New)
			{
				DKubunSakiIpari = 1;
				Msg = BtnNew000.Text;
			}
			else if (SelectedDMode == TDMode.Modi)
			{
				DKubunSakiIpari = 0;
				Msg = BtnModi000.Text;
			}
			else if (SelectedDMode == TDMode.Del)
			{
				DKubunSakiIpari = 9;
				Msg = BtnDel000.Text;
			}
			else if (SelectedDMode == TDMode.MinusJitu)
			{
				DKubunSakiIpari = 1;
				Msg = BtnMinusJitu000.Text;
			}

			if (SystemSettings.WriteLogInpRireSAct && this == Current)
			{
				MesStr = "[" + this.BtnTitle00.Text + "]  " + Msg + " [" + ((MacroButton)sender).Text + "]" + MessageTranslator.TransMsg(19710) + " " + MessageTranslator.TransMsg(6) + MeiSubData.POrder + MessageTranslator.TransMsg(2) + MeiSubData.ProcessBranch.ToString() + MessageTranslator.TransMsg(29915) + MeiSubData.BatchNumber.ToString() + MessageTranslator.TransMsg(3) + MeiSubData.Portion.ToString()
					+ MessageTranslator.TransMsg(118) + MeiSubData.Code + MessageTranslator.TransMsg(8509) + MeiSubData.AccountClass + MessageTranslator.TransMsg(30442) + MeiSubData.UnitPrice.ToString() + MessageTranslator.TransMsg(30443) + MeiSubData.OriginalUnitPrice.ToString();
				AppStartup.Log.Write(1, MesStr, true);
			}

            if (sender == BtnTouroku00)
            {
                NowRemoteActMode();
                SqlHelper.BeginTrans("AInpt_BitBtnTourokuClick");
            }


            TourokuBtnClick = true;


			try
			{
				if (SelectedDMode != TDMode.Del)    // 削除ではない場合
				{
					if (SelectedDMode == TDMode.New)
					{
						if (MeiSubData.AccountClass == "Q")
						{
							if (SqlHelper.GetInt(" select COUNT(CODE) from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKStr(MeiSubData.POrder, MeiSubData.ProcessBranch, MeiSubData.BatchNumber) + " and AKUBU=" + SqlHelper.QuoteValue("Q")) > 0)
							{
								AppStartup.Err.Exit(MessageTranslator.TransMsg(42863));
							}
						}
					}

					MeiSubData.BDate = UiMessages.SetDateFormat(MeiSubData.BDate);

					if (TextExtensions.isNull(MeiSubData.IDate))
					{
						MeiSubData.IDate = AppGlobals.Today19S;
					}
					else
					{
						MeiSubData.IDate = UiMessages.SetDateFormat(MeiSubData.IDate);
					}

					if (TextExtensions.isNull(MeiSubData.FDate))
					{
						MeiSubData.FDate = AppGlobals.Today19S;
					}
					else
					{
						MeiSubData.FDate = UiMessages.SetDateFormat(MeiSubData.FDate);
					}

					if (TextExtensions.isNull(MeiSubData.FTime))
					{
						MeiSubData.FTime = UiMessages.FormatDateTime("HH:mm", System.DateTime.Now);
					}
				}


				if (SelectedDMode != TDMode.New && IsConfirmMode)
				{   //新規以外のときは、入力日が変わっていれば更新しない
					Ret = Context.OrgRc.InputDate == MeiSubData.InputDate;
					if (!Ret)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(17739) + "\r\n" + MessageTranslator.TransMsg(17740));
						return;
					}
				}


				SetMentRc(MeiSubData, ref Context.NewRc);

				if (SelectedDMode != TDMode.Del)
				{   // 削除以外の場合
					Ret = Context.ChoufukuCheck(MeiSubData, DKubunSakiIpari);		// 重複チェック
					if (!Ret)
					{
						return;
					}
				}

				if (NowRemoteActMode())
				{
					DKubu = "SA-" + UiMessages.GetDKubu(SelectedDMode);
					AppGlobals.TextReadWrite = true;
					AllActData.GetSQL("Select * from " + AppStartup.AActTbl + " where 1=2", true);
					AllActData.AddRow(true);
					SqlHelper.CopyDt2Dt(MeiSubData, AllActData);

                    if (!string.IsNullOrEmpty(Context.NewRc.POrder))
                    {
                        string WhereJoken = " where PORDER=" + SqlHelper.QuoteValue(Context.NewRc.POrder) + " and PEDA=" + Context.NewRc.PEda.ToString();
                        if (!IsConfirmMode) WhereJoken += " and KBAN=" + Context.NewRc.KBan.ToString();
                        if (SqlHelper.GetInt("select Count(PORDER) from " + AppStartup.AActTbl + WhereJoken + " and ASTATUS in (0,2,8) and (BUN=" + Context.NewRc.Bun.ToString() + " or BUN=" + (Context.NewRc.Bun-SystemSettings.AkaDefBun).ToString() + ") and DKUBU in (" + SqlHelper.QuoteValue("SA-" + SystemSettings.DKubuModi) + "," + SqlHelper.QuoteValue("SA-" + SystemSettings.DKubuDel) + "," + SqlHelper.QuoteValue("SA-" + SystemSettings.DKubuAka) + ")") > 0)
                        {
                            UiMessages.MsgS(MessageTranslator.TransMsg(32650) + "\r\n" + MessageTranslator.TransMsg(32651));
                            TourokuBtnClick = false;
                            AppGlobals.TextReadWrite = false;
                            AllActData.CancelEdit();
                            return;
                        }
                    }

                    SqlHelper.AllActSet(AllActData, DKubu);
					AllActData.Post(true, false, true);

					TourokuProc(false, true);

					if (SelectedDMode == TDMode.New && Context.NewRc.POrder == UiMessages.GetSetLastOrder(12, SystemSettings.MultiSetHandOrder))
					{
						AppGlobals.LastNumOrderSonota = dumLastOrder;
						SystemSettings.LastNumOrderSonota = AppGlobals.LastNumOrderSonota;
					}

					Ret = true;

					TourokuBtnClick = false;
					AppGlobals.TextReadWrite = false;
				}
				else
				{
					TDMode tmpDMode = GetDMode();

					string Sonba = "";
					if (TextExtensions.isNotNull(this.SubDh) && TextExtensions.isNotNull(this.SubDh.UserWhereStr) && TextExtensions.isNotNull(this.MeiSubData))
					{
						Sonba = SubDh.SelectActStr + SubDh.FromActStr + " where " + SqlHelper.MakePOrderEKBStr(this.MeiSubData.POrder, this.MeiSubData.ProcessBranch, this.MeiSubData.BatchNumber, this.MeiSubData.Portion, "s")
							+ " and " + SubDh.WhereOrgStr + SubDh.GroupByOrgStr;
					}
					Context.MentSAct_AExpt(MeiSubData, tmpDMode, false, null, null, Sonba, SubDh.WhereOrgStr, SubDh.UserWhereStr);

					ShowHikiMoto(Context.NewRc.POrder, Context.NewRc.PEda, Context.NewRc.Bun, Context.NewRc.WCode, Context.NewRc.KBan, Context.NewRc.AKubu, Context.NewRc.DoSeiban, Context.NewRc.DoRirekiOya, true);
				}
			}
			catch (Exception o)
			{
				Ty = false;
				SqlHelper.RBTransErr("AInpt_BitBtnTourokuClick", o);
				return;
			}
			finally
			{
                if (!Ty)
                {
                    TourokuBtnClick = false;
                }
                else
                {
                    if (SelectedDMode == TDMode.New)
                    {
                        Context.LastInputRc.FDate = MeiSubData.FDate;
                        Context.LastInputRc.WMAN = MeiSubData.WMan;
                        if (!AppGlobals.TextReadWrite)
                        {
                            if ((this.Name == "ATAct") || (this.Name == "AInpt") || (this.Name == "ASing"))
                            {
                                Context.LastInputRc.MNAME = MeiSubData.MName;
                            }
                        }
                    }

                    if (SelectedDMode == TDMode.Modi && PanelHikimotoShowing)
                    {
                        FooterHikimoto.BackColor = Color.Green;
                        UiMessages.MsgF(FooterHikimoto, MessageTranslator.TransMsg(10883));
                    }
                    else if (sender == BtnTouroku00)
                    {
                        if (Ret)
                            SqlHelper.EndTrans("AInpt_BitBtnTourokuClick");
                        else
                        {
                            TourokuBtnClick = false;
                            if (AppGlobals.ProtectMode)
                            {
                                UiMessages.MsgS(MessageTranslator.TransMsg(10271) + "\r\n" + MessageTranslator.TransMsg(10272));
                                AppGlobals.ProtectMode = false;
                            }
                            ((SqlBuilder)SqlHelper).RBTrans("AInpt_BitBtnTourokuClick");
                        }

                        if (!Ret && SelectedDMode == TDMode.Modi) Redisplay(1); // エラーで変更前のDATAを再表示する

                        if (Ret && !DblPanelHikiMoto.Visible)
                        {
                            BtnTouroku00.Text = MessageTranslator.TransMsg(408);
                            Context.OrgRc.Clear();
                            SubDh.GetNoRecord();
                        }
                    }
                    if (Ret && !DblPanelHikiMoto.Visible)
                    {
                        if (SelectedDMode == TDMode.Modi || SelectedDMode == TDMode.Del)
                        {
                            SActDh.GetSiboriData();
                        }
                    }
                }//end if(Ty)
            }
        }

        public void AExpt_BitBtnDoHikiClick(object sender, System.EventArgs e)
		{
			bool Ret;
            int cnt;
            string WhereJouken, wk;


            if (TextExtensions.In(HActDh.State, new System.Data.DataRowState[]{System.Data.DataRowState.Modified, System.Data.DataRowState.Added})) HActDh.DataKoushin();


			ClickInvoker.GridState(HActDh);
			HActDh.Database.First();

			Ret = true;	// true:OK

            if (TourokuBtnClick) WhereJouken = " and PORDER=" + SqlHelper.QuoteValue(Context.HikiOrder) + " and PEDA=" + Context.HikiEda.ToString() + " and BUN=" + Context.HikiBun.ToString();
            else                 WhereJouken = "";

            string LeftActSqlJoken = "", LeftActSqlJokenForExt = "";
                   if (SystemSettings.RirekiHikiateAfterJituInpt == 1) { LeftActSqlJoken = "DORIREKIKO in(0,2)";   LeftActSqlJokenForExt = "DORIREKIKO=1" + " or "; }
              else if (SystemSettings.RirekiHikiateAfterJituInpt == 0) { LeftActSqlJoken = "DORIREKIKO=0";         LeftActSqlJokenForExt = "DORIREKIKO in(1,2)" + " or "; }
              else                                                     { LeftActSqlJoken = "DORIREKIKO=0"; }
            cnt = SqlHelper.GetInt("Select count(AID) from " + AppStartup.HActTbl + " where " + SqlHelper.IsNull("IDATE") + " and " + AppStartup.LedgerDb.NotEqOrNull("JITU0", "0") + " and (((" + LeftActSqlJoken + " and (not DOSEIBAN in(1,2,4) ))" + " and " + SqlHelper.IsNull("HOKAN") + " or HOKAN = " + SqlHelper.QuoteValue(AppGlobals.cDefBumo) + " ) or" +
                      "((" + LeftActSqlJokenForExt + "DOSEIBAN in(1,2,4)" + ")" + "and(" + SqlHelper.IsNull("IPORDER") + "or" + SqlHelper.IsNull("HOKAN") + ")))" + WhereJouken);
            if (cnt > 0)
            {
                string MsgWk;
                if (EnabledCombo.Enabled) MsgWk = MessageTranslator.TransMsg(34036);
                else                      MsgWk = MessageTranslator.TransMsg(34037);
                UiMessages.MsgS(MessageTranslator.TransMsg(34038) + "\r\n" + MessageTranslator.TransMsg(8697) + MessageTranslator.TransMsg(10553) + cnt.ToString() + "\r\n" + MsgWk + "\r\n" + MessageTranslator.TransMsg(12895));
                return;
            }

            if (HActDh.Database.ExistRecord == false)
			{
				DblPanelHikiMoto.Visible = false;
				return;
			}

            if (TextExtensions.isNotNull(MEACode)) MEACode.Tag = null;
            
            DataRowEditor DoKensaData = new DataRowEditor();
            try
            {
                if (!TourokuBtnClick)
                {
                    wk = "Select h.PORDER,h.PEDA,h.BUN from " + AppStartup.HActTbl + " h left join " + AppStartup.SActTbl + " s on h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.BUN=s.BUN" +
                                   " where "+ SqlHelper.IsNull("h.IDATE") + " and " + SqlHelper.IsNull("s.PORDER");
                    if (DoKensaData.GetSQL(wk))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(17254) + "\r\n" + MessageTranslator.TransMsg(352) + DoKensaData.POrder + MessageTranslator.TransMsg(2) + DoKensaData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3)
                            + DoKensaData.Portion.ToString() + "\r\n" + MessageTranslator.TransMsg(17255));
                        DblPanelHikiMoto.Visible = false;
                        return;
                    }
                }
                wk = "Select PORDER,PEDA,BUN,h.CODE,h.HOKAN from " + AppStartup.HActTbl + " h left join " + AppStartup.ZaikTbl + " z on h.CODE=z.CODE and h.HOKAN=z.HOKAN" +
                                " where " + SqlHelper.IsNotNull("h.HOKAN") + " and " + SqlHelper.IsNull("z.CODE") + " and " + SqlHelper.IsNull("IDATE") + WhereJouken;
                if (DoKensaData.GetSQL(wk))
                {
                    if (UiMessages.MsgDlg(MessageTranslator.TransMsg(12955) + MessageTranslator.TransMsg(10553) + DoKensaData.RecordCount.ToString() + "\r\n" + MessageTranslator.TransMsg(14705)))
                    {
                        do
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(12957) + MessageTranslator.TransMsg(352) + DoKensaData.POrder + MessageTranslator.TransMsg(2) + DoKensaData.ProcessBranch.ToString() + MessageTranslator.TransMsg(3) + DoKensaData.Portion.ToString() + MessageTranslator.TransMsg(118) + DoKensaData.Code + MessageTranslator.TransMsg(8762) + DoKensaData.Hokan, true);
                        } while (DoKensaData.Next());
                        ClickInvoker.ShowErrLogVw();
                    }
                    return;
                }

                wk = "Select z.CODE,z.HOKAN,z.ZAIK,h.VOL from " + AppStartup.ZaikTbl + " z,(Select CODE,HOKAN,sum(JITU0) as VOL from "
                    + AppStartup.HActTbl + " where "  + SqlHelper.IsNull("IDATE") + WhereJouken + " Group by CODE,HOKAN) h "
                    + " where z.CODE=h.CODE and z.HOKAN=h.HOKAN and ZAIK<VOL";
                if (DoKensaData.GetSQL(wk))
                {
                    if (!SystemSettings.NoInputHikiZaikBelow0)
                    {
                        DialogButton ans = UiMessages.MsgDlg3(MessageTranslator.TransMsg(14706) + MessageTranslator.TransMsg(10553) + DoKensaData.RecordCount.ToString() + "\r\n" + MessageTranslator.TransMsg(93) + "\r\n" + MessageTranslator.TransMsg(14707), null, false);
                        if (ans == DialogButton.No)
                        {
                            do
                            {
                                AppStartup.Log.Write(1, MessageTranslator.TransMsg(14708) + MessageTranslator.TransMsg(1612) + DoKensaData.Code + MessageTranslator.TransMsg(8762) + DoKensaData.Hokan + MessageTranslator.TransMsg(12442) + UiMessages.ConvS(DoKensaData.StockQuantity2) + MessageTranslator.TransMsg(12961) + UiMessages.ConvS(DoKensaData.Volume2), true);
                            } while (DoKensaData.Next());
                            ClickInvoker.ShowErrLogVw();
                        }
                        if (ans != DialogButton.Yes) return;
                    }
                    else
                    {
                        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(14706) + MessageTranslator.TransMsg(10553) + DoKensaData.RecordCount.ToString() + "\r\n" + MessageTranslator.TransMsg(19789) + "\r\n" + MessageTranslator.TransMsg(14705)))
                        {
                            do
                            {
                                AppStartup.Log.Write(1, MessageTranslator.TransMsg(14708) + MessageTranslator.TransMsg(1612) + DoKensaData.Code + MessageTranslator.TransMsg(8762) + DoKensaData.Hokan + MessageTranslator.TransMsg(12442) + UiMessages.ConvS(DoKensaData.StockQuantity2) + MessageTranslator.TransMsg(12961) + UiMessages.ConvS(DoKensaData.Volume2), true);
                            } while (DoKensaData.Next());
                            ClickInvoker.ShowErrLogVw();
                        }
                        return;
                    }
                }
            }
            finally
            {
                DoKensaData.Free();
            }


            if (SelectedDMode != TDMode.Modi || (!TourokuBtnClick))
            {
                if (!UiMessages.CanJituInput()) return;

                NowRemoteActMode();
                SqlHelper.BeginTrans("AInpt_BitBtnTourokuClick");
            }

			try
			{
                if (TourokuBtnClick)
                {
                    if (Context.NewRc.KBan == 0)
                    {
                        TDMode wDMode = GetDMode();
                        string[] ussk = null;
                        if (HaData != null)
                        {
                            HaData.First();
                            ussk = new string[HaData.Table.Rows.Count+1];
                            do { ussk[HaData.CurrentIndex] = HaData.Code; } while (HaData.Next());
                            HaData.First();
                            ussk[HaData.Table.Rows.Count] = MeiSubData.Code;
                        }
                        string Sonba = "";
                        if (TextExtensions.isNotNull(this.SubDh) && TextExtensions.isNotNull(this.SubDh.UserWhereStr) && TextExtensions.isNotNull(this.MeiSubData))
                        {
                            Sonba = SubDh.SelectActStr + SubDh.FromActStr + " where " + SqlHelper.MakePOrderEKBStr(this.MeiSubData.POrder, this.MeiSubData.ProcessBranch, this.MeiSubData.BatchNumber, this.MeiSubData.Portion, "s")
                                + " and " + SubDh.WhereOrgStr + SubDh.GroupByOrgStr;
                        }
                        Context.MentSAct_AExpt(MeiSubData, wDMode, true, null, ussk, Sonba, SubDh.WhereOrgStr, SubDh.UserWhereStr);
                    }
                }
                else   // 戻すボタン  ==  TourokuBtnClick == false
                {
                    Ret = UserAccess.DoHikiotosi(Footer, Context.HikiOrder, Context.HikiEda, Context.HikiBun, Context.HikiWCode, this, IsConfirmMode, Context.IkkatuBtnClick, false, false, Context.OrgRc, Context.NewRc, TDMode.New);
                    Context.DoHikiotosi_AtoShori(Context.HikiOrder, Context.HikiEda, Context.HikiBun, Context.HikiWCode, Context.HikiKBan, Context.HikiAKubu, Context.NewRc.DoSeiban, Context.NewRc.DoRirekiOya, this, UserAccess.NeedShowHiki_on_DoHikiotosi);
                }

                SqlHelper.EndTrans("AInpt_BitBtnTourokuClick");
            }
			catch (Exception ex)
			{
				Ret = false;
				((SqlBuilder)SqlHelper).RBTrans("AInpt_BitBtnTourokuClick");
				AppStartup.Err.Show(MessageTranslator.TransMsg(30446), ex);
			}
			finally
			{
				BtnAdd00.Enabled = InptMode != InptType.ainpt && InptMode != InptType.kinpt && SelectedDMode == TDMode.New;

				if (Ret)
				{
					BtnTouroku00.Enabled = true;
					if (BtnTouroku00.Visible)
						BtnTouroku00.Select();
				}
				else 
				{
					if (DblPanelHikiMoto.Visible)
					{
						ShowHikiMoto(Context.NewRc.POrder, Context.NewRc.PEda, Context.NewRc.Bun, Context.NewRc.WCode, Context.NewRc.KBan, Context.NewRc.AKubu, Context.NewRc.DoSeiban, Context.NewRc.DoRirekiOya, true);
						ClickInvoker.Click(DblPanelHikiMoto.BtnClose);
					}
				}

				FooterHikimoto.BackColor = SystemColors.ButtonFace;
				UiMessages.MsgFClear(FooterHikimoto);
				FooterKmoto.BackColor = SystemColors.ButtonFace;
				UiMessages.MsgFClear(FooterKmoto);

				if (Ret && !DblPanelHikiMoto.Visible)
				{
					BtnTouroku00.Text = MessageTranslator.TransMsg(408);
					Context.OrgRc.Clear();
					SubDh.GetNoRecord();
					if (SelectedDMode == TDMode.Modi || SelectedDMode == TDMode.Del)
					{
						SActDh.GetSiboriData();
					}
				}
			}
		}

        public void MCAHokanSet(string dCode)
        {    // 場　所　コンボ
            DropCombo.EditDbCmb0.Items.Clear();

            // 置　場　に保管番号があるものを付加
            if (SelectedDMode == TDMode.New || SelectedDMode == TDMode.Modi)
            {
                if (UserAccess.UAct_ZaikData.GetSQLw("SELECT * FROM " + AppStartup.ZaikTbl + " WHERE CODE=" + SqlHelper.QuoteValue(dCode) + " ORDER BY HOKAN"))
                {
                    do
                    {
                        if (!TextExtensions.In(InptMode, new object[] { InptType.ainpt, InptType.kinpt })
                            || MeiSubData.Hokan == UserAccess.UAct_ZaikData.Hokan
                            || (!TextExtensions.In(Context.MotoRc.DoFukusuu, AppGlobals.MultiHikiSet)
                                || UserAccess.UAct_ZaikData.ExclusionFlag != 0 && SystemSettings.ShowJyogaiZaikOnMultiHiki) && Context.MotoRc.KBan <= 0)
                        {
                            DropCombo.EditDbCmb0.Items.Add(UserAccess.UAct_ZaikData.Hokan);
                        }

                    } while (UserAccess.UAct_ZaikData.Next());
                }
            }
        }

        public void GridSubMeisaiSet_AExpt()
        {
            Context.OrgRc.Clear();
            InputingSActRc.Clear();
            if (TextExtensions.In(SubDh.State, new System.Data.DataRowState[]{System.Data.DataRowState.Added, System.Data.DataRowState.Modified}))
            {
                SubDh.CancelEdit();
            }

            DropCombo.EditDbCmb0.Items.Clear();
            OrgSActData.GetSQL("Select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(GridSActData.POrder, GridSActData.ProcessBranch, GridSActData.BatchNumber, GridSActData.Portion), false);

            this.SetMentRc(OrgSActData, ref Context.OrgRc);

            if (SelectedDMode == TDMode.Del && IsConfirmMode)
            {
                if (OrgSActData.TotalVolume > 0 || OrgSActData.KariUVol > 0)
                {
                    SubDh.GetNoRecord();
                    UiMessages.MsgS(MessageTranslator.TransMsg(13931) + MessageTranslator.TransMsg(10444));
                    return;
                }
            }

            if (TextExtensions.In(SelectedDMode, new object[] { TDMode.Modi, TDMode.Del }))
            {
                SubDh.GetSiboriData(SqlHelper.MakePOrderEKBStr(OrgSActData.POrder, OrgSActData.ProcessBranch, OrgSActData.BatchNumber, OrgSActData.Portion, "s"));
            }

            if (SelectedDMode == TDMode.MinusJitu)
            {
                MeisaiSet_forMinusJitu();
            }

            if (SelectedDMode == TDMode.Modi && !SystemSettings.DoKigenFixedOnModi)
            {
                int liKigenKubu = SqlHelper.GetInt("Select KIGENKUBU from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.QuoteValue(OrgSActData.Code) + " and BUMO=" + SqlHelper.QuoteValue(OrgSActData.Bumo));
            }
        }

        bool IsConfirmMode = true;

        public string PlanTbl = "";

        protected string LastInputFDate = AppGlobals.Today19S;


        private EditDbControl SearchFilter = new EditDbControl();
        private EditDbControl ValueFilter = new EditDbControl();
        private EditDbControl WhereFilter = new EditDbControl();
        private EditDbControl ExtraFilter = new EditDbControl();
        private EditDbControl SortFilter = new EditDbControl();
        private EditDbControl ZoneFilter = new EditDbControl();


        private MacroButton StateCombo = new MacroButton();
        private MacroButton EnabledCombo = new MacroButton();
        private MacroButton ModeCombo = new MacroButton();


        public ProgressStatusStrip FooterHikimoto = new ProgressStatusStrip();
        public ProgressStatusStrip FooterKmoto = new ProgressStatusStrip();
		
        private EditDbControl DropCombo = new EditDbControl();
        public EditDbControl MEACode = new EditDbControl();
        private MacroButton2 PrintMenu = new MacroButton2();


        public TransactionPanel DblPanelKmoto = new TransactionPanel();

        public string AKubuJyoukenStr = "";
        public EditDbControl EditNvCode = new EditDbControl();
        public EditDbControl EditNvSeiban = new EditDbControl();
        public EditDbControl EditNvPOrder = new EditDbControl();
        public EditDbControl EditNvPEda = new EditDbControl();
        public EditDbControl EditNvKBan = new EditDbControl();
        public EditDbControl EditNvBEda = new EditDbControl();
        public EditDbControl EditNvVendor = new EditDbControl();
        public EditDbControl EditNvNDate = new EditDbControl();
        public EditDbControl EditNvName = new EditDbControl();
        public EditDbControl EditNvVendorName = new EditDbControl();
        private EditDbControl PlaceField = new EditDbControl();
        private EditDbControl TagField = new EditDbControl();
        private EditDbControl ThirdField = new EditDbControl();
        private System.Windows.Forms.ToolStripComboBox ModeSelector = new System.Windows.Forms.ToolStripComboBox();


        public InputForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseNaviPanel = true;
            FrmCnt.UseDousaBtn = true;
            FrmCnt.UseModeBtn = true;
            FrmCnt.UseNippouMenu = true;
            FrmCnt.UseBarDesName = false;

            
            InitializeComponent();

            FrmLib = new InputBaseLibrary();
            Lib = FrmLib;
        }
	}
}

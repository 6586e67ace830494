/*
 * Sets up the order-entry form when it loads: it creates the data hosts and table objects,
 * rearranges panels and grids, applies per-form permissions and wires the event handlers. The
 * action bar's Do handler registers the parent record from KoutDh together with the current sub
 * record MeiSubData. It reads both plan slips and snapshots Context.OrgRc and NewRc. Then, inside
 * one named transaction, it takes a lock, may stop to show the HikiMoto panel, and writes both
 * records through Context.MentSAct before ending the transaction and refreshing. The HikiMoto
 * panel's header buttons, grid and search fields are configured later in the same method. Context
 * and MeiSubData are assigned in Load after that handler is attached, and the handler reads them
 * only when clicked.
 */
using System;
using System.Windows.Forms;

namespace OrderEntry
{
    public partial class InputForm : DataEntryForm
    {
        #region Load

        /// <summary>
        /// Later steps read objects that earlier steps create: HActDh must exist before its grid
        /// columns supply field captions, and SubDh must exist before MeiSubData is taken from its
        /// database.
        /// </summary>
        public override void Each_Load(object sender, System.EventArgs e)
        {
            // Skips all setup in the Windows Forms designer, where DesignMode is true, so no
            // tables are created, no handlers are attached and no permissions are looked up at
            // design time.
            if (DesignMode) return;
            BtnTouroku00._WriteSelectedRows = true;

            SetHint((ToolStripItem)aKubuGroupPrimary.BtnV, AlneNix.MessageTranslator.TransMsg(32641));
            SetHint((ToolStripItem)aKubuGroupSecondary.BtnV, AlneNix.MessageTranslator.TransMsg(32642));
            aKubuGroupPrimary.BtnV.Image = BRABERIO.Properties.Resources.OnPlan;
            aKubuGroupSecondary.BtnV.Image = BRABERIO.Properties.Resources.OffPlan;

            JituData = new AlneNix.ActTable2();
            JikaData = new AlneNix.ProcessTimeTable();
            PActData = new AlneNix.PActBusiness();

            //アクチュアルのデータセットコントロールを作成する。
            SetAllDh(ref SActDh, /*pnl1:*/null, 3, null, false, /*pnl2:*/null, null, null, true, true, null);
            // The actual-data host's table is cast to ActTable2; the cast throws
            // InvalidCastException if SetAllDh, called with argument 3, gives SActDh a table of
            // another type.
            GridSActData = (AlneNix.ActTable2)SActDh.Database;

            // ReadOnlyGrid brackets the two colour calls. First every column is set by ThisFunc,
            // then KARIVOL alone is made editable, so the KARIVOL call must follow the blanket
            // call or its setting would be overwritten.
            MainDh.ReadOnlyGrid = true;
            MainDh.SetReadOnlyAndColor(ThisFunc);
            MainDh.SetReadOnlyAndColor("KARIVOL", false);
            MainDh.ReadOnlyGrid = false;

            // SActDh's grid is set to fill MainDh's grid panel but starts hidden, while SubDh's
            // grid is the one shown.
            ClickInvoker.SetFill(SActDh.Grid, MainDh.GridPanel);
            SActDh.Grid.Visible = false;

            SubDh.Grid.Visible = true;

            // Per-statement commit is turned off on all three hosts; the Do handler below opens
            // and ends its own transaction around the writes made through them.
            MainDh.CommitOnDoSQL = false;
            SubDh.CommitOnDoSQL = false;
            SActDh.CommitOnDoSQL = false;

            // SubDh becomes the input host, and MeiSubData is later taken from the same SubDh, so
            // both refer to one record source.
            InptDh = SubDh;
            actionBar.contentPanel.Visible = false;
            actionBar.splitter.Visible = false;
            actionBar.topPanel.Dock = DockStyle.Fill;
            // The action bar shows only its top panel, filled by the KoutDh host created here; its
            // Do and Cancel buttons drive the registration below.
            SetAllDh(ref KoutDh, /*pnl1:*/null, 4, null, true, actionBar.topPanel, null, null, false, true, null);

            // Re-lays out the edit controls inside the top panel whenever the panel's size
            // changes.
            actionBar.topPanel.SizeChanged += delegate(object dah, System.EventArgs dai)
            {
                ClickInvoker.SortEditDb(actionBar.topPanel, 0, true, false);
            };
            // Registers the parent row held in KoutDh together with MeiSubData. TDMode.New and
            // every other mode take separate paths. Both paths lock, write through
            // Context.MentSAct inside one transaction, may stop to show the HikiMoto panel, and
            // restore Context.OrgRc/NewRc in their catch blocks.
            actionBar.BtnDo.Click += delegate(object dal, System.EventArgs dam)
            {
                try
                {
                    AlneNix.TDMode td2 = GetDMode();
                    // cd is the parent row being registered. td1 is its plan slip, keyed with
                    // batch 0, and td3 is the plan slip for MeiSubData's own order, branch and
                    // batch.
                    AlneNix.DataRowEditor cd = KoutDh.Database;
                    AlneNix.SlipTable td1 = new AlneNix.SlipTable();
                    // Both slips are read before any transaction starts and handed to Context as
                    // KoutMotoPlanData and LastKoutPlanData; GetSQL is called with AutoOpen false.
                    td1.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(cd.POrder, cd.ProcessBranch, 0, ""), /*AutoOpen:*/false, null);
                    Context.KoutMotoPlanData = td1;
                    AlneNix.SlipTable td3 = new AlneNix.SlipTable();
                    td3.GetSQL("select * from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MeiSubData.POrder, MeiSubData.ProcessBranch, MeiSubData.BatchNumber, ""), /*AutoOpen:*/false, null);
                    Context.LastKoutPlanData = td3;
                    //
                    AlneNix.TSActRc tsaOrg = Context.OrgRc;
                    // Snapshot of the original and new records as Context holds them at click
                    // time. Context.OrgRc and NewRc are reassigned repeatedly below, and several
                    // paths, including both catch blocks, put these two values back.
                    AlneNix.TSActRc tsaNew = Context.NewRc;
                    string ShinkiHikiMsg = "";
                    AlneNix.ActTable2 TmpSActData = new AlneNix.ActTable2();
                    //上流工程更新
                    if (TmpSActData.GetSQL("select * from " + AlneNix.AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(cd.POrder, cd.ProcessBranch, 0, cd.Portion, ""), /*AutoOpen:*/false, null))
                    {
                        // Only when the upstream query returns true does OrgRc take its values
                        // from TmpSActData; OrgKMotoRc then keeps that record for the modify
                        // branch. Otherwise OrgRc stays as snapshotted.
                        Context.SetMentRc(TmpSActData, ref Context.OrgRc);
                        Context.OrgKMotoRc = Context.OrgRc;
                    }
                    Context.SetMentRc(cd, ref Context.NewRc);
                    // Clears the Hiki fields at the start of each click so values from an earlier
                    // click do not carry over; HikiWCode uses "NONE" as its cleared value, not an
                    // empty string.
                    Context.HikiOrder = null;
                    Context.HikiEda = 0;
                    Context.HikiBun = 0;
                    Context.HikiWCode = "NONE";
                    Context.HikiKBan = 0;
                    Context.HikiAKubu = "";

                    // New adds records; every other TDMode value goes to the modify branch below.
                    if (td2 == AlneNix.TDMode.New)
                    {
                        #region 追加

                        try
                        {
                            // The transaction name is repeated in EndTrans and RBTransErr, so all
                            // three calls must use the same string. The lock on MeiSubData's code,
                            // order and branch is taken inside the transaction.
                            SqlHelper.BeginTrans("AInpt_BitBtnTourokuClick", true);
                            SqlHelper.LockWithHiki(MeiSubData.Code, MeiSubData.POrder, MeiSubData.ProcessBranch);

                            bool _DetailMoto_Reduce = false;
                            bool _DetailMoto_Reduce_Sagyou = false;
                            bool _SetingMoto_Reduce = false;
                            bool _ShowHikiPnl = false;

                            // _ShowHikiPnl is copied from whichever of the four form instances
                            // this form is. It stays false when TextReadWrite is set or when this
                            // form matches none of them.
                            if (!AlneNix.AppGlobals.TextReadWrite && AlneNix.TextExtensions.isNotNull(this))
                            {
                                if (this == InputForm.Current)
                                {
                                    _ShowHikiPnl = InputForm.Current.AlwaysShowHikiPnl;
                                }
                                else if (this == InputMainForm.Instance)
                                {
                                    _ShowHikiPnl = InputMainForm.Instance.AlwaysShowHikiPnl;
                                }
                                else if (this == InputForm2.Instance)
                                {
                                    _ShowHikiPnl = InputForm2.Instance.AlwaysShowHikiPnl;
                                }
                                else if (this == ASingForm.Instance)
                                {
                                    _ShowHikiPnl = ASingForm.Instance.AlwaysShowHikiPnl;
                                }
                            }

                            // With KoutHiki 0, NewActCheck and MakeHAct use the parent's record
                            // and td1 quantities, and the panel is opened for cd. Otherwise the
                            // snapshot is restored first and MakeHAct uses td3. The second ref
                            // flag differs between the calls, so _DetailMoto_Reduce_Sagyou can
                            // only become true on the first path and _SetingMoto_Reduce only on
                            // the second.
                            if (td1.KoutHiki == 0)
                            {
                                Context.NewActCheck(td1, ref Context.NewRc, td2, /*ShinkiKoushinFlg:*/false, /*ErrMsg:*/ref ShinkiHikiMsg);
                                if (UserAccess.MakeHAct(Context.Footer, Context.NewRc, td1.KeyVolume, td1.ActualQuantity, true, /*MoveFlg:*/false,
                                    ref _DetailMoto_Reduce, ref _DetailMoto_Reduce_Sagyou, Context.OrgRc, Context.NewRc, td2, Context.OrgRc, _ShowHikiPnl))
                                {
                                    ShowHikiMoto(cd.POrder, cd.ProcessBranch, cd.Portion, cd.WCode, cd.BatchNumber, cd.AccountClass, cd.DoSeiban, cd.DoRirekiOya, true);
                                }
                            }
                            else
                            {
                                Context.OrgRc = tsaOrg;
                                Context.NewRc = tsaNew;
                                if (UserAccess.MakeHAct(Context.Footer, tsaNew, td3.KeyVolume, td3.ActualQuantity, true, /*MoveFlg:*/false,
                                    ref _DetailMoto_Reduce, ref _SetingMoto_Reduce, Context.OrgRc, Context.NewRc, td2, Context.OrgRc, _ShowHikiPnl))
                                {
                                    ShowHikiMoto(MeiSubData.POrder, MeiSubData.ProcessBranch, MeiSubData.Portion, MeiSubData.WCode, MeiSubData.BatchNumber, MeiSubData.AccountClass, MeiSubData.DoSeiban, MeiSubData.DoRirekiOya, true);
                                }
                            }

                            // Restores the snapshot whichever path ran, since NewActCheck received
                            // Context.NewRc by ref.
                            Context.OrgRc = tsaOrg;
                            Context.NewRc = tsaNew;

                            // If ShowHikiMoto left the panel open, the transaction is ended and
                            // the click stops here. Do and Cancel are disabled and the panel is
                            // brought forward, so none of the writes below run on this click.
                            if (PanelHikimotoShowing)
                            {
                                SqlHelper.EndTrans("AInpt_BitBtnTourokuClick");

                                actionBar.BtnDo.Enabled = false;
                                actionBar.BtnCancel.Enabled = false;
                                DblPanelHikiMoto.BringToFront();
                                return;
                            }

                            #region 該当工程
                            // The current record is written first. NewRc is rebuilt from
                            // MeiSubData, and when _SetingMoto_Reduce is set, HikiBun and
                            // HikiWCode take its portion and work code before MentSAct receives
                            // that flag in both flag positions.
                            Context.SetMentRc(MeiSubData, ref Context.NewRc);

                            if (_SetingMoto_Reduce)
                            {
                                //指定引き
                                Context.HikiBun = MeiSubData.Portion;
                                Context.HikiWCode = MeiSubData.WCode;
                            }

                            Context.MentSAct(MeiSubData, td2, _SetingMoto_Reduce, _SetingMoto_Reduce,
                                true, null,
                                "", "", "");

                            // Before the parent record is written, OrgRc is rebuilt from
                            // TmpSActData, the upstream record queried at the start of the click.
                            Context.SetMentRc(TmpSActData, ref Context.OrgRc);

                            #endregion

                            #region 親部品
                            Context.SetMentRc(cd, ref Context.NewRc);

                            //プランを保持
                            Context.PlanData = td1;

                            // usewheresql stays empty unless SubDh, its UserWhereStr and
                            // MeiSubData are all non-null. When they are, it joins, in order: the
                            // sub query's select and from parts, a key condition on MeiSubData's
                            // order, branch, batch and portion with alias "s", " and ",
                            // WhereOrgStr, then GroupByOrgStr.
                            string usewheresql = "";
                            if (AlneNix.TextExtensions.isNotNull(SubDh) && AlneNix.TextExtensions.isNotNull(SubDh.UserWhereStr) && AlneNix.TextExtensions.isNotNull(MeiSubData))
                            {
                                usewheresql = SubDh.SelectActStr + SubDh.FromActStr + " where " + SqlHelper.MakePOrderEKBStr(MeiSubData.POrder, MeiSubData.ProcessBranch, MeiSubData.BatchNumber, MeiSubData.Portion, "s") + " and " + SubDh.WhereOrgStr + SubDh.GroupByOrgStr;
                            }

                            // When MakeHAct set _DetailMoto_Reduce_Sagyou, HikiBun takes the
                            // current portion while HikiWCode goes back to "NONE". The
                            // current-record step above used the record's own work code instead.
                            if (_DetailMoto_Reduce_Sagyou)
                            {
                                Context.HikiBun = MeiSubData.Portion;
                                Context.HikiWCode = "NONE";
                            }

                            Context.MentSAct(cd, td2, _DetailMoto_Reduce_Sagyou, _DetailMoto_Reduce_Sagyou,
                                true, null,
                                usewheresql, SubDh.WhereOrgStr, SubDh.UserWhereStr);
                            #endregion

                            // Ends the transaction, closes the action bar, then refreshes.
                            // Multi-select mode 1 applies only when the grid has MultiSelect on;
                            // otherwise mode 1 falls to the last branch. Mode 2 is reset to 0 and
                            // handed to the bulk routine. In every other case both hosts are
                            // emptied.
                            SqlHelper.EndTrans("AInpt_BitBtnTourokuClick");
                            actionBar.Switch(false);
                            if (MainDh.Grid.MultiSelect && multiSelectMode == 1) BitBtnTourokuClick_for_GridMultiSelect();
                            else if (multiSelectMode == 2)
                            {
                                TourokuBtnClick = false;
                                multiSelectMode = 0;
                                BitBtnIkkatuClick_NewForMulti(true);
                            }
                            else
                            {
                                //登録できたので再表示する
                                KoutDh.GetNoRecord();
                                SubDh.GetNoRecord();
                                // In New mode the screen is redisplayed only when both
                                // AutoInputKouteiMoto and OpenKmoto are on.
                                if (SystemSettings.AutoInputKouteiMoto && SystemSettings.OpenKmoto) Redisplay(0);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Puts back the snapshot before rolling back, so Context does not keep
                            // records built during the failed transaction.
                            Context.OrgRc = tsaOrg;
                            Context.NewRc = tsaNew;

                            SqlHelper.RBTransErr("AInpt_BitBtnTourokuClick", ex);
                        }

                        #endregion
                    }
                    else
                    {
                        #region 修正・指定・一括

                        try
                        {
                            SqlHelper.BeginTrans("AInpt_BitBtnTourokuClick", true);
                            SqlHelper.LockWithHiki(MeiSubData.Code, MeiSubData.POrder, MeiSubData.ProcessBranch);

                            // _DoneAkt records whether the parent record cd has been written on
                            // this click, so that of the three places able to write it, only one
                            // does.
                            bool _DoneAkt = false;
                            // The parent goes first unless this is a modification that raises
                            // Jitu. In Modi with original Jitu 10 and new Jitu 8, the parent is
                            // written first; with new Jitu 12 it waits until after MeiSubData.
                            // Every mode other than Modi takes this first path.
                            if (td2 != AlneNix.TDMode.Modi || tsaOrg.Jitu >= tsaNew.Jitu)
                            {
                                Context.OrgRc = Context.OrgKMotoRc;
                                Context.SetMentRc(cd, ref Context.NewRc);
                                Context.PlanData = td1;

                                Context.MentSAct(cd, td2, false, false,
                                    true,
                                    null,
                                    "", "", "");
                                _DoneAkt = true;
                            }

                            // MeiSubData is then written against the snapshot records and its own
                            // slip td3, with both reduce flags false.
                            Context.OrgRc = tsaOrg;
                            Context.NewRc = tsaNew;
                            Context.PlanData = td3;
                            Context.MentSAct(MeiSubData, td2, false, false,
                                true,
                                null,
                                "", "", "");

                            // With KoutHiki 0, the parent is written here at the latest and the
                            // panel is opened for cd. Otherwise the panel is opened for MeiSubData
                            // and the parent may still be pending.
                            if (td1.KoutHiki == 0)
                            {
                                if (!_DoneAkt)
                                {
                                    Context.OrgRc = Context.OrgKMotoRc;
                                    Context.SetMentRc(cd, ref Context.NewRc);
                                    Context.PlanData = td1;
                                    Context.MentSAct(cd, td2, false, false,
                                        true,
                                        null,
                                        "", "", "");
                                    _DoneAkt = true;
                                }

                                ShowHikiMoto(cd.POrder, cd.ProcessBranch, cd.Portion, cd.WCode, cd.BatchNumber, cd.AccountClass, cd.DoSeiban, cd.DoRirekiOya, true);
                                Context.OrgRc = tsaOrg;
                                Context.NewRc = tsaNew;
                            }
                            else
                            {
                                ShowHikiMoto(MeiSubData.POrder, MeiSubData.ProcessBranch, MeiSubData.Portion, MeiSubData.WCode, MeiSubData.BatchNumber, MeiSubData.AccountClass, MeiSubData.DoSeiban, MeiSubData.DoRirekiOya, true);
                            }

                            // An open panel disables Do and Cancel and stops this click before the
                            // remaining write and refresh.
                            if (PanelHikimotoShowing)
                            {
                                actionBar.BtnDo.Enabled = false;
                                actionBar.BtnCancel.Enabled = false;
                                DblPanelHikiMoto.BringToFront();
                                return;
                            }

                            // _DoneAkt is still false here only when KoutHiki is not 0 and the
                            // modification raised Jitu, so in that case the parent is written
                            // last. This line calls the form's own SetMentRc rather than
                            // Context's.
                            if (!_DoneAkt)
                            {
                                Context.OrgRc = Context.OrgKMotoRc;
                                SetMentRc(cd, ref Context.NewRc);
                                Context.PlanData = td1;
                                Context.MentSAct(cd, td2, false, false,
                                    true,
                                    null,
                                    "", "", "");
                            }

                            SqlHelper.EndTrans("AInpt_BitBtnTourokuClick");

                            actionBar.Switch(false);
                            if (MainDh.Grid.MultiSelect && multiSelectMode == 1) BitBtnTourokuClick_for_GridMultiSelect();
                            else if (multiSelectMode == 2)
                            {
                                TourokuBtnClick = false;
                                multiSelectMode = 0;
                                BitBtnIkkatuClick_NewForMulti(true);
                            }
                            else
                            {
                                //登録できたので再表示
                                KoutDh.GetNoRecord();
                                SubDh.GetNoRecord();
                                // The modify branch redisplays without checking the two settings
                                // used in New mode.
                                Redisplay(0);
                            }

                        }
                        catch (Exception ex)
                        {
                            Context.OrgRc = tsaOrg;
                            Context.NewRc = tsaNew;

                            SqlHelper.RBTransErr("AInpt_BitBtnTourokuClick", ex);
                        }
                        #endregion
                    }

                }
                catch (AlneNix.DbOperationException ex0)
                {

                    // Reports DbOperationException from the slip and upstream queries made before
                    // either transaction; exceptions inside the transactions are caught first by
                    // their own catch blocks.
                    AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(44212), ex0, 0);      //明細の登録で例外が発生しました

                }
            };
            actionBar.BtnCancel.Click += delegate(object daj, System.EventArgs dak)
            {
                actionBar.Switch(false);
            };

            // Turns the action bar back on whenever it is hidden while the HikiMoto panel is
            // visible.
            actionBar.VisibleChanged += delegate(object dah, System.EventArgs dai)
            {
                if (DblPanelHikiMoto.Visible && !actionBar.Visible)
                {
                    actionBar.Visible = true;
                }
            };

            // The four mode buttons share one AccessibleName value.
            string KbnBtnAccName = "SNTK_NAUP";
            BtnNew000.AccessibleName = KbnBtnAccName;
            BtnModi000.AccessibleName = KbnBtnAccName;
            BtnDel000.AccessibleName = KbnBtnAccName;
            BtnMinusJitu000.AccessibleName = KbnBtnAccName;

            // The copy, put, add, delete and cancel navigator buttons are removed from both the
            // main grid and the actual-data grid.
            MainDh.DelNaviButton(MainDh.nvCopy, MainDh.nvPut, MainDh.nvAdd, MainDh.nvDel, MainDh.nvCancel);
            SActDh.DelNaviButton(SActDh.nvCopy, SActDh.nvPut, SActDh.nvAdd, SActDh.nvDel, SActDh.nvCancel);

            // The keyboard handlers are attached to KeyUp, although their names say KeyDown.
            MainDh.Grid.Click += MainDh_g_Click;
            MainDh.Grid.KeyUp += OnMainGridKeyDown;
            SActDh.Grid.Click += OnSubGridClick;
            SActDh.Grid.KeyUp += OnSubGridKeyDown;

            // Adopts designer-placed edit controls from the sub panel. For each recognised data
            // field, the placeholder held in the matching field is disposed and replaced, and
            // continue moves to the next control. If two controls share a data field, the later
            // one replaces and disposes the earlier. Controls with unrecognised fields are left
            // untouched.
            foreach (System.Windows.Forms.Control dk in PnlBaseSub.Panel1.Controls)
            {
                if (dk is EditDbControl)
                {
                    EditDbControl ds = (EditDbControl)dk;

                    if (ds._DataField == "FDATE")
                    {
                        SearchFilter.Dispose();
                        SearchFilter = ds;
                        continue;
                    }
                    if (ds._DataField == "VENDOR")
                    {
                        ValueFilter.Dispose();
                        ValueFilter = ds;
                        continue;
                    }
                    if (ds._DataField == "JITU")
                    {
                        WhereFilter.Dispose();
                        WhereFilter = ds;
                        continue;
                    }
                    if (ds._DataField == "LOTNAME")
                    {
                        ExtraFilter.Dispose();
                        ExtraFilter = ds;
                        continue;
                    }
                    if (ds._DataField == "GDATE")
                    {
                        SortFilter.Dispose();
                        SortFilter = ds;
                        continue;
                    }
                    if (ds._DataField == "WMAN")
                    {
                        ZoneFilter.Dispose();
                        ZoneFilter = ds;
                        continue;
                    }


                }
            }

            MainDh.BtnAll.Click += new System.EventHandler(ResetRegisterButton);
            SActDh.BtnAll.Click += new System.EventHandler(ResetRegisterButton);

            SubDh.On_SetRequiredColor += new DataHouseControl.SetRequiredColorEvent(On_SetRequiredColor);
            // p_pn1 is read before any SetFill call, so it holds the sub panel's parent as it was
            // before rearranging. The first SetFill targets the main panel's current parent, the
            // second targets that saved parent, and the third puts PnlBaseMain into
            // BasePnlCenter.Panel2.
            System.Windows.Forms.Control p_pn1 = (System.Windows.Forms.Control)PnlBaseSub.Panel1.Parent;
            ClickInvoker.SetFill(PnlBaseSub.Panel1, PnlBaseMain.Panel1.Parent, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain.Panel1, p_pn1, 0, 0);
            ClickInvoker.SetFill(PnlBaseMain, BasePnlCenter.Panel2, 0, 0);
            TabCntMain.Visible = false;
            // The main panel's Panel1 is emptied after the moves, and the sub panel becomes
            // ActivePnl's Panel1.
            PnlBaseMain.Panel1.Controls.Clear();
            ActivePnl.Panel1 = PnlBaseSub.Panel1;

            //追加 2004/10/07
            SetAllDh(ref HActDh, /*pnl1:*/null, 2, null, false, /*pnl2:*/null, null, null, false, true, null);
            // The HikiMoto grid keeps a visible navigator without its add button, and its put
            // button gets an empty hint.
            HActDh.Navigator.Visible = true;
            HActDh.DelNaviButton(HActDh.nvAdd);
            HActDh.Grid.KeyUp += OnHikiGridKeyDown;

            SetHint((System.Windows.Forms.ToolStripItem)HActDh.nvPut, "");
            //権限項目
            if (this == InputForm.Current)
            {
                // Each of the four form instances reads its permissions from its own set of Fields
                // constants. If this form is none of them, KgHatu and the other three keep
                // whatever values they already held.
                KgHatu = PermissionChecker.MyKengen(Fields.fcAInpt_Hatu);
                KgSagyou = PermissionChecker.MyKengen(Fields.fcAInpt_Sagy);
                KgGai = PermissionChecker.MyKengen(Fields.fcAInpt_Gai);
                KgShikyu = PermissionChecker.MyKengen(Fields.fcAInpt_Shikyu);
            }
            else if (this == InputMainForm.Instance)
            {
                KgHatu = PermissionChecker.MyKengen(Fields.fcAInptM_Hatu);
                KgSagyou = PermissionChecker.MyKengen(Fields.fcAInptM_Sagy);
                KgGai = PermissionChecker.MyKengen(Fields.fcAInptM_Gai);
                KgShikyu = PermissionChecker.MyKengen(Fields.fcAInptM_Shikyu);
            }
            else if (this == InputForm2.Instance)
            {
                KgHatu = PermissionChecker.MyKengen(Fields.fcAInptK_Hatu);
                KgSagyou = PermissionChecker.MyKengen(Fields.fcAInptK_Sagy);
                KgGai = PermissionChecker.MyKengen(Fields.fcAInptK_Gai);
                KgShikyu = PermissionChecker.MyKengen(Fields.fcAInptK_Shikyu);
            }
            else if (this == ASingForm.Instance)
            {
                KgHatu = PermissionChecker.MyKengen(Fields.fcASing_Hatu);
                KgSagyou = PermissionChecker.MyKengen(Fields.fcASing_Sagy);
                KgGai = PermissionChecker.MyKengen(Fields.fcASing_Gai);
                KgShikyu = PermissionChecker.MyKengen(Fields.fcASing_Shikyu);
            }

            // Input is allowed only at ReadWrite2; any other TKengen value leaves the matching
            // CanInpt flag false.
            CanInptHatu = KgHatu == AlneNix.TKengen.ReadWrite2;
            CanInptSagyou = KgSagyou == AlneNix.TKengen.ReadWrite2;
            CanInptGai = KgGai == AlneNix.TKengen.ReadWrite2;
            CanInptShikyu = KgShikyu == AlneNix.TKengen.ReadWrite2;

            // For each button, HideButton receives whether its permission is anything other than
            // None. Visibility and input rights are therefore decided separately: a level other
            // than None and ReadWrite2 passes true while its CanInpt flag stays false.
            System.Action<MacroButton, bool> setButton = HandlerCache.Instance.HideButton;
            setButton(BtnHatu, KgHatu != AlneNix.TKengen.None);
            setButton(BtnSagyou, KgSagyou != AlneNix.TKengen.None);
            setButton(BtnGai, KgGai != AlneNix.TKengen.None);
            setButton(BtnShikyu, KgShikyu != AlneNix.TKengen.None);

            DblPanelHikiMoto.contentPanel.Visible = false;
            DblPanelHikiMoto.splitter.Visible = false;
            DblPanelHikiMoto.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // The HikiMoto grid fills the panel's top panel. Its table is cast to ActTable, not
            // ActTable2, as HaData, and the same grid is kept as GridHikiMoto.
            ClickInvoker.SetFill(HActDh.Grid, DblPanelHikiMoto.topPanel);
            HaData = (AlneNix.ActTable)HActDh.Database;
            GridHikiMoto = HActDh.Grid;

            HActDh.Grid.EditingControlShowing += EditDbGrdJitu_EditingControlShowing;



            // TagField and ThirdField are search fields bound to HActDh, and SetBx runs before
            // their data field and caption are set. Each caption is read from a grid column, so
            // the HikiMoto grid must already have IPORDER and CODE columns; otherwise Columns
            // returns null and reading HeaderText throws.
            TagField.Parent = this;
            TagField.dataHost = HActDh;
            TagField._UseSearchBtn = true;
            TagField.SetBx();
            TagField._DataField = "IPORDER";
            TagField._Caption = HActDh.Grid.Columns["IPORDER"].HeaderText;
            TagField._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            TagField._FieldType = AlneNix.AppGlobals.TFieldType.ftString;

            ThirdField.Parent = this;
            ThirdField.dataHost = HActDh;
            ThirdField._UseSearchBtn = true;
            ThirdField.SetBx();
            ThirdField._DataField = "CODE";
            ThirdField._Caption = HActDh.Grid.Columns["CODE"].HeaderText;
            ThirdField._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;
            ThirdField._FieldType = AlneNix.AppGlobals.TFieldType.ftString;

            BtnTouroku00.Checked = false;
            ModeSelector.Visible = false;
            karisuuData.Visible = false;


            // MeiSubData and OrgSActData are assigned after the Do handler was attached above; the
            // handler reads them when clicked, not when attached.
            MeiSubData = (AlneNix.ActTable2)SubDh.Database;
            OrgSActData = new AlneNix.ActTable2();
            BtnTouroku00.Click += OnRegisterClick;

            // Header buttons of the HikiMoto panel: StateCombo runs OnDoHikiClick and also handles
            // MouseDown, and EnabledCombo runs the cancel handler. The close and title buttons
            // each get two handlers, which run in the order they are attached.
            DblPanelHikiMoto.Header.AddBtn(StateCombo, AlneNix.MessageTranslator.TransMsg(27));    //登録
            StateCombo.ForeColor = System.Drawing.Color.Maroon;
            StateCombo.Click += OnDoHikiClick;
            StateCombo.MouseDown += EditDbGrdJitu_MouseClick;

            SystemSettings.SetHint(StateCombo, SystemSettings.KeyPost);
            DblPanelHikiMoto.Header.AddBtn(EnabledCombo, AlneNix.MessageTranslator.TransMsg(3770));  //取消
            EnabledCombo.Click += new System.EventHandler(this.BitBtnHikiCancelClick);
            DblPanelHikiMoto.BtnClose.Click += new System.EventHandler(this.HikiMoto_BtnClose_Click);
            DblPanelHikiMoto.Header.BtnTitle.Click += new System.EventHandler(this.HikiMoto_BtnClose_Click);
            DblPanelHikiMoto.BtnClose.Click += new System.EventHandler(DblPanelHikiMotoClose);
            DblPanelHikiMoto.Header.BtnTitle.Click += new System.EventHandler(DblPanelHikiMotoClose);
            SystemSettings.SetHint(EnabledCombo, SystemSettings.KeyCancel);
            ModeCombo.Name = "BitBtnHikiChange";
            // ModeCombo is added as a check button that toggles on click, and OnDaitaiCheckChanged
            // reacts to each change.
            DblPanelHikiMoto.Header.AddBtn(true, ModeCombo, AlneNix.MessageTranslator.TransMsg(46483));   //代 
            ModeCombo.CheckOnClick = true;
            ModeCombo.CheckedChanged += OnDaitaiCheckChanged;
            // Enablement depends on the form's Name. AInpt/ASing and AInptM/AInptK each need the
            // Daitai option plus read-write rights on their own permission constant. Any other
            // name disables the button and leaves hikiAllowed unchanged.
            if (this.Name == "AInpt" || this.Name == "ASing")
            {
                hikiAllowed = AlneNix.AppStartup.Opt.Daitai && PermissionChecker.MyKengenRW(Fields.fcDaitai);
                ModeCombo.Enabled = hikiAllowed;
            }
            else if (this.Name == "AInptM" || this.Name == "AInptK")
            {
                hikiAllowed = AlneNix.AppStartup.Opt.Daitai && PermissionChecker.MyKengenRW(Fields.fcDaitai_Shizai);
                ModeCombo.Enabled = hikiAllowed;
            }
            else
            {
                ModeCombo.Enabled = false;
            }
            HActDh.SetReadOnlyAndColor("CODE", true);
            ClickInvoker.MoveBtnTo(HActDh.Navigator, DblPanelHikiMoto.Header, ActiveDh.BtnNavVisible.Checked, false);
            BtnCancel00.Click += new System.EventHandler(this.BitBtnCancelClick);

            // ssCanInputAKubu starts as an empty array, so the field is non-null when
            // SetCanInptAKubu and MakeAKubuJyoukenStr run. Context, built further down, receives
            // whichever array the field holds at that point.
            ModeSelector.Items.Clear();
            ssCanInputAKubu = new string[0];
            PlanTbl = AlneNix.AppStartup.SlipTbl;

            SetTEditDBValidatedEvent(PnlBaseSub.Panel1);

            SetCanInptAKubu();
            MakeAKubuJyoukenStr();

            ModeSelector.TextChanged += OnAKubuComboChanged;

            HActDh.On_AfterScroll += new DataHouseControl.AfterScrollEvent(GQFHActAfterScroll);
            HActDh.Grid.CellLeave += OnHikiGridCellLeave;
            HActDh.Grid.CellClick += EditDbGrdJitu_CellClick;
            HActDh.Grid.CellDoubleClick += EditDbGrdJitu_CellDoubleClick;
            HActDh.Grid.RowEnter += GQFHActRowEnter;

            DblPanelHikiMoto.VisibleChanged += UpdateHikiButtons;

            SubDh.On_BeforeCancelEdit += new DataHouseControl.BeforeCancelEditEvent(HActDh_StateChanged);

            PnlHeader.SizeChanged += HandleEmptyEvent;

            btnF4.Click += new System.EventHandler(this.BitBtnIkkatuClick_New);
            //仮
            BitBtnKari.Click += new System.EventHandler(this.BitBtnKariClick);


            //作成日年度の初期化
            {
                bool mInHour;
                // The starting creation date is derived from today's date and the negated
                // SakuseiKikan setting, then written to EditSakuseiDate as formatted text;
                // btnTodayDate gets its handler only after the text is set.
                int mjYY = UiMessages.CaleOiage(UiMessages.CaleFindStart(AlneNix.AppGlobals.Today19S, -1, out mInHour), -SystemSettings.SakuseiKikan, 0, true, false, false);
                EditSakuseiDate.Text = UiMessages.ShowDateFormat(UiMessages.GetDate(mjYY));
            }

            btnTodayDate.Click += new System.EventHandler(this.ButtonSakuseiDateClick);

            // Context is created near the end of Load, after ModeSelector and ssCanInputAKubu are
            // prepared; every handler above that uses Context reaches it through the form field at
            // click time.
            Context = new ActivityValidator(SystemSettings, UserAccess, this, ModeSelector, ssCanInputAKubu);

            #region 行問い合わせ

            // TBtnMaeKout stays in the menu only on the ASing form, while TBtnGenr is removed on
            // every form.
            if (this.Name != "ASing") checkModiMode.Items.Remove(TBtnMaeKout);
            checkModiMode.Items.Remove(TBtnGenr);
            {
                // All thirteen captions are looked up on every form, but they are assigned only
                // for AInptM and AInptK.
                string s1, s2, s3, s4, s5, s6, s7, s8, s9, s10, s11, s12, s13;
                s1 = AlneNix.MessageTranslator.TransMsg(30392);
                s2 = AlneNix.MessageTranslator.TransMsg(30393);
                s3 = AlneNix.MessageTranslator.TransMsg(30394);
                s4 = AlneNix.MessageTranslator.TransMsg(30395);
                s5 = AlneNix.MessageTranslator.TransMsg(30396);
                s6 = AlneNix.MessageTranslator.TransMsg(30397);
                s7 = AlneNix.MessageTranslator.TransMsg(30398);
                s8 = AlneNix.MessageTranslator.TransMsg(30399);
                s9 = AlneNix.MessageTranslator.TransMsg(30400);
                s10 = AlneNix.MessageTranslator.TransMsg(3276);
                s11 = AlneNix.MessageTranslator.TransMsg(30401);
                s12 = AlneNix.MessageTranslator.TransMsg(30402);
                s13 = AlneNix.MessageTranslator.TransMsg(3812);
                if (Name != "AInpt" && Name != "ASing")
                {

                    if (Name == "AInptM" || Name == "AInptK")
                    {

                        // Counting down from the last index to 1 removes every item except the
                        // first without shifting the indexes still to visit. For 5 items it
                        // removes 4, 3, 2 and 1 and keeps item 0.
                        for (int _v1 = aKubuGroupPrimary.Items.Count - 1; _v1 >= 1; _v1--)
                        {
                            aKubuGroupPrimary.Items.RemoveAt(_v1);
                        }
                        for (int _v2 = aKubuGroupSecondary.Items.Count - 1; _v2 >= 1; _v2--)
                        {
                            aKubuGroupSecondary.Items.RemoveAt(_v2);
                        }

                        aKubuGroupPrimary.Items.AddRange(new ToolStripItem[] { BtnAKubu_M, BtnAKubu_K, BtnAKubu_J, BtnAKubu_L, BtnAKubu_I, BtnAKubu_N });
                        aKubuGroupSecondary.Items.AddRange(new ToolStripItem[] { BtnAKubu_Z, BtnAKubu_T, BtnAKubu_F, BtnAKubu_B, BtnAKubu_G, BtnAKubu_D, BtnAKubu_Q, BtnAKubu_U });

                        // Captions follow the order of the two lists above; BtnAKubu_Q is added to
                        // the list but gets no caption here.
                        BtnAKubu_M.Text = s1;
                        BtnAKubu_K.Text = s2;
                        BtnAKubu_J.Text = s3;
                        BtnAKubu_L.Text = s4;
                        BtnAKubu_I.Text = s5;
                        BtnAKubu_N.Text = s6;

                        BtnAKubu_Z.Text = s7;
                        BtnAKubu_T.Text = s8;
                        BtnAKubu_F.Text = s9;
                        BtnAKubu_B.Text = s10;
                        BtnAKubu_G.Text = s11;
                        BtnAKubu_D.Text = s12;
                        BtnAKubu_U.Text = s13;
                    }
                }
            }
            //ツールバーボタンイベント
            BtnAdd00.Click += new System.EventHandler(this.BtnADD_Click);
            // itemHandler gets its own data host inside PnlNaviMeisai, with SkipDataKoushinFlg
            // set, and one row is added to CurrentDetail straight away.
            SetAllDh(ref itemHandler, null, 5, null, FrmCnt.UseSubMei, PnlNaviMeisai, null, null, false, true, null);
            CurrentDetail = itemHandler.Database;
            itemHandler.SkipDataKoushinFlg = true;
            CurrentDetail.AddRow(true);
            LblUeTitle.Text = AlneNix.MessageTranslator.TransMsg(30403);
            LblUeBtn.Visible = true;
            // Adopts the navigation panel's edit controls. The eight key fields become editable
            // with a search button (TenKey for BEDA, PEDA and KBAN, Calendar for NDATE) and are
            // detached from any data host before replacing their placeholders. NAME and VENDORNAME
            // are only detached and replaced, keeping their read-only state. Every other control
            // is made editable and gets TbNav_KeyDown here.
            foreach (System.Windows.Forms.Control d in PnlNaviMeisai.Controls)
            {
                if (d is EditDbControl)
                {
                    EditDbControl ed = (EditDbControl)d;
                    if (ed._DataField == "CODE")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed.dataHost = null;
                        EditNvCode.Dispose();
                        EditNvCode = ed;
                    }
                    else if (ed._DataField == "SEIBAN")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed.dataHost = null;
                        EditNvSeiban.Dispose();
                        EditNvSeiban = ed;
                    }
                    else if (ed._DataField == "BEDA")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
                        ed.dataHost = null;
                        EditNvBEda.Dispose();
                        EditNvBEda = ed;
                    }
                    else if (ed._DataField == "PORDER")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed.dataHost = null;
                        EditNvPOrder.Dispose();
                        EditNvPOrder = ed;
                    }
                    else if (ed._DataField == "PEDA")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
                        ed.dataHost = null;
                        EditNvPEda.Dispose();
                        EditNvPEda = ed;
                    }
                    else if (ed._DataField == "KBAN")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.TenKey;
                        ed.dataHost = null;
                        EditNvKBan.Dispose();
                        EditNvKBan = ed;
                    }
                    else if (ed._DataField == "VENDOR")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed.dataHost = null;
                        EditNvVendor.Dispose();
                        EditNvVendor = ed;
                    }
                    else if (ed._DataField == "NDATE")
                    {
                        ed._ReadOnly = false;
                        ed._UseSearchBtn = true;
                        ed._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.Calendar;
                        ed.dataHost = null;
                        EditNvNDate.Dispose();
                        EditNvNDate = ed;
                    }
                    else if (ed._DataField == "NAME")
                    {
                        ed.dataHost = null;
                        EditNvName.Dispose();
                        EditNvName = ed;
                    }
                    else if (ed._DataField == "VENDORNAME")
                    {
                        ed.dataHost = null;
                        EditNvVendorName.Dispose();
                        EditNvVendorName = ed;
                    }
                    else
                    {
                        ed._ReadOnly = false;
                        ed.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
                    }

                    // SubDh.SetReadOnly then applies each control's final _ReadOnly value,
                    // including those this loop changed.
                    SubDh.SetReadOnly(ref ed, ed._ReadOnly);
                }
            }

            // The eight adopted key fields get TbNav_KeyDown here because their branches above do
            // not attach it; NAME and VENDORNAME get no key handler.
            EditNvPOrder.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            EditNvPEda.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            EditNvKBan.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            EditNvCode.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            EditNvVendor.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            EditNvNDate.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            EditNvSeiban.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            EditNvBEda.EditDbEdt0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbNav_KeyDown);
            // PlaceField is SubDh's PORDER editor, and all of this block is skipped when
            // FindEditDb returns null. PrintMenu is laid over the search button with the same size
            // and left edge, brought to the front but hidden, with ToolNew_Click attached.
            PlaceField = SubDh.FindEditDb("PORDER", true);
            if (PlaceField != null)
            {
                PlaceField._UseSearchBtn = true;
                PlaceField.EditDbBtn0.Click += new System.EventHandler(PlaceField.On_btn0_Click);
                PlaceField._SearchBtnType = AlneNix.AppGlobals.SearchBtnType.SearcFrm;

                PlaceField.Controls.Add(PrintMenu);
                PrintMenu.Image = BRABERIO.Properties.Resources.NewOrder;
                SetHint(PrintMenu, AlneNix.MessageTranslator.TransMsg(32644));

                PrintMenu.Top = 0;
                PrintMenu.Size = PlaceField.EditDbBtn0.Size;
                PrintMenu.Left = PlaceField.EditDbBtn0.Left;
                PrintMenu.BringToFront();
                PrintMenu.Visible = false;
                PrintMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                PrintMenu.FlatAppearance.BorderSize = 0;
                PrintMenu.Click += ToolNew_Click;
            }

            // The activity table is created and opened during Load only when UseRemoteAct is on.
            if (SystemSettings.UseRemoteAct)
            {
                AllActData = new AlneNix.ActivityTable();
                AllActData.Open();
            }
            // Removes the sub tab and then two navigator buttons.
            TabCntMain.TabPages.Remove(TabSub);

            BarNaviPnl.Items.Remove(BtnKoNavi);
            BarNaviPnl.Items.Remove(BtnFukushaNavi);

            // BitBtnKari is moved from tStrpKarisuu to BarDousa; the Click handler attached
            // earlier stays on the item.
            tStrpKarisuu.Items.Remove(BitBtnKari);

            BarDousa.Items.AddRange(new ToolStripItem[] { BitBtnKari });

            checkModiMode.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

            #endregion

        }

        #endregion
    }
}

/*
 * Validates field edits, styles grid cells, splits and reloads rows around saves, sets button
 * permissions and builds SQL filter fragments for an order-entry form, through overrides of
 * DataEntryForm hooks. Field edits pass through EachValidatingChk, which picks its checks by
 * whether the edited record is SubData or HaData and may fill derived fields on that record.
 * Before a HActDh row is saved, EachCheckUpdateRecord may insert a second row holding the excess
 * JITU0 and set isRechecking. EachCheckAfterCommit reads isRechecking and DoRedisplay to reload
 * the grid and put the cursor back on the same AID, then clears both flags. Condition-button
 * clicks go through MentBtnsChecked and then Redisplay, while BuildMainFilter and BuildAKubuFilter
 * turn SelectedDMode, button states and settings into WHERE fragments.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
  public partial class InputForm : DataEntryForm
  {
    #region Validate

    /// <summary>
    /// Returns null when no check applied, false when a check failed, or whatever CheckSeibanAKubu,
    /// CheckGku or IPOrderValidatingChk returned; each failure adds its message to ErrStr with
    /// AddLine, so several messages can build up in one call.
    /// </summary>
    public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
    {
      // Null lets the caller treat the field as not checked here; only an explicit false rejects
      // the edit.
      bool? cc = null;
      // The branch is chosen by object identity, so only the form's own SubData or HaData editors
      // get these checks; any other editor returns null.
      if (ReferenceEquals(AllData, this.SubData))
      {
        // For "Q" account rows whose order key already has rows in the slip table, ProcessBranch
        // is replaced with the GetMaxPEda1 value for the order, before the later checks read it.
        if (FName == "PORDER" && TextExtensions.In(AllData.AccountClass, "Q") && 0 < SqlHelper.GetInt(" select COUNT(CODE) from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(AllData.POrder, AllData.ProcessBranch, AllData.BatchNumber, "")))
        {
          AllData.ProcessBranch = SqlHelper.GetMaxPEda1(AllData.POrder);
        }
        if (FName == "CODE")
        {
          // The CODE check result gates the following block, because that block runs only while cc
          // is not false.
          cc = CheckSeibanAKubu(AllData.Code, AllData.Bumo, AllData.AccountClass, ref ErrStr);
        }
        // Null counts as passing here, so a VENDOR edit, which leaves cc null up to this point,
        // still reaches CheckGku.
        if (cc != false)
        {
          if (FName == "CODE" || FName == "VENDOR")
          {
            // The vendor check runs only for new records entered in the aexpt or kexpt input
            // modes.
            if (SelectedDMode == TDMode.New && TextExtensions.In(InptMode, InptType.aexpt, InptType.kexpt))
            {
              if (FName == "VENDOR")
              {
                cc = CheckGku(AllData.Code, AllData.Vendor, ref ErrStr);
              }
            }
          }
        }
        // Editing either quantity on an added or modified row recomputes OriginalUnitPrice, which
        // the HOKAN-independent checks below and the split logic in EachCheckUpdateRecord both
        // read.
        if (TextExtensions.In(FName, "JITU", "FURYOUVOL") && TextExtensions.In(AllData.DbState, DataRowState.Modified, DataRowState.Added))
        {
          if (AllData.AccountClass == "K")
          {
            // For "K" rows, UnitPrice minus FuryouVol goes to UiMessages.Small together with the
            // sum of JITU0 on "M" rows minus JITU0 plus FURYOUVOL on "K" rows, all for the same
            // PORDER, PEDA and KBAN; for example 100 on "M" rows and 30 + 5 on "K" rows give 65 as
            // the second argument.
            AllData.OriginalUnitPrice = UiMessages.Small(AllData.UnitPrice - AllData.FuryouVol, SqlHelper.GetDcm("select sum(JITU0) from " + AppStartup.SActTbl + " where PORDER=" + SqlHelper.QuoteValue(AllData.POrder) + " and PEDA=" + AllData.ProcessBranch.ToString() + " and KBAN=" + AllData.BatchNumber.ToString() + " and (AKUBU=" + SqlHelper.QuoteValue("M") + ")") - SqlHelper.GetDcm("select sum(JITU0) + sum(FURYOUVOL) from " + AppStartup.SActTbl + " where PORDER=" + SqlHelper.QuoteValue(AllData.POrder) + " and PEDA=" + AllData.ProcessBranch.ToString() + " and KBAN=" + AllData.BatchNumber.ToString() + " and (AKUBU=" + SqlHelper.QuoteValue("K") + ")"));
          }
          else
          {
            // Other account classes use the plain difference, for example 10 - 2 = 8.
            AllData.OriginalUnitPrice = AllData.UnitPrice - AllData.FuryouVol;
          }
        }
        // Applies only when the HOKAN value now differs from the one on Context.MotoRc, in the
        // ainpt or kinpt input modes.
        if (FName == "HOKAN" && TextExtensions.In(InptMode, InptType.ainpt, InptType.kinpt) && AllData.Hokan != Context.MotoRc.Hokan)
        {
          // A nonzero BatchNumber rejects any HOKAN change.
          if (AllData.BatchNumber > 0)
          {
            ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(36088));
            cc = false;
          }
          // When the source record's DoFukusuu is in MultiHikiSet, the change passes only if
          // ShowJyogaiZaikOnMultiHiki is on and the stock row for this CODE and HOKAN has JYOGAI
          // equal to 1.
          if (TextExtensions.In(Context.MotoRc.DoFukusuu, AppGlobals.MultiHikiSet))
          {
            if (!SystemSettings.ShowJyogaiZaikOnMultiHiki || 1 != SqlHelper.GetInt("Select JYOGAI from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(AllData.Code) + " and HOKAN=" + SqlHelper.QuoteValue(AllData.Hokan)))
            {
              string ErrStr2 = "";
              // When the setting is off, the message also includes a hint built by MakeSetteiMsg
              // that points at the ShowJyogaiZaikOnMultiHiki setting.
              if (!SystemSettings.ShowJyogaiZaikOnMultiHiki)
              {
                ErrStr2 = "\r\n" + UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(42999) + "\r\n", AppStartup.Pipeline.ShowJyogaiZaikOnMultiHiki, true, true);
              }
              ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(36089) + ErrStr2);
              cc = false;
            }
          }
        }
        // A non-empty vendor for which GetDesName returns nothing is rejected; an empty vendor
        // passes.
        if (TextExtensions.In(FName, "VENDOR") && TextExtensions.isNotNull(AllData.Vendor) && TextExtensions.isNull(SqlHelper.GetDesName(AllData.Vendor)))
        {
          ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(39104));
          cc = false;
        }
        // Runs only on the ASingForm instance and only when UnitOfTime is not 2, so the derived
        // times are set only after all four date and time fields hold values.
        if (ReferenceEquals(this, ASingForm.Instance) && SystemSettings.UnitOfTime != 2 && TextExtensions.In(FName, "BDATE", "BTIME", "FDATE", "FTIME") && TextExtensions.isNotNull(AllData.BDate) && TextExtensions.isNotNull(AllData.BTime) && TextExtensions.isNotNull(AllData.FDate) && TextExtensions.isNotNull(AllData.FTime))
        {
          // CalcWorkTime can return null, in which case VMTime and ATime keep their old values.
          TimeSpan? Vtime = Context.CalcWorkTime(AllData.BDate, AllData.BTime, AllData.FDate, AllData.FTime);
          if (TextExtensions.isNotNull(Vtime))
          {
            AllData.VMTime = Context.ConvVMTime((TimeSpan)Vtime);
            // ATime is VMTime minus ADTime passed through Waru0 with OriginalUnitPrice, so it
            // depends on the OriginalUnitPrice set by the quantity step above.
            AllData.ATime = UiMessages.Waru0(AllData.VMTime - AllData.ADTime, AllData.OriginalUnitPrice);
          }
        }
      }
      else if (ReferenceEquals(AllData, this.HaData))
      {
        if (FName == "IPORDER")
        {
          // SearchedRc is passed by reference, so the helper can replace this form's searched
          // record.
          cc = UserAccess.IPOrderValidatingChk(AllData, FName, FVal, ref ErrStr, ref this.SearchedRc, false);
        }
        if (FName == "CODE")
        {
          // The value the row had before editing, read through GetOrgVal with -1 and converted to
          // a string.
          string OrgVal = UiMessages.ConvS(AllData.GetOrgVal("CODE", -1), false);
          // Item data is reloaded only when a non-empty code differs from the original, so typing
          // the same code again keeps the current Bumo, Hokan and price.
          if (TextExtensions.isNotNull(AllData.Code) && AllData.Code != OrgVal)
          {
            // Bumo is set first because GetItemRc and FindCodeBumoH both take it, and itemRecord
            // is filled by reference for the assignments below.
            AllData.Bumo = SqlHelper.GetMainBumo(AllData.Code);
            SqlHelper.GetItemRc(AllData.Code, AllData.Bumo, ref itemRecord, "", true);
            // The history and seiban flags are copied only when FindCodeBumoH finds the code and
            // Bumo pair; Hokan and HPrice are set in either case.
            if (UserAccess.UAct_ItemData.FindCodeBumoH(AllData.Code, AllData.Bumo, false))
            {
              if (AppStartup.Opt.Rireki)
              {
                AllData.manuHiki = itemRecord.DoRirekiKo;
                AllData.DoRirekiKo = itemRecord.DoRirekiKo;
              }
              if (AppStartup.Opt.Seiban)
              {
                // A row that already has a nonzero DoSeiban is rejected with 46484; otherwise the
                // item's value is copied in and a nonzero result is rejected with 46485.
                if (AllData.DoSeiban != 0)
                {
                  ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(46484));
                  cc = false;
                }
                else
                {
                  AllData.DoSeiban = itemRecord.DoSeiban;
                  if (AllData.DoSeiban != 0)
                  {
                    ErrStr = TextExtensions.AddLine(ErrStr, MessageTranslator.TransMsg(46485));
                    cc = false;
                  }
                }
              }
            }
            // Hokan must be set before HPrice, because the price query looks up the stock row by
            // this new Hokan.
            AllData.Hokan = itemRecord.Hokan;
            AllData.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.QuoteValue(AllData.Code) + " and HOKAN=" + SqlHelper.QuoteValue(AllData.Hokan));
            // A new code clears the link fields iPOrder, iEda, iBun and fromPS, so the row no
            // longer points at the record it was linked to before.
            if (TextExtensions.isNotNull(AllData.iPOrder))
            {
              AllData.iPOrder = "";
              AllData.iEda = 0;
              AllData.iBun = 0;
              AllData.fromPS = "";
            }
          }
          // Runs on every CODE validation, even when the code did not change.
          GQFHActAfterScroll(null, null);
        }
      }
      return cc;
    }
    #endregion
    #region OriginalDataGridViewFormatting
    /// <summary>
    /// Locks the IPORDER, IEDA, IBUN and JITU0 cells of a HActDh row when the new record's
    /// DoRirekiOya is 2 and that row's DORIREKIKO is 1.
    /// </summary>
    public override void On_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Senders that are not EnhancedGrid return before the base formatting runs.
      if (!(sender is EnhancedGrid))
        return;
      base.On_CellFormatting(sender, e);
      if (ReferenceEquals((EnhancedGrid)sender, this.HActDh.Grid))
      {
        int Cno = e.ColumnIndex;
        int Rno = e.RowIndex;
        EnhancedGrid grid;
        if (sender is EnhancedGrid)
          grid = (EnhancedGrid)sender;
        else
          {
            UiMessages.MsgS("in CellFormatting sender is not TxGrid");
            return;
          }
        // The row's DORIREKIKO is read from its bound DataRowView, so rows not bound to a
        // DataRowView are not handled here.
        if (TextExtensions.In(grid.Columns[Cno].DataPropertyName, "IPORDER", "IEDA", "IBUN", "JITU0") && Context.NewRc.DoRirekiOya == 2 && UiMessages.ConvD(((DataRowView)grid.Rows[Rno].DataBoundItem)["DORIREKIKO"]) == 1)
        {
          // Cells left of HActDh.FixCol get the fixed-column read-only color and the rest get the
          // normal read-only color.
          if (Cno < HActDh.FixCol)
            grid[Cno, Rno].Style.BackColor = AppGlobals.FixReadOnlyColor;
          else
            grid[Cno, Rno].Style.BackColor = AppGlobals.NoFixReadOnlyColor;
          grid[Cno, Rno].ReadOnly = true;
        }
      }
    }
    #endregion

    #region UpdateRecord
    /// <summary>
    /// Runs before a HActDh row is saved; it can rewrite SysNote and insert an extra row, and it
    /// sets isRechecking so EachCheckAfterCommit reloads the grid.
    /// </summary>
    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
    {
      if (ReferenceEquals(Dh, this.HActDh))
      {
        // MentRireHikiateVol is skipped in MinusJitu mode.
        if (SelectedDMode != TDMode.MinusJitu)
        {
          ClickInvoker.MentRireHikiateVol(Dh, true, true);
        }
        if (Dh.Database.Changed("CODE"))
        {
          string HinmeiCode = "";
          // With a nonzero HID, SysNote is replaced by a note naming the current code and the CODE
          // of the matching HID row in the hiki table.
          if (Dh.Database.HID > 0)
          {
            HinmeiCode = SqlHelper.GetStr("select CODE from " + AppStartup.HikiTbl + " where HID=" + Dh.Database.HID.ToString());
            Dh.Database.SysNote = MessageTranslator.TransMsg(46486) + Dh.Database.Code + "   " + MessageTranslator.TransMsg(46190) + HinmeiCode;
          }
          else
          {
            // Without a HID, the note names the code the row had before editing and is appended to
            // the existing SysNote; Trim drops the leading line break when SysNote was empty.
            HinmeiCode = UiMessages.ConvS(Dh.Database.GetOrgVal("CODE", -1), false);
            if (TextExtensions.isNotNull(HinmeiCode))
            {
              Dh.Database.SysNote = (Dh.Database.SysNote + "\r\n" + MessageTranslator.TransMsg(46486) + Dh.Database.Code + "   " + MessageTranslator.TransMsg(46190) + HinmeiCode).Trim();
            }
          }
        }
        // Because && binds tighter than ||, the JITU0 test applies only with DoRirekiKo 1 or a
        // DoSeiban in temp_fbs_SeibanSet, while a change to FROMPS, IPORDER, IEDA or IBUN enters
        // this branch on its own.
        if ((Dh.Database.DoRirekiKo == 1 || TextExtensions.In(Dh.Database.DoSeiban, AppGlobals.temp_fbs_SeibanSet)) && Dh.Database.Changed("JITU0")
          || Dh.Database.Changed("FROMPS") || Dh.Database.Changed("IPORDER") || Dh.Database.Changed("IEDA") || Dh.Database.Changed("IBUN"))
        {
          decimal oldjitu0 = UiMessages.ConvD(Dh.Database.OrgVal("JITU0"));
          // When the old JITU0 exceeds OriginalUnitPrice, the excess goes to a new row; for
          // example an old 10 and a price of 7 give a new row with Jitu0 3 and Jitu 0.
          if (oldjitu0 > Dh.Database.OriginalUnitPrice)
          {
            decimal newJitu = oldjitu0 - Dh.Database.OriginalUnitPrice;
            // The new record starts from the table's All record and has its link fields cleared,
            // so it is not linked like the edited row.
            THActRc MyRc = ((ActTable)Dh.Database).All;
            MyRc.iPOrder = "";
            MyRc.iEda = 0;
            MyRc.iBun = 0;
            MyRc.fromPS = "";
            MyRc.Jitu = 0m;
            MyRc.Jitu0 = newJitu;
            // Hokan is kept only when RirekiHikiateType is 2.
            if (SystemSettings.RirekiHikiateType != 2)
              MyRc.Hokan = "";
            // The new AID comes from GetMaxID on the HActTbl table.
            MyRc.AID = CommonLib.GetMaxID(AppStartup.HActTbl);
            ((ActTable)Dh.Database).Insert(MyRc, TDMode.New, true, false, false);
            this.isRechecking = true;
          }
        }
        else
        {
          // In DaitaiMode a lowered JITU0 also adds a row, but with Jitu0 0, and only when the new
          // OriginalUnitPrice is still above zero.
          if (DaitaiMode && Dh.Database.Changed("JITU0"))
          {
            decimal oldjitu0 = UiMessages.ConvD(Dh.Database.OrgVal("JITU0"));
            if (oldjitu0 > Dh.Database.OriginalUnitPrice)
            {
              if (Dh.Database.OriginalUnitPrice > 0)
              {
                THActRc MyRc = ((ActTable)Dh.Database).All;
                MyRc.iPOrder = "";
                MyRc.iEda = 0;
                MyRc.iBun = 0;
                MyRc.fromPS = "";
                MyRc.Jitu = 0m;
                MyRc.Jitu0 = 0m;
                if (SystemSettings.RirekiHikiateType != 2)
                  MyRc.Hokan = "";
                MyRc.AID = CommonLib.GetMaxID(AppStartup.HActTbl);
                ((ActTable)Dh.Database).Insert(MyRc, TDMode.New, true, false, false);
                this.isRechecking = true;
              }
            }
          }
        }
      }
    }

    public override void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel)
    {
    }

    /// <summary>
    /// After commit, HActDh is reloaded when an existing row was split or DoRedisplay was set;
    /// otherwise only its calculated fields are refreshed.
    /// </summary>
    public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
    {
      if (ReferenceEquals(Dh, HActDh))
      {
        if ((!NewRecord && isRechecking) || this.DoRedisplay)
        {
          // The AID and column are saved before GetData because the reload rebinds the grid rows.
          Int32 MyAID = Dh.Database.GetInt("AID");
          int wCol = Dh.Grid.CurrentCell.ColumnIndex;
          Dh.GetData();
          // Both flags are cleared here, so a later commit without a new split only refreshes
          // calculated fields.
          isRechecking = false;
          this.DoRedisplay = false;
          // The row is found by AID in the BindingSource, so the cursor returns to the same record
          // even if its position changed.
          int Row = ((BindingSource)this.HActDh.Grid.DataSource).Find("AID", MyAID);
          this.HActDh.Grid.CurrentCell = this.HActDh.Grid.Rows[Row].Cells[wCol];
        }
        else
        {
          HActDh.CallCalcFields();
        }
      }
    }

    #endregion
    private void HandleEmptyEvent(object sender, EventArgs e)
    {
    }
    #region CalcField
    /// <summary>
    /// Recolors rows from StartRow up to but not including LastRow of the HActDh grid, after the
    /// base calculation.
    /// </summary>
    public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
    {
      base.On_CalcFields(g, StartRow, LastRow, Db);
      if (ReferenceEquals(g, this.HActDh.Grid))
      {
        string ColName = "";
        for (int rw = StartRow; rw < LastRow; rw++)
        {
          foreach (DataGridViewColumn cl in g.Columns)
          {
            ColName = cl.Name.ToUpper();
            // Empty, editable required cells get RequiredColor; other cells go back to White only
            // if they currently hold RequiredColor, so colors set for other reasons are kept.
            if (this.HActDh.RequiredList.Contains(ColName) && TextExtensions.isNull(g[ColName, rw].Value) && g[ColName, rw].ReadOnly == false)
            {
              g[ColName, rw].Style.BackColor = AppGlobals.RequiredColor;
            }
            else
            {
              if (g[ColName, rw].Style.BackColor == AppGlobals.RequiredColor)
                g[ColName, rw].Style.BackColor = System.Drawing.Color.White;
            }
          }

          // The MANUHIKI, DORIREKIKO and other values below are read by data-row index, which
          // GetDtRowIndex maps from the grid row.
          int MyRw = g.GetDtRowIndex(rw);
          // The variable holds the MANUHIKI value, not DORIREKIKO.
          int DoRirekiKo = Db.GetInt("MANUHIKI", MyRw);
          switch (DoRirekiKo)
          {
            // MANUHIKI 1 or 4 marks IPORDER with NeedShowHikiMotoColor while it is empty and
            // RequiredColor once filled; 2 marks HOKAN and 3 marks JITU0.
            case 1:
            case 4:
              if (TextExtensions.isNull(g["IPORDER", rw].Value))
                g["IPORDER", rw].Style.BackColor = AppGlobals.NeedShowHikiMotoColor;
              else
                g["IPORDER", rw].Style.BackColor = AppGlobals.RequiredColor;
              g["IPORDER", rw].Style.ForeColor = System.Drawing.Color.Black;
              break;
            case 2:
              g["HOKAN", rw].Style.BackColor = AppGlobals.NeedShowHikiMotoColor;
              g["HOKAN", rw].Style.ForeColor = System.Drawing.Color.Black;
              break;
            case 3:
              g["JITU0", rw].Style.BackColor = AppGlobals.NeedShowHikiMotoColor;
              g["JITU0", rw].Style.ForeColor = System.Drawing.Color.Black;
              break;
          }
          // HOKAN is shown read-only when the row has DORIREKIKO 1 or a DOSEIBAN in fbs_SeibanSet
          // and already has an IPORDER.
          if ((Db.GetInt("DORIREKIKO", MyRw) == 1
            || TextExtensions.In(Db.GetInt("DOSEIBAN", MyRw), AppGlobals.fbs_SeibanSet)) && TextExtensions.isNotNull(Db.GetStr("IPORDER", MyRw)))
          {
            g["HOKAN", rw].Style.BackColor = AppGlobals.ReadOnlyColor;
          }
          else
          {
            // With MANUHIKI 2 the HOKAN color from the switch is left as it is.
            if (DoRirekiKo != 2)
              g["HOKAN", rw].Style.BackColor = AppGlobals.NotReadOnlyColor;
          }

          // TOTALVOL, when the column exists and the row's JITU is above zero, is the sum of JITU0
          // over the HActTbl rows with the same PORDER, PEDA, BUN and HID.
          if (g.GridExist("TOTALVOL") && Db.GetInt("JITU", MyRw) > 0)
          {
            g["TOTALVOL", rw].Value = SqlHelper.GetDcm("select SUM(JITU0) from " + AppStartup.HActTbl + " where PORDER=" + SqlHelper.QuoteValue(Db.GetStr("PORDER", MyRw)) +
            " and PEDA=" + Db.GetInt("PEDA", MyRw).ToString() +
            " and BUN=" + Db.GetInt("BUN", MyRw).ToString() +
            " and HID=" + Db.GetInt("HID", MyRw).ToString() + " group by HID");
          }
        }
      }
    }
    #endregion
    /// <summary>
    /// Looks in the primary toolbar first, then the secondary one, and returns null if neither has
    /// an item of that name that is a MacroButton.
    /// </summary>
    private MacroButton FindButton(string name)
    {
      Func<SingleButtonToolBar, MacroButton> fx = bar => bar.Items[name] as MacroButton;
      MacroButton btn = fx(this.aKubuGroupPrimary);
      if (btn == null)
        btn = fx(this.aKubuGroupSecondary);
      return btn;
    }
    #region Initialize
    /// <summary>
    /// Prefixes each MacroButton name in the three toolbars with the form name and "_", except
    /// BtnV, before registering permissions, so the registered names are the prefixed ones.
    /// </summary>
    protected override void MakeObjFuncList()
    {
      base.MakeObjFuncList();
      foreach (ToolStripItem itm02 in this.aKubuGroupPrimary.Items)
      {
        if (itm02 is MacroButton && ((MacroButton)itm02).Name != "BtnV")
        {
          ((MacroButton)itm02).Name = this.Name + "_" + ((MacroButton)itm02).Name;
        }
      }
      foreach (ToolStripItem itm02 in this.aKubuGroupSecondary.Items)
      {
        if (itm02 is MacroButton && ((MacroButton)itm02).Name != "BtnV")
        {
          ((MacroButton)itm02).Name = this.Name + "_" + ((MacroButton)itm02).Name;
        }
      }
      foreach (ToolStripItem itm02 in this.BarMode.Items)
      {
        if (itm02 is MacroButton && ((MacroButton)itm02).Name != "BtnV")
        {
          ((MacroButton)itm02).Name = this.Name + "_" + ((MacroButton)itm02).Name;
        }
      }

      // The Current or ASingForm instance uses the fcAInpt rights, InputMainForm uses fcAInptM and
      // InputForm2 uses fcAInptK; in each case Modi, Del and MinusJitu share the Modi right.
      if (TextExtensions.In(this, Current, ASingForm.Instance))
      {
        PermissionChecker.SetObjFunc(BtnModi000.Name, Fields.fcAInpt_Modi);
        PermissionChecker.SetObjFunc(BtnDel000.Name, Fields.fcAInpt_Modi);
        PermissionChecker.SetObjFunc(BtnMinusJitu000.Name, Fields.fcAInpt_Modi);
        PermissionChecker.SetObjFunc(BtnAKubu_J.Name, Fields.fcAInpt_J);
        PermissionChecker.SetObjFunc(BtnAKubu_M.Name, Fields.fcAInpt_M);
        PermissionChecker.SetObjFunc(BtnAKubu_K.Name, Fields.fcAInpt_K);
        PermissionChecker.SetObjFunc(BtnAKubu_I.Name, Fields.fcAInpt_I);
        PermissionChecker.SetObjFunc(BtnAKubu_L.Name, Fields.fcAInpt_L);
        PermissionChecker.SetObjFunc(BtnAKubu_N.Name, Fields.fcAInpt_N);
        PermissionChecker.SetObjFunc(BtnAKubu_T.Name, Fields.fcAInpt_T);
        PermissionChecker.SetObjFunc(BtnAKubu_Z.Name, Fields.fcAInpt_Z);
        PermissionChecker.SetObjFunc(BtnAKubu_F.Name, Fields.fcAInpt_F);
        PermissionChecker.SetObjFunc(BtnAKubu_G.Name, Fields.fcAInpt_G);
        PermissionChecker.SetObjFunc(BtnAKubu_B.Name, Fields.fcAInpt_B);
        PermissionChecker.SetObjFunc(BtnAKubu_U.Name, Fields.fcAInpt_U);
        PermissionChecker.SetObjFunc(BtnAKubu_D.Name, Fields.fcAInpt_D);
        PermissionChecker.SetObjFunc(BtnAKubu_Q.Name, Fields.fcAInpt_Q);
      }
      else if (TextExtensions.In(this, InputMainForm.Instance, InputForm2.Instance))
      {
        PermissionChecker.SetObjFunc(BtnModi000.Name, Fields.fcAInptM_Modi);
        PermissionChecker.SetObjFunc(BtnDel000.Name, Fields.fcAInptM_Modi);
        PermissionChecker.SetObjFunc(BtnMinusJitu000.Name, Fields.fcAInptM_Modi);
        if (ReferenceEquals(this, InputMainForm.Instance))
        {
          PermissionChecker.SetObjFunc(BtnAKubu_J.Name, Fields.fcAInptM_J);
          PermissionChecker.SetObjFunc(BtnAKubu_M.Name, Fields.fcAInptM_M);
          PermissionChecker.SetObjFunc(BtnAKubu_K.Name, Fields.fcAInptM_K);
          PermissionChecker.SetObjFunc(BtnAKubu_I.Name, Fields.fcAInptM_I);
          PermissionChecker.SetObjFunc(BtnAKubu_L.Name, Fields.fcAInptM_L);
          PermissionChecker.SetObjFunc(BtnAKubu_N.Name, Fields.fcAInptM_N);
          PermissionChecker.SetObjFunc(BtnAKubu_T.Name, Fields.fcAInptM_T);
          PermissionChecker.SetObjFunc(BtnAKubu_Z.Name, Fields.fcAInptM_Z);
          PermissionChecker.SetObjFunc(BtnAKubu_F.Name, Fields.fcAInptM_F);
          PermissionChecker.SetObjFunc(BtnAKubu_G.Name, Fields.fcAInptM_G);
          PermissionChecker.SetObjFunc(BtnAKubu_B.Name, Fields.fcAInptM_B);
          PermissionChecker.SetObjFunc(BtnAKubu_U.Name, Fields.fcAInptM_U);
          PermissionChecker.SetObjFunc(BtnAKubu_D.Name, Fields.fcAInptM_D);
          PermissionChecker.SetObjFunc(BtnAKubu_Q.Name, Fields.fcAInptM_Q);
        }
        else
        {
          PermissionChecker.SetObjFunc(BtnAKubu_J.Name, Fields.fcAInptK_J);
          PermissionChecker.SetObjFunc(BtnAKubu_M.Name, Fields.fcAInptK_M);
          PermissionChecker.SetObjFunc(BtnAKubu_K.Name, Fields.fcAInptK_K);
          PermissionChecker.SetObjFunc(BtnAKubu_I.Name, Fields.fcAInptK_I);
          PermissionChecker.SetObjFunc(BtnAKubu_L.Name, Fields.fcAInptK_L);
          PermissionChecker.SetObjFunc(BtnAKubu_N.Name, Fields.fcAInptK_N);
          PermissionChecker.SetObjFunc(BtnAKubu_T.Name, Fields.fcAInptK_T);
          PermissionChecker.SetObjFunc(BtnAKubu_Z.Name, Fields.fcAInptK_Z);
          PermissionChecker.SetObjFunc(BtnAKubu_F.Name, Fields.fcAInptK_F);
          PermissionChecker.SetObjFunc(BtnAKubu_G.Name, Fields.fcAInptK_G);
          PermissionChecker.SetObjFunc(BtnAKubu_B.Name, Fields.fcAInptK_B);
          PermissionChecker.SetObjFunc(BtnAKubu_U.Name, Fields.fcAInptK_U);
          PermissionChecker.SetObjFunc(BtnAKubu_D.Name, Fields.fcAInptK_D);
          PermissionChecker.SetObjFunc(BtnAKubu_Q.Name, Fields.fcAInptK_Q);
        }
      }
      // These four buttons are registered with this form's ThisFunc for every instance, after the
      // branch above.
      PermissionChecker.SetObjFunc_withReNameObj(this.BitBtnKari, this.Name, this.ThisFunc);
      PermissionChecker.SetObjFunc_withReNameObj(this.btnF4, this.Name, this.ThisFunc);
      PermissionChecker.SetObjFunc_withReNameObj(this.TBtnHiki, this.Name, this.ThisFunc);
      PermissionChecker.SetObjFunc_withReNameObj(this.TBtnGenr, this.Name, this.ThisFunc);
    }

    private bool IsAKubuButton(MacroButton button)
    {
      // Matches the text anywhere in the upper-cased name, so names with the form-name prefix
      // still match.
      bool cc = TextExtensions.Pos(button.Name.ToUpper(), "BTNAKUBU_") >= 0;
      return cc;
    }
    /// <summary>
    /// Clears ModeSelector and ssCanInputAKubu, then passes each MacroButton of the primary and
    /// then the secondary toolbar to AddSubjectItem.
    /// </summary>
    public void SetCanInptAKubu()
    {
      Action<MacroButton> ch = AddSubjectItem;
      this.ModeSelector.Items.Clear();
      this.ssCanInputAKubu = new string[0];
      foreach (ToolStripItem itm02 in this.aKubuGroupPrimary.Items)
      {
        if (itm02 is MacroButton)
        {
          ch((MacroButton)itm02);
        }
      }
      foreach (ToolStripItem itm02 in this.aKubuGroupSecondary.Items)
      {
        if (itm02 is MacroButton)
        {
          ch((MacroButton)itm02);
        }
      }
    }
    public void MakeAKubuJyoukenStr()
    {
      // Builds the condition from ssCanInputAKubu joined as comma text, with "s" as the alias, so
      // it reflects whatever SetCanInptAKubu and AddSubjectItem left there.
      this.AKubuJyoukenStr = SqlHelper.MakeAKubuJyokenStr(TextExtensions.CommaText(ssCanInputAKubu), "s");
    }
    /// <summary>
    /// New mode shows the MainDh grid; Modi, Del and MinusJitu show SActDh and make SubDh
    /// read-only; any other mode leaves ActiveDh and the grids unchanged.
    /// </summary>
    public override void SetActiveDh()
    {
      if (this.SelectedDMode == TDMode.New)
      {
        ActiveDh = MainDh;
        ActivePnl = this.PnlBaseMain;
        this.SActDh.Grid.Visible = false;
        this.MainDh.Grid.Visible = true;
      }
      else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del, TDMode.MinusJitu))
      {
        ActiveDh = this.SActDh;
        ActivePnl = this.PnlBaseMain;
        this.MainDh.Grid.Visible = false;
        this.SActDh.Grid.Visible = true;
        SubDh.ReadOnlyGrid = true;
        SubDh.SetReadOnlyAndColor(this.ThisFunc);
      }
    }
    #endregion
    #region ExCond
    public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
    {
      base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
    }
    #endregion
    /// <summary>
    /// Returns the filter and also stores it in dh.FilterAriJogaiStr; Modi and Del get a TJITU or
    /// TJITUM condition, New gets the full condition set, and other modes start empty.
    /// </summary>
    private string BuildMainFilter(DataHouseControl dh)
    {
      string Filtar = "";
      if (SelectedDMode == TDMode.New)
      {
        string s1TJITUFilter = "";
        string HyoujiFilter = "";
        // Later checks overwrite earlier ones, so J wins over K, which wins over the M or
        // disabled-K case; with both K and J checked the result is "(s.TJITUM=0) and ".
        if (!this.BtnAKubu_K.Enabled || this.BtnAKubu_M.Checked)
        {
          s1TJITUFilter = " (s.KVOL>s.TJITUM) and ";
        }
        if (this.BtnAKubu_K.Checked)
        {
          s1TJITUFilter = "(s.TJITUM-s.TJITU>0) and ";
        }
        if (this.BtnAKubu_J.Checked)
        {
          s1TJITUFilter = "(s.TJITUM=0) and ";
        }

        HyoujiFilter = " and " + SqlHelper.NotEqOrNull("s.PSUMI" , SqlHelper.QuoteValue("N"))
                + " and " + SqlHelper.NotEqOrNull("s.PSUMI", SqlHelper.QuoteValue("B"));
        // If either setting is on, the PSUMI list is joined with OR to GKU conditions, one for
        // each setting that is on.
        if (SystemSettings.CanSagyInptWithoutPSumi || SystemSettings.CanSizaiInptWithoutPSumi)
        {
          string str = "";
          if (SystemSettings.CanSizaiInptWithoutPSumi)
          {
            str = str + " or " + AppStartup.LedgerDb.NotEqOrNull("c2.GKU", "1") + "  ";
          }
          if (SystemSettings.CanSagyInptWithoutPSumi)
          {
            str += " or c2.GKU=1 ";
          }
          HyoujiFilter = HyoujiFilter + " and ( (s.PSUMI in ('P','T','M','W','H'))" + str + " ) ";
        }
        else
        {
          HyoujiFilter += " and (s.PSUMI in ('P','T','M','W','H')) ";
        }

        // s1TJITUFilter is empty or ends in "and", so it can go straight in front of the KVOL
        // condition.
        Filtar = s1TJITUFilter + " (s.KVOL>s.TJITU)" + HyoujiFilter;
        if (SystemSettings.AutoInputKouteiMoto && TextExtensions.In(SystemSettings.KouteiType, 1, 2))
        {
          string JcodeFilter = "(" + SqlHelper.IsNull("s.JCODE", false) + " or s.KBAN<>0)";
          Filtar = SqlHelper.BetweenAnd(Filtar, JcodeFilter);
        }

        // The remote-entry exclusion applies only to MainDh, and only when remote entry is on and
        // its written flag is in use.
        if (SystemSettings.UseRemoteAct && !SystemSettings.NotUseWroteFlagOnRemoteAct
            && ReferenceEquals(dh, this.MainDh))
        {
          string RemoteCond = "Not Exists(select * from " + AppStartup.AActTbl + " a where a.DKUBU=" + SqlHelper.QuoteValue("SA-" + SystemSettings.DKubuNew)
            + " and a.PORDER=s.PORDER and a.PEDA=s.PEDA and a.KBAN=s.KBAN and a.ASTATUS in(0,2) and a.AKUBU in(" + AppGlobals.SeikiKubu + "))";
          Filtar = SqlHelper.BetweenAnd(Filtar, RemoteCond);
        }
      }
      else if (TextExtensions.In(SelectedDMode, TDMode.Modi, TDMode.Del))
      {
        Filtar = " (" + AppStartup.LedgerDb.NotEqOrNull("s.TJITU", "0") + " or " + AppStartup.LedgerDb.NotEqOrNull("s.TJITUM", "0") + " ) ";
      }

      // With KouteiType 3 or 4 the KBAN=0 condition is added in every mode, including modes whose
      // filter was empty.
      if (TextExtensions.In(SystemSettings.KouteiType, 3, 4))
      {
        Filtar = SqlHelper.BetweenAnd(Filtar, "(s.KBAN=0)");
      }

      dh.FilterAriJogaiStr = Filtar;
      return Filtar;
    }
    /// <summary>
    /// Starts from AKubuJyoukenStr, so MakeAKubuJyoukenStr must have run first, and stores the
    /// result in dh.FilterAriJogaiStr as well as returning it.
    /// </summary>
    private string BuildAKubuFilter(DataHouseControl dh)
    {
      string Filtar = "";
      Filtar = AKubuJyoukenStr;
      if (TextExtensions.In(SystemSettings.KouteiType, 3, 4))
      {
        Filtar = SqlHelper.BetweenAnd(Filtar, "(s.KBAN=0)");
      }
      if (TextExtensions.In(SelectedDMode, TDMode.MinusJitu))
      {
        // MinusJitu mode keeps only rows whose JITU and JITU0 are not negative.
        Filtar = SqlHelper.BetweenAnd(Filtar, "(s.JITU>=0 and s.JITU0>=0)");
      }
      dh.FilterAriJogaiStr = Filtar;
      return Filtar;
    }
    #region JyoukenBtn
    /// <summary>
    /// A sender that is not a MacroButton is passed on as null with Checked false and OnClick
    /// false; the display is then refreshed with Redisplay(0).
    /// </summary>
    private void OnAKubuButtonClick(object sender, EventArgs e)
    {
      MacroButton btn = null;
      bool chk = false;
      bool OnClick = false;
      if (sender is MacroButton)
      {
        btn = (MacroButton)sender;
        chk = btn.Checked;
        OnClick = true;
      }
      MentBtnsChecked(btn, chk, OnClick);
      Redisplay(0);
    }
    #endregion
    #region OldOpeBtns
    /// <summary>
    /// The clicked button's Checked is inverted only while the four flags are saved, so the saved
    /// state shows that button toggled and the button ends as it started.
    /// </summary>
    public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
    {
      base.SetOrgBtnsChecked(dh, btn, OnClick);
      if (OnClick && btn is MacroButton)
      {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
      OrgBtnHatuChecked = this.BtnHatu.Checked;
      OrgBtnSagyouChecked = this.BtnSagyou.Checked;
      OrgBtnGaiChecked = this.BtnGai.Checked;
      OrgBtnShikyuChecked = this.BtnShikyu.Checked;
      if (OnClick && btn is MacroButton)
      {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
    }

    /// <summary>
    /// Puts back the four button states saved by SetOrgBtnsChecked.
    /// </summary>
    public override void ReSetBtnsChecked()
    {
      base.ReSetBtnsChecked();
      this.BtnHatu.Checked = OrgBtnHatuChecked;
      this.BtnSagyou.Checked = OrgBtnSagyouChecked;
      this.BtnGai.Checked = OrgBtnGaiChecked;
      this.BtnShikyu.Checked = OrgBtnShikyuChecked;
    }

    public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
    {
      DataHouseControl dh;
      // Without an explicit control, the active one is used.
      if (TextExtensions.isNull(MyDh))
        dh = ActiveDh;
      else
        dh = MyDh;
      base.MentBtnsChecked(obj, SelectChecked, OnClick, dh);
      MacroButton tmpBtn = null;
      if (obj is MacroButton)
      {
        tmpBtn = (MacroButton)obj;
      }
      bool LinkSQL = false;
      if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL"))
      {
        LinkSQL = true;
      }
      // Choosing the control's BtnAll or BtnDo, or passing a string containing "LinkSQL", unchecks
      // the four BtnHatu, BtnSagyou, BtnGai and BtnShikyu buttons.
      if (tmpBtn == dh.BtnAll || tmpBtn == dh.BtnDo || LinkSQL)
      {
        BtnHatu.Checked = false;
        BtnSagyou.Checked = false;
        BtnGai.Checked = false;
        BtnShikyu.Checked = false;
      }
    }
    #endregion
  }
}

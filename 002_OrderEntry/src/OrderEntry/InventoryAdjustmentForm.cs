/*
 * Screen with two lists. On the main tab, BtnMakeSlip writes a stock adjustment for each chosen
 * row that has a nonzero difference (Sa). Each adjustment runs in its own transaction: it inserts
 * an action record of kind "Q", makes a slip when Sa is positive, and adds Sa to the stock table's
 * TMOIN column. On the sub tab, BtnDelete removes slip and action rows whose HVolume is 0, all
 * inside one transaction. Toggle buttons narrow each list through MakeFilter. SetOrgBtnsChecked,
 * ReSetBtnsChecked and MentBtnsChecked save, restore and clear the toggle states around the base
 * class's button handling.
 */
using System;
using System.Windows.Forms;
using AlneNix;
using System.Collections.Generic;

namespace OrderEntry {
  public class InventoryAdjustmentForm : DataEntryForm {

    public static InventoryAdjustmentForm Instance;
    public InventoryAdjustmentFormLib FrmLib;

    /// <summary>
    /// Toggle states saved by SetOrgBtnsChecked so that ReSetBtnsChecked can put them back.
    /// </summary>
    public bool OrgBtnZaikLrgChecked;
    public bool OrgBtnZaikSmlChecked;
    public bool OrgBtnHVol0Checked;

    public static Type FormType = typeof(InventoryAdjustmentForm);

    readonly SlipTable slipTable = new SlipTable();
    readonly ActTable2 actTable = new ActTable2();
    /// <summary>
    /// Scratch row reloaded by each MakeZaikAct call with the item's head and item-table columns.
    /// </summary>
    readonly DataRowEditor itemRow = new DataRowEditor();

    private SlipProcessor slipProcessor = null;
    private TSlipRc slipRecord;
    private TSActRc actRecord;
    private System.ComponentModel.IContainer components;

    private StatefulToolStrip BarMakeData;
    private MacroButton BtnMakeSlip;
    private MacroButton BtnDelete;
    private MacroButton BtnZaikSml;
    private MacroButton BtnZaikLrg;
    private MacroButton BtnHVol0;

    #region Constructor

    /// <summary>
    /// Turns on the main list, the sub list, the tab control and the tree view, and turns off the
    /// left and right panels. Then it builds the layout and the helper.
    /// </summary>
    public InventoryAdjustmentForm()
      : base() {
        FrmCnt.UseMainMei = true;
        FrmCnt.UseSubDh = true;
        FrmCnt.UseTabCnt = true;
        FrmCnt.UseLeftPanel = false;
        FrmCnt.UseSubMei = true;
        FrmCnt.UseRightPanel = false;
        FrmCnt.UseTreeView = true;

        InitializeComponent();
        FrmLib = new InventoryAdjustmentFormLib();
        Lib = FrmLib;

    }

    #endregion

    /// <summary>
    /// Delete and the HVOL=0 filter start disabled; On_TabCntMain_SelectedIndexChanged later
    /// switches which buttons are enabled.
    /// </summary>
    public override void Each_Load(object sender, EventArgs e) {
      base.Each_Load(sender, e);

      BtnDelete.Enabled = false;
      BtnHVol0.Enabled = false;

      slipProcessor = new SlipProcessor(SystemSettings);

    }
    /// <summary>
    /// Every filter toggle starts unchecked, so both lists show unfiltered the first time the form
    /// is shown.
    /// </summary>
    public override void Each_Shown(object sender, EventArgs e) {

      BtnZaikSml.Checked = false;
      BtnZaikLrg.Checked = false;
      BtnHVol0.Checked = false;
    }
    /// <summary>
    /// The main tab enables slip making and the two stock filters. Any other tab enables delete and
    /// the HVOL=0 filter instead.
    /// </summary>
    public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e) {
      base.On_TabCntMain_SelectedIndexChanged(sender, e);

      BtnMakeSlip.Enabled = (TabCntMain.SelectedTab == TabMain);
      BtnZaikSml.Enabled = (TabCntMain.SelectedTab == TabMain);
      BtnZaikLrg.Enabled = (TabCntMain.SelectedTab == TabMain);
      BtnDelete.Enabled = !(TabCntMain.SelectedTab == TabMain);
      BtnHVol0.Enabled = !(TabCntMain.SelectedTab == TabMain);
    }

    public override string MakeFilter(DataHouseControl Dh) {

      if (Dh == MainDh) {
        string filter = "";
        // The original WHERE text is only used as a base when a stock filter is on; otherwise only
        // the base class filter applies.
        if (BtnZaikSml.Checked || BtnZaikLrg.Checked) {
          filter = Dh.WhereOrgStr;
        }
        // BtnZaikSml wins when both toggles are checked. It keeps rows where z.ZAIK minus s.JITU0
        // is negative; BtnZaikLrg keeps rows where it is positive.
        if (BtnZaikSml.Checked) {
          filter = SqlHelper.BetweenAnd(filter, "z.ZAIK-s.JITU0<0");
        } else if (BtnZaikLrg.Checked) {
          filter = SqlHelper.BetweenAnd(filter, "z.ZAIK-s.JITU0>0");
        }
        return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
      } else {
        string filter = "";
        // For the other list, the only extra condition is s.HVOL=0, and only while BtnHVol0 is
        // checked.
        if (BtnHVol0.Checked) {
          filter = " s.HVOL=0 ";
        }
        return SqlHelper.BetweenAnd(filter, base.MakeFilter(Dh));
      }
    }

    /// <summary>
    /// Does nothing for a zero difference, or when no head row joined to an item row on CODE and
    /// MAINBUMO=BUMO is found. In that second case it returns before any transaction starts.
    /// </summary>
    private void MakeZaikAct(DataRowEditor row, string fDate) {
      if (row.Sa == 0) {
        return;
      }
      if (!itemRow.GetSQL("select h.CODE,h.MAINBUMO,h.DOSEIBAN,h.DORIREKIOYA,h.DORIREKIKO,h.DOFUKUSUU,i.VENDOR,i.NEXTBUMO from " + AppStartup.HeadTbl + " h, " + AppStartup.ItemTbl + " i where h.CODE=" + SqlHelper.MojiIns(row.Code) + " and h.CODE=i.CODE and h.MAINBUMO=i.BUMO")) {
        return;
      }
      try {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(38672), true);
        SqlHelper.LockWithCode(row.Code);
        actRecord.POrder = UiMessages.GetSetLastOrder(21);
        actRecord.Code = row.Code;
        // When the item's DoMultiplicity is in NextBumoSet, the section comes from the item row
        // for this code and storage place (Hokan). A null section falls back to MainBumo.
        if (TextExtensions.In(itemRow.DoMultiplicity, AppGlobals.NextBumoSet)) {
          actRecord.Bumo = SqlHelper.GetStr("select BUMO from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(row.Code) + " and HOKAN=" + SqlHelper.MojiIns(row.Hokan));
          if (TextExtensions.isNullBumo(actRecord.Bumo)) {
            actRecord.Bumo = itemRow.MainBumo;
          }
        } else {
          actRecord.Bumo = itemRow.MainBumo;
        }
        actRecord.Vendor = itemRow.Vendor;
        actRecord.Hokan = row.Hokan;
        actRecord.AKubu = "Q";
        actRecord.Jitu = row.Sa;
        actRecord.Jitu0 = actRecord.Jitu;
        actRecord.FDate = fDate;
        actRecord.APrice = row.ATumiPrice;
        // Amount is unit price times difference: a price of 120 with Sa of -3 gives -360.
        actRecord.KounyuuGaku = row.ATumiPrice * row.Sa;
        actRecord.DoSeiban = itemRow.DoSeiban;
        actRecord.DoRirekiOya = itemRow.DoRirekiOya;
        actRecord.DoRirekiKo = itemRow.DoRirekiKo;
        actRecord.WCode = "NONE";
        actRecord.Bun = 1;
        actRecord.CRate = 1.0m;

        actTable.Insert(actRecord, TDMode.New, true);
        // Only positive differences produce a slip; negative ones still get the action record and
        // the TMOIN update.
        if (row.Sa > 0) {
          UserAccess.MakeSlipForSeibanAKubuQ(actRecord, row.ATumiPrice, slipRecord);
        }
        string column = "";
        column = "TMOIN";
        // Sa is added to TMOIN for the row's code and storage place. Any exception rolls back the
        // whole adjustment, including the inserted action record.
        SqlHelper.ExeSQL("update " + AppStartup.ZaikTbl + " set " + column + "=" + column + "+" + SqlHelper.KakkoF(row.Sa) + SqlHelper.SetInputDate() + " where CODE=" + SqlHelper.MojiIns(row.Code) + " and HOKAN=" + SqlHelper.MojiIns(row.Hokan));
        SqlHelper.EndTrans(MessageTranslator.TransMsg(38672));
      } catch (Exception Exp) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(38672), Exp);
      }
    }
    private void BtnMakeSlip_Click(object sender, EventArgs e) {

      if (!MainData.ExistRecord) {
        UiMessages.MsgS(MessageTranslator.TransMsg(699));
        return;
      }


      // When TogetuStartDate equals this fixed value, the form shows a four-part message and makes
      // nothing.
      if (SystemSettings.TogetuStartDate == "000000011") {
        UiMessages.MsgS(MessageTranslator.TransMsg(39506) + "\r\n" + MessageTranslator.TransMsg(39507) + "\r\n" + MessageTranslator.TransMsg(39508) + "\r\n" + MessageTranslator.TransMsg(39509));
        return;
      }

      var SelectArray = MainDh.SelectedList(0);
      string message;
      if (SelectArray.Count == 0) {
        message = MessageTranslator.TransMsg(39510);
      } else {
        message = MessageTranslator.TransMsg(39511);
      }

      // The default day is "01". After a failed date check, date holds the composed string, which
      // becomes the next prompt's default.
      string date = "01";
      TResultRc[] results;
      while (true) {
        if (UiMessages.InputQuery(MessageTranslator.TransMsg(34531), message + "\r\n" + MessageTranslator.TransMsg(34532) + "\r\n",
                   new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel }, "\r\n" + MessageTranslator.TransMsg(34533) + TextExtensions.Substr(SystemSettings.TogetuStartDate, 0, 4) + "/" + TextExtensions.Substr(SystemSettings.TogetuStartDate, 4, 2), "", date, TIQType.Txt, "\r\n", MessageTranslator.TransMsg(36376) + "\r\n" + MessageTranslator.TransMsg(39512),
                   0, TIQType.Cbx, out results) != DialogButton.Jikkou) {
          return;
        }
        // A day outside 1 to 31 shows a message and asks again. Cancel leaves the method without
        // writing anything.
        if (UiMessages.ConvI(results[0].ResultStr) < 1 || UiMessages.ConvI(results[0].ResultStr) > 31) {
          UiMessages.MsgS(MessageTranslator.TransMsg(38673));
        } else {
          // The first six characters of TogetuStartDate are the year and month the prompt shows,
          // so entering "15" appends "15" to them. SetDateFormatNullChk must accept the result
          // (passed by ref) to leave the loop.
          date = TextExtensions.Substr(SystemSettings.TogetuStartDate, 0, 6) + results[0].ResultStr;
          if (UiMessages.SetDateFormatNullChk(ref date)) {
            break;
          }
        }
      };

      // When the checkbox is off, only rows with Sa greater than 0 are processed; otherwise every
      // row is passed, and MakeZaikAct still skips Sa of 0.
      bool includeAll = results[1].Checked;

      // With no selection the loop walks every main row; ExistRecord was checked above, so the
      // do-while body never runs on an empty list.
      if (SelectArray.Count == 0) {
        MainData.First();
        do {
          if (includeAll || ((!includeAll) && MainData.Sa > 0)) {
            MakeZaikAct(MainData, date);
          }
        } while (MainData.Next());

      } else {
        foreach (int i in SelectArray) {
          MainData.CurrentIndex = i;
          if (includeAll || ((!includeAll) && MainData.Sa > 0)) {
            MakeZaikAct(MainData, date);
          }
        }
      }
      Redisplay(0); UiMessages.MsgS(AppGlobals.EndMsg);
    }

    /// <summary>
    /// Only rows with HVolume 0 are removed. Matching slip and SAct rows are deleted by the POrder
    /// and ProcessBranch key.
    /// </summary>
    private void DelZaikAct(DataRowEditor row) {
      if (row.HVolume != 0) {
        return;
      }
      SqlHelper.ExeSQL("delete from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(row.POrder, row.ProcessBranch, 0));
      SqlHelper.ExeSQL("delete from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKStr(row.POrder, row.ProcessBranch, 0));
    }
    /// <summary>
    /// With no selection the delete covers every sub row; otherwise it covers only the selected
    /// indexes, after the user confirms.
    /// </summary>
    private void BtnDelete_Click(object sender, EventArgs e) {

      if (!SubData.ExistRecord) {
        UiMessages.MsgS(MessageTranslator.TransMsg(699));
        return;
      }
      var SelectArray = SubDh.SelectedList(0);
      string message;
      if (SelectArray.Count == 0) {
        message = MessageTranslator.TransMsg(34534);
      } else {
        message = MessageTranslator.TransMsg(30368);
      }
      if (!UiMessages.MsgDlg(message + MessageTranslator.TransMsg(34535) + "\r\n" + MessageTranslator.TransMsg(34536))) {
        return;
      }
      // All deletions share one transaction, so any failure rolls every one of them back.
      try {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(34537), true);

        if (SelectArray.Count == 0) {
          SubData.First();
          do {
            DelZaikAct(SubData);
          } while (SubData.Next());

        } else {
          foreach (int i in SelectArray) {
            SubData.CurrentIndex = i;
            DelZaikAct(SubData);
          }
        }

        UiMessages.MsgS(AppGlobals.EndMsg);
        Redisplay(0);


        SqlHelper.EndTrans(MessageTranslator.TransMsg(34537));
      } catch (Exception Exp) {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(34537), Exp);
      }
    }
    /// <summary>
    /// A MacroButton sender is passed with its current Checked state as a click. The list then
    /// redraws, so MakeFilter runs again with the new toggles.
    /// </summary>
    private void BtnCheckedChange(object sender, EventArgs e) {
      MacroButton btn = null;
      bool ChkBf = false;
      bool isKey = false;
      if (sender is MacroButton) {
        btn = (MacroButton)sender;
        ChkBf = btn.Checked;
        isKey = true;
      }
      MentBtnsChecked(btn, ChkBf, isKey);
      Redisplay(0);
    }
    /// <summary>
    /// During a click the button is flipped back before saving. The saved states are therefore the
    /// ones from before the click, and the button keeps its new state afterwards.
    /// </summary>
    public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick) {
      base.SetOrgBtnsChecked(dh, btn, OnClick);

      if (OnClick && btn is MacroButton) {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
      OrgBtnZaikLrgChecked = BtnZaikLrg.Checked;
      OrgBtnZaikSmlChecked = BtnZaikSml.Checked;
      OrgBtnHVol0Checked = BtnHVol0.Checked;
      if (OnClick && btn is MacroButton) {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
    }
    /// <summary>
    /// Puts back the toggle states saved by SetOrgBtnsChecked.
    /// </summary>
    public override void ReSetBtnsChecked() {
      base.ReSetBtnsChecked();

      BtnZaikLrg.Checked = OrgBtnZaikLrgChecked;
      BtnZaikSml.Checked = OrgBtnZaikSmlChecked;
      BtnHVol0.Checked = OrgBtnHVol0Checked;
    }

    /// <summary>
    /// Falls back to ActiveDh when no list is given. Pressing the list's BtnAll or BtnDo, or a
    /// string containing "LinkSQL", clears that list's own filter toggles: the two stock toggles on
    /// the main list, BtnHVol0 on the other.
    /// </summary>
    public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null) {
      DataHouseControl MyD;
      if (TextExtensions.isNull(MyDh)) {
        MyD = ActiveDh;
      } else {
        MyD = MyDh;
      }
      base.MentBtnsChecked(obj, SelectChecked, OnClick, MyD);
      MacroButton BtnAll = null;
      if (obj is MacroButton) {
        BtnAll = (MacroButton)obj;
      }

      bool LinkColumn = false;
      if (obj is string && UiMessages.ConvS(obj).Contains("LinkSQL")) {
        LinkColumn = true;
      }
      if (BtnAll == MyD.BtnAll || BtnAll == MyD.BtnDo || LinkColumn) {
        if (MyD == MainDh) {
          BtnZaikLrg.Checked = false;
          BtnZaikSml.Checked = false;
        } else {
          BtnHVol0.Checked = false;
        }
      }
    }

    private void InitializeComponent() {
      this.BarMakeData = new StatefulToolStrip();
      this.BtnZaikSml = new MacroButton();
      this.BtnZaikLrg = new MacroButton();
      this.BtnMakeSlip = new MacroButton();
      this.BtnDelete = new MacroButton();
      this.BtnHVol0 = new MacroButton();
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
      this.BarMakeData.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.BarMakeData);
      this.PnlHeader.Controls.SetChildIndex(this.BarMakeData, 0);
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
      // BarMakeData
      // 
      this.BarMakeData._AllUpOnClosing = false;
      this.BarMakeData.Dock = System.Windows.Forms.DockStyle.None;
      this.BarMakeData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnZaikSml,
            this.BtnZaikLrg,
            this.BtnMakeSlip,
            this.BtnDelete,
            this.BtnHVol0});
      this.BarMakeData.Location = new System.Drawing.Point(764, 0);
      this.BarMakeData.Name = "BarMakeData";
      this.BarMakeData.Size = new System.Drawing.Size(339, 25);
      this.BarMakeData.TabIndex = 21;
      this.BarMakeData.Text = "BarMakeData";
      // 
      // BtnZaikSml
      // 
      this.BtnZaikSml.AccessibleName = "zact";
      this.BtnZaikSml.CheckOnClick = true;
      this.BtnZaikSml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnZaikSml.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnZaikSml.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnZaikSml.Name = "BtnZaikSml";
      this.BtnZaikSml.Size = new System.Drawing.Size(70, 22);
      this.BtnZaikSml.Text = MessageTranslator.TransMsg(34543);
      this.BtnZaikSml.ToolTipText = MessageTranslator.TransMsg(34544);
      this.BtnZaikSml.Click += new System.EventHandler(this.BtnCheckedChange);
      // 
      // BtnZaikLrg
      // 
      this.BtnZaikLrg.AccessibleName = "zact";
      this.BtnZaikLrg.CheckOnClick = true;
      this.BtnZaikLrg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnZaikLrg.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnZaikLrg.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnZaikLrg.Name = "BtnZaikLrg";
      this.BtnZaikLrg.Size = new System.Drawing.Size(70, 22);
      this.BtnZaikLrg.Text = MessageTranslator.TransMsg(34541);
      this.BtnZaikLrg.ToolTipText = MessageTranslator.TransMsg(34542);
      this.BtnZaikLrg.Click += new System.EventHandler(this.BtnCheckedChange);
      // 
      // BtnMakeSlip
      // 
      this.BtnMakeSlip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnMakeSlip.ForeColor = System.Drawing.Color.Maroon;
      this.BtnMakeSlip.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnMakeSlip.Name = "BtnMakeSlip";
      this.BtnMakeSlip.Size = new System.Drawing.Size(60, 22);
      this.BtnMakeSlip.Text = MessageTranslator.TransMsg(34539);
      this.BtnMakeSlip.ToolTipText = MessageTranslator.TransMsg(34540);
      this.BtnMakeSlip.Click += new System.EventHandler(this.BtnMakeSlip_Click);
      // 
      // BtnDelete
      // 
      this.BtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnDelete.ForeColor = System.Drawing.SystemColors.ControlText;
      this.BtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnDelete.Name = "BtnDelete";
      this.BtnDelete.Size = new System.Drawing.Size(36, 22);
      this.BtnDelete.Text = MessageTranslator.TransMsg(3772);
      this.BtnDelete.ToolTipText = MessageTranslator.TransMsg(34545);
      this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
      // 
      // BtnHVol0
      // 
      this.BtnHVol0.CheckOnClick = true;
      this.BtnHVol0.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnHVol0.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnHVol0.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnHVol0.Name = "BtnHVol0";
      this.BtnHVol0.Size = new System.Drawing.Size(60, 22);
      this.BtnHVol0.Text = MessageTranslator.TransMsg(34546);
      this.BtnHVol0.ToolTipText = MessageTranslator.TransMsg(34547);
      this.BtnHVol0.Click += new System.EventHandler(this.BtnCheckedChange);
      // 
      // InventoryAdjustmentForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1276, 640);
      this.Name = "QZaikAct";
      this.Text = "QZaikAct";
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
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
      this.BarMakeData.ResumeLayout(false);
      this.BarMakeData.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}

/*
 * Builds the main record's derived fields while it is being edited and saved, then works out in
 * memory the delivery lines for the selected rows. EachValidatingChk and EachCheckUpdateRecord
 * fill Bumo, Nouba, CHDate and CNDate. MergeDuplicateRows drives the line calculation: for each
 * selected row it builds a root line and calls AllocateItemLine, which uses CreateDelvLine,
 * optional lot splitting and StoreDelvLine. These methods share form fields such as edaCounter,
 * earliestPDate, delvTarget, delvOrigin, seibanMode and delvMemory. The remaining members switch
 * toolbars with the active tab, reload data after commit or delete, purge finished orders, and
 * supply static filter and sort helpers for the line grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using AlneNix;        // 電文クラスGFEや画面クラスTGridEZなど

namespace OrderEntry
{
  public partial class DeliveryForm2 : DataEntryForm
  {
    /// <summary>入力値ごとのチェック処理。</summary>
    public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
    {
      // Only the form's main record editor gets these checks; any other editor passes with true at
      // once.
      if (AllData != MainData)
      {
        return true;
      }

      TItemMemoryRc TIchiRc = new TItemMemoryRc();
      TCustRc CustRc = new TCustRc();
      bool Normal;
      // ret is never reassigned, so every path returns true: the method fills derived fields
      // rather than rejecting input.
      bool ret = true;

      if (FName == "CODE")
      {
        if (TextExtensions.isNotNull(AllData.Code))
        {
          // The item record for the entered code supplies Bumo only when Bumo is still empty, so a
          // Bumo the user already chose is kept.
          SqlHelper.GetItemRc(AllData.Code, "", ref TIchiRc, "", true);
          if (TextExtensions.isNullBumo(AllData.Bumo))
          {
            AllData.Bumo = TIchiRc.Bumo;
          }
        }
      }

      if (FName == "SORDER" || FName == "IRAIEDA")
      {
        if (AllData.SOrder.isNotNull())
        {
          AlneNix.ReceiptTableAccess tBuff = new AlneNix.ReceiptTableAccess();
          // Looks up the receipt row for this order number and branch; when it exists, its columns
          // are copied into the record.
          if (tBuff.GetSQL("select * from " + AlneNix.AppStartup.ReceTbl + " where " + SqlHelper.MakeSOrderEStr(AllData.SOrder, AllData.IraiEda, ""), false))
          {
            SqlHelper.CopyDt2Dt(tBuff, AllData, new List<string>() { "NDATE", "HDATE" }, false, null, true, true);
            // Bumo is replaced here with the value GetBumoFromHokan derives from the code and the
            // receipt's Hokan, even if Bumo was already set.
            string nBumo; SqlHelper.GetBumoFromHokan(AllData.Code, tBuff.Hokan, out nBumo, true);
            AllData.Bumo = nBumo;
          }
        }
      }

      if (FName == "CDATE" || FName == "CUST" || FName == "NOUBA")
      {
        // The customer is reloaded whenever CUST changes, or on any of the three fields when
        // TextReadWrite is on.
        if (TextExtensions.In(FName, new[] { "CUST" }) || AppGlobals.TextReadWrite)
        {
          SqlHelper.GetCustRc(AllData.Cust, ref CustRc);
          // Without TextReadWrite, Nouba always follows the customer; with it, the customer only
          // fills an empty Nouba. NOUBANAME is written only if that column exists.
          if (!AppGlobals.TextReadWrite || TextExtensions.isNull(AllData.Nouba))
          {
            AllData.Nouba = CustRc.Cust;
            if (AllData.FieldExist("NOUBANAME"))
            {
              AllData.NoubaName = CustRc.CName;
            }
          }
        }

        // The same CHDate/CNDate calculation also appears in EachCheckUpdateRecord and
        // MergeDuplicateRows, so any change must be made in all three.
        if (AllData.CDate.isNotNull())
        {
          int HasuID_k = SqlHelper.GetCaleNo(AllData.Bumo);
          if (AllData.Nouba.isNotNull())
          {
            SqlHelper.GetCustRc(AllData.Nouba, ref CustRc);
            // CaleFind turns CDate into a calendar position, CaleOiageYLead shifts it by the Nouba
            // customer's YLead on that customer's calendar together with the Bumo calendar number,
            // and GetDate turns the position back into a date.
            int FKCaleN_ = AppStartup.Ui.CaleFind(AllData.CDate, -1, out Normal);
            int CPound_ = AppStartup.Ui.CaleOiageYLead(FKCaleN_, CustRc.YLead, CustRc.CaleN, HasuID_k);
            AllData.CHDate = AppStartup.Ui.GetDate(CPound_);
          }
          else
          {
            // With no Nouba there is no customer lead, so CHDate is simply CDate.
            AllData.CHDate = AllData.CDate;
          }
          // The item is read again with the current Bumo, because the steps above may have changed
          // Bumo; CNDate is CHDate offset by Lead plus Lead2.
          SqlHelper.GetItemRc(AllData.Code, AllData.Bumo, ref TIchiRc);
          AllData.CNDate = AppStartup.Ui.OiageDate(AllData.CHDate, TIchiRc.Lead + TIchiRc.Lead2, HasuID_k);
        }
      }

      // These defaults run for every field name, not only for the fields handled above.
      if (AllData.EntryUser.isNull())
      {
        AllData.EntryUser = AppGlobals.MyUserID;
      }
      if (AllData.Cust.isNotNull())
      {
        if (AllData.Nouba.isNull())
        {
          // Nouba defaults to the customer when it is empty, so a record with a customer always
          // carries a Nouba.
          AllData.Nouba = AllData.Cust;
        }
      }

      return ret;
    }

    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
    {
      TItemMemoryRc TIchiRc = new TItemMemoryRc();
      TCustRc CustRc = new TCustRc();
      bool Normal;

      if (Dh.Database.HaveOrgRow)
      {
        // AllOrg holds the values the row had before this edit.
        TDelvRc tRc = ((DeliveryTable)Dh.Database).AllOrg;
        //納入先、得意先、納場 が以前と同じで得意先と納場が等しいのに納入先だけ変わっていたら
        if (tRc.Cust != Dh.Database.Cust && tRc.Cust == tRc.Nouba && tRc.Nouba == Dh.Database.Nouba)
        {
          // Example: the row had Cust A and Nouba A, and the user changes Cust to B while leaving
          // Nouba at A; Nouba then becomes B as well.
          Dh.Database.Nouba = Dh.Database.Cust;
        }
      }

      if (NewRecord)
      {
        Dh.Database.IDate = AppGlobals.Today19S;
        // A new record gets fromR "R" only when the receipt table already holds a row with the
        // same SORDER and with SEDA equal to IraiEda.
        if (0 < SqlHelper.GetInt("select count(SORDER) from " + AlneNix.AppStartup.ReceTbl + " where SORDER=" + SqlHelper.MojiIns(MainData.SOrder) + " and SEDA=" + MainData.IraiEda.ToString()))
        {
          Dh.Database.fromR = "R";
        }
      }
      else
      {
        // For an existing record whose original RSTATUS was 3 or 4 and which already had an NDATE,
        // an error naming the order number and branch is pooled.
        if (TextExtensions.In(Dh.Database.OrgVal("RSTATUS", default(int?)), new object[] { 3, 4 }))
        {
          if (TextExtensions.isNotNull(Dh.Database.OrgVal("NDATE", default(int?))))
          {
            AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(43197) + "\r\n    " + AlneNix.MessageTranslator.TransMsg(42587) + "=" + Dh.Database.SOrder + ", " + AlneNix.MessageTranslator.TransMsg(42588) + "=" + Dh.Database.IraiEda.ToString());
            SharedState.ErrF.Return(null);
          }
        }

        // When RSTATUS was not changed in this edit, the accumulated volume, backup volume, result
        // dates and Judge are cleared; a save that changes RSTATUS keeps them.
        if (!Dh.Database.Changed("RSTATUS"))
        {
          Dh.Database.AccumulatedVolume = 0;
          Dh.Database.NDate = "";
          Dh.Database.HDate = "";
          Dh.Database.ADate = "";
          Dh.Database.BakVolume = 0;
          Dh.Database.BANDate = "";
          Dh.Database.BAHDate = "";
          Dh.Database.BAADate = "";
          Dh.Database.Judge = 0;
        }
      }

      if (Dh.Database.CDate.isNotNull())
      {
        // The check reads Dh.Database, but the recalculation reads and writes MainData, using the
        // same steps as in EachValidatingChk.
        if (Dh.Database.CHDate.isNull() || Dh.Database.CNDate.isNull())
        {
          int HasuID_k = SqlHelper.GetCaleNo(MainData.Bumo);
          if (MainData.Nouba.isNotNull())
          {
            SqlHelper.GetCustRc(MainData.Nouba, ref CustRc);
            int FKCaleN_ = AppStartup.Ui.CaleFind(MainData.CDate, -1, out Normal);
            int CPound_ = AppStartup.Ui.CaleOiageYLead(FKCaleN_, CustRc.YLead, CustRc.CaleN, HasuID_k);
            MainData.CHDate = AppStartup.Ui.GetDate(CPound_);
          }
          else
          {
            MainData.CHDate = MainData.CDate;
          }
          SqlHelper.GetItemRc(MainData.Code, MainData.Bumo, ref TIchiRc);
          MainData.CNDate = AppStartup.Ui.OiageDate(MainData.CHDate, TIchiRc.Lead + TIchiRc.Lead2, HasuID_k);
        }
      }

      SharedState.ErrF.Return(null);
      // The base check runs last, after all the fields above have been set.
      base.EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
    }

    // 指示書保存後、データを再取得
    public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
    {
      if (Dh == MainDh)
      {
        // Only a commit of the main data reloads it; commits from other data holders do nothing
        // here.
        MainDh.GetSiboriData();
      }
    }

    /// <summary>カスタムデリートの後処理用メソッド</summary>
    public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel)
    {
      // 物理削除の場合は、何もしない。
      // キャンセル処理が行われた場合、何もしない。
      // 手配データ以外、何もしない。
      if (!Cancel && !CBxDelete.Checked && DelDb.tName == AlneNix.AppStartup.DelvTbl)
      {
        // Reloads the sub data so that its list shows the change just made.
        SubDh.GetSiboriData();
      }
    }

    public override void EachCheckDeleteRecord(DataHouseControl Dh)
    {
      if (Dh == MainDh)
      {
        // 納入明細テーブルから削除
        SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.DlvMTbl
          + " where SORDER=" + SqlHelper.MojiIns(Dh.Database.NewVal("SORDER", default(int?)).ToString())
          + " and IRAIEDA=" + Dh.Database.NewVal("IRAIEDA", default(int?)).ToString());
      }
    }

    /// <summary>新規行の指示番号を採番して設定する。</summary>
    private void FillNewSOrder(object sender, EventArgs e)
    {
      // If the main row is not already a new row, the Add button is clicked first, so the number
      // always goes into a new row.
      if (MainDh.Database.DbState != DataRowState.Added)
      {
        ClickInvoker.Click(MainDh.nvAdd);
      }

      // 採番した指示番号を設定する。
      editDbMain.Focus();
      // The main editor gets focus before _StrVal is set, so the number is entered through that
      // editor; the two settings choose which numbering series is used.
      if (AppStartup.Network.MakeReceSameSOrderInDelv)
      {
        editDbMain._StrVal = AppStartup.Ui.GetSetLastOrder(10, AppStartup.Network.MultiSetSOrder);
      }
      else
      {
        editDbMain._StrVal = AppStartup.Ui.GetSetLastOrder(26, AppStartup.Network.MultiSetDelvOrder);
      }

      // 製品Noにフォーカスを設定する。
      editDbCode.Focus();
    }

    public override void Dh_Add_Click(object sender, EventArgs e)
    {
      // The base add runs first, so the new row exists before a number is assigned to it.
      base.Dh_Add_Click(sender, e);

      // メインデータ以外は処理しない。
      if (GetDh(sender) != MainDh)
      {
        return;
      }

      this.FillNewSOrder(null, null);
    }


    /// <summary>タブの切替に合わせてツールバーとメニューの表示を切り替える。</summary>
    public override void On_TabCntMain_SelectedIndexChanged(Object sender, EventArgs e)
    {
      base.On_TabCntMain_SelectedIndexChanged(sender, e);

      // BarSKubu and the result selector and navigator are active only on tab Two.
      bool slctNavikVsb = ActiveTab == ActiveTabKind.Two;
      BarSKubu.Enabled = slctNavikVsb;
      kekkaSelector.Visible = slctNavikVsb;
      kekkaNavigator.Visible = slctNavikVsb;

      // The delivery selector and navigator are shown only on tab Three.
      slctNavikVsb = ActiveTab == ActiveTabKind.Three;
      slctDelv.Visible = slctNavikVsb;
      nvDelv.Visible = slctNavikVsb;

      // Tab Zero shows the main search strip and navigator and hides the sub ones, and the extra
      // strips are lined up with the main ones.
      if (ActiveTab == ActiveTabKind.Zero)
      {
        slctDelv.Left = MainDh.SearchStrip.Left;
        nvDelv.Left = MainDh.Navigator.Left;
        kekkaSelector.Left = MainDh.SearchStrip.Left;
        kekkaNavigator.Left = MainDh.Navigator.Left;

        MainDh.SearchStrip.Visible = true;
        MainDh.Navigator.Visible = true;
        MainDh.SearchPanel.Enabled = true;
        SubDh.SearchStrip.Visible = false;
        SubDh.Navigator.Visible = false;
        SubDh.SearchPanel.Enabled = false;

        tabBarSub.Enabled = true;
      }
      else if (ActiveTab == ActiveTabKind.One)
      {
        // Tab One is the reverse: the sub strip is shown, the extra strips line up with it, and
        // tabBarSub is disabled.
        slctDelv.Left = SubDh.SearchStrip.Left;
        nvDelv.Left = SubDh.Navigator.Left;
        kekkaSelector.Left = SubDh.SearchStrip.Left;
        kekkaNavigator.Left = SubDh.Navigator.Left;

        MainDh.SearchStrip.Visible = false;
        MainDh.Navigator.Visible = false;
        MainDh.SearchPanel.Enabled = false;
        SubDh.SearchStrip.Visible = true;
        SubDh.Navigator.Visible = true;
        SubDh.SearchPanel.Enabled = true;

        tabBarSub.Enabled = false;
      }
      else
      {
        // Every other tab hides both search strips and disables both search panels, and the extra
        // strips line up with the main ones.
        slctDelv.Left = MainDh.SearchStrip.Left;
        nvDelv.Left = MainDh.Navigator.Left;
        kekkaSelector.Left = MainDh.SearchStrip.Left;
        kekkaNavigator.Left = MainDh.Navigator.Left;

        MainDh.SearchStrip.Visible = false;
        MainDh.Navigator.Visible = false;
        MainDh.SearchPanel.Enabled = false;
        SubDh.SearchStrip.Visible = false;
        SubDh.Navigator.Visible = false;
        SubDh.SearchPanel.Enabled = false;

        tabBarSub.Enabled = false;
      }

      // Export, print and SQL menus and the image bar are active only on tabs Zero and One.
      slctNavikVsb = TextExtensions.In(ActiveTab, new object[] { ActiveTabKind.Zero, ActiveTabKind.One });
      MenuCSV.Enabled = slctNavikVsb;
      MenuXML.Enabled = slctNavikVsb;
      MenuExcel.Enabled = slctNavikVsb;
      MenuDirectPrint.Enabled = slctNavikVsb;
      MenuTabXLS.Enabled = slctNavikVsb;
      MenuSQL.Enabled = slctNavikVsb;
      BarGazou.Visible = slctNavikVsb;
      printButton.Enabled = slctNavikVsb;

      // The toolbar is re-sorted last, after all visibility changes, so the layout matches the
      // shown buttons.
      ClickInvoker.SortToolBar(this, PnlHeader);
    }

    private void OnVnvDelvClick(object sender, EventArgs e)
    {
      StatefulToolStrip.SetBtnsVisible(delvViewButton, false);
      // Hides the delivery view buttons and re-sorts the toolbar on the form and panel that host
      // nvDelv.
      ClickInvoker.SortToolBar(nvDelv.FindForm(), (Panel)nvDelv.Parent);
    }

    private void OnVnvKekkaClick(object sender, EventArgs e)
    {
      StatefulToolStrip.SetBtnsVisible(kekkaViewButton, false);
      ClickInvoker.SortToolBar(this, PnlHeader);
    }

    public override void TX00_KeyDown(Object sender, KeyEventArgs e)
    {
      // While KeyCancel is set, key presses are ignored completely, base handling included.
      if (KeyCancel)
      {
        return;
      }
      // Records whether the key was a navigation key: Down, Up, PageDown (Next) or PageUp (Prior).
      UpDownKeyPressed = TextExtensions.In(e.KeyCode, new[]
        { Keys.Down, Keys.Up, Keys.Next, Keys.Prior });

      // The configured main-button key clicks mainButton and returns, so base handling does not
      // see that key.
      if (e.KeyCode == AppStartup.Network.KeyMainBtn)
      {
        ClickInvoker.ClickV(mainButton, ref e);
        return;
      }
      base.TX00_KeyDown(sender, e);
    }

    /// <summary>明細の納入指示を計算して返す。</summary>
    private WorkOrderItem CreateDelvLine(WorkOrderItem parent, TPrtsMemoryRc parts, string bumo, decimal addKouki, decimal addKouki2, TItemMemoryRc item, TSectRc section, TSectRc vendorSection)
    {
      WorkOrderItem TRc_ = new WorkOrderItem();

      TRc_.SOrder = parent.SOrder;
      TRc_.IraiEda = parent.IraiEda;
      // edaCounter is the form-wide branch counter: it is advanced before each new line, so lines
      // get increasing JEda numbers within one order.
      edaCounter = edaCounter + edaStep;
      TRc_.JEda = edaCounter;
      // NextEda points at the parent line; the root built in MergeDuplicateRows has JEda 0, so
      // only lines below the root take the first branch.
      TRc_.NextEda = parent.JEda;

      TRc_.Code = parts.KCode;
      TRc_.Name = item.Name;
      TRc_.OyaCode = parent.OyaCode;
      TRc_.Bumo = bumo;
      TRc_.Vendor = item.Vendor;
      TRc_.VendorName = vendorSection.BName;
      if (TRc_.NextEda > 0)
      {
        // Required volume comes from the parent's KVol and the part usage, is raised for the
        // item's defect rate, and is then rounded to lots into KVol.
        TRc_.HVol = SqlHelper.SiyouVolMemory(parent.KVol, parts, 0, item.HikiLotS);
        TRc_.HVol = AppStartup.Ui.FuryouKomiVol(TRc_.HVol, item.Furyou);
        TRc_.KVol = SqlHelper.LotMatomeMemory(TRc_.HVol, item, false);
        decimal CL_;
        // With UseYoyuuLead 2, or 1 while either delivery kind is Two, only Lead is used;
        // otherwise Lead2 is added to it.
        if (AppStartup.Network.UseYoyuuLead == 2 || (AppStartup.Network.UseYoyuuLead == 1 && (delvTarget == DeliveryKind.Two || delvOrigin == DeliveryKind.Two)))
        {
          CL_ = item.Lead;
        }
        else
        {
          CL_ = item.Lead + item.Lead2;
        }
        // NDate is taken from the parent's PDate and the chosen lead on the section calendar.
        TRc_.NDate = AppStartup.Ui.OiageDate(parent.PDate, CL_, section.CaleN);
        TRc_.Siyou = parts.Usage;
        TRc_.SiyouW = parts.UsageWeight;
        TRc_.SiyouF = parts.UsageFixed;
      }
      else
      {
        // 最終階層の製品は工期に関わらず必要数を作る。
        int volDigits = AppStartup.Network.PeriodVol;
        int siyouDigits = AppStartup.Network.PeriodSiyou;
        // For the top line, HVol and the usage figures are the parent's values rounded by OrgF45
        // to the configured digits using the V45 mode, then formatted and converted back to
        // decimal.
        TRc_.HVol = AppStartup.Ui.ConvD(AppStartup.Ui.FormatDbl(AppStartup.Ui.MakeFormat(volDigits), AppStartup.Ui.OrgF45(parent.KVol, volDigits, AppStartup.Network.V45)));
        TRc_.Siyou = AppStartup.Ui.ConvD(AppStartup.Ui.FormatDbl(AppStartup.Ui.MakeFormat(siyouDigits), AppStartup.Ui.OrgF45(parts.Usage, siyouDigits, AppStartup.Network.V45)));
        TRc_.SiyouW = AppStartup.Ui.ConvD(AppStartup.Ui.FormatDbl(AppStartup.Ui.MakeFormat(siyouDigits), AppStartup.Ui.OrgF45(parts.UsageWeight, siyouDigits, AppStartup.Network.V45)));
        TRc_.SiyouF = AppStartup.Ui.ConvD(AppStartup.Ui.FormatDbl(AppStartup.Ui.MakeFormat(siyouDigits), AppStartup.Ui.OrgF45(parts.UsageFixed, siyouDigits, AppStartup.Network.V45)));
        TRc_.KVol = SqlHelper.LotMatomeMemory(TRc_.HVol, item, false);
        // The top line keeps the parent's NDate unchanged.
        TRc_.NDate = parent.NDate;
      }

      if (AppStartup.Network.UseYoyuuLead == 2 || (AppStartup.Network.UseYoyuuLead == 1 && (delvTarget == DeliveryKind.Two || delvOrigin == DeliveryKind.Two)))
      {
        // Under the same condition as the lead choice, the extra Lead2-side period is dropped;
        // this only changes the local parameter.
        addKouki2 = 0;
      }
      // PDate is NDate offset by CalcKouki, built from both expiry periods plus the extra periods,
      // the unit period and KVol.
      TRc_.PDate = AppStartup.Ui.OiageDate(TRc_.NDate, AppStartup.Ui.CalcKouki(item.ExpiryPeriod + addKouki, item.ExpiryPeriod2 + addKouki2, item.TaniKouki, TRc_.KVol), section.CaleN);
      // The adjusted dates ANDate and APDate start equal to the calculated ones.
      TRc_.ANDate = TRc_.NDate;
      TRc_.APDate = TRc_.PDate;

      // Items whose DoMultiple value is in NextBumoSet send their output to the parent's Bumo;
      // other items use their own NextBumo, and NotNextBumo is used when that is empty.
      if (TextExtensions.In(item.DoMultiple, AppGlobals.NextBumoSet))
      {
        TRc_.NextBumo = parent.Bumo;
      }
      else
      {
        TRc_.NextBumo = item.NextBumo;
      }
      if (TextExtensions.isNull(TRc_.NextBumo))
      {
        TRc_.NextBumo = AppGlobals.NotNextBumo;
      }

      return TRc_;
    }

    // 同じキーの明細があれば数量を加算し、なければ追加する。
    private void StoreDelvLine(WorkOrderItem line)
    {
      // Lines with the same key are merged: KVol is added up and the earlier NDate (by string
      // comparison) is kept; for example 30 and 20 become 50.
      string Key_ = delvMemory.MakeDelvkey(line);
      if (delvMemory.IsExist(Key_))
      {
        WorkOrderItem existing;
        // The existing line is fetched by SOrder, IraiEda and JEda, not by the key built above.
        delvMemory.GetDelvMemory(line.SOrder, line.IraiEda, line.JEda, out existing);
        existing.KVol = existing.KVol + line.KVol;
        if (existing.NDate.CompareTo(line.NDate) > 0)
        {
          existing.NDate = line.NDate;
        }
      }
      else
      {
        // ParentKubun is looked up only for lines that are added, not for merged ones.
        line.ParentKubun = SqlHelper.GetOyak(line.Code);
        delvMemory.AddDelvMemory(line);
      }
    }

    /// <summary>部材1行分の納入指示を作成する。</summary>
    private bool AllocateItemLine(int level, WorkOrderItem parent, TPrtsMemoryRc parts, string opt, decimal addKouki, decimal addKouki2, ref int count)
    {
      // state bundles the inputs of this level; its Scan method is called for each stored line and
      // returns the updated count.
      DelvAllocationState state = new DelvAllocationState();
      state.PartsMemory = parts;
      state.Owner = this;
      state.SearchKey = level;
      state.Variant = opt;
      state.Record = parent;

      bool ret = true;

      // A part whose child code equals its own code is reported through Err.Exit, and processing
      // goes on.
      if (state.PartsMemory.Code == state.PartsMemory.KCode)
      {
        AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(35258) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35259) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1612) + state.PartsMemory.Code);
      }

      // 親品番を使った子部材取得
      state.ItemMemory = new TItemMemoryRc();
      WorkOrderItem TRc_ = new WorkOrderItem();
      // The child item and its Bumo are found from the child code and the parent's Bumo; when no
      // item code is found, the method returns false.
      state.PartCode = SqlHelper.GetBumoItemRcFromOyaBumo(state.PartsMemory.KCode, state.Record.Bumo, out state.ItemMemory);
      if (TextExtensions.isNull(state.ItemMemory.Code))
      {
        AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(35260) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1612) + state.PartsMemory.KCode);    // 不正な製品Noです。
        return false;
      }
      string ven_ = state.ItemMemory.Vendor;
      // bumoSection is cached across calls: GetSectRc is called only when the cached section is
      // for another Bumo, and a missing section is reported unless the Bumo is DefProjBumo.
      if (bumoSection.Bumo != state.PartCode && !SqlHelper.GetSectRc(state.PartCode, ref bumoSection))
      {
        if (state.PartCode != AppStartup.Network.DefProjBumo)
        {
          AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(35261) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1359) + state.PartCode);          //納め場セクションが登録されていません。
        }
      }
      // The vendor section is always reread into sectorSecond; a missing one is reported unless
      // the Bumo is DefProjBumo.
      if (!SqlHelper.GetSectRc(ven_, ref sectorSecond))
      {
        if (state.PartCode != AppStartup.Network.DefProjBumo)
        {
          AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(35262) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1359) + ven_);// 取引先セクションが登録されていません。
        }
      }

      // 明細計算
      TRc_ = this.CreateDelvLine(state.Record, state.PartsMemory, state.PartCode, addKouki, addKouki2, state.ItemMemory, bumoSection, sectorSecond);
      // OyaNDate is passed down unchanged from the parent line.
      TRc_.OyaNDate = state.Record.OyaNDate;
      state.Current = new TPrtsMemoryRc();

      // 数量がある場合のみ処理する。
      if (TRc_.KVol > 0)
      {
        // earliestPDate keeps the smallest PDate seen so far for the current row, compared as
        // strings.
        if (earliestPDate.CompareTo(TRc_.PDate) > 0)
        {
          earliestPDate = TRc_.PDate;
        }

        Func<WorkOrderItem, int, int> scan = new Func<WorkOrderItem, int, int>(state.Scan);

        // ロット分割の処理。
        // ・品番のロット数が設定されていて、かつ、
        //  所要数量＞ロット数の場合のみ、処理する。
        decimal HLot_ = SqlHelper.GetLotS(TRc_.Code, TRc_.Bumo);
        decimal nomi_;
        int Koudo_ = SqlHelper.GetLotH(TRc_.Code, TRc_.Bumo);
        // Splitting needs all three: the item is not in the seiban set, the required quantity
        // exceeds a lot size above zero, and the lot level is not zero. It then also needs mode Three, or
        // mode Two with a nonzero GetGku result for the vendor.
        if (TextExtensions.NotIn(state.ItemMemory.DoSeiban, AppGlobals.bs_SeibanSet)
          && 0 < HLot_ && HLot_ < TRc_.HVol && Koudo_ != 0)
        {
          // 納入指示計算方式が、「ロットサイズ分けの場合」と「品番強制分割の場合」
          // は、ロットごとの指示を作る。
          if (seibanMode == InventoryClass.Three || (seibanMode == InventoryClass.Two && SqlHelper.GetGku(TRc_.Vendor, true) != 0))
          {
            // Example: HVol 250 with lot 100 gives lines of 100 and 100, then a last line of 50
            // that is lot-rounded; HVol 200 gives one line of 100 in the loop and a last line of
            // 100.
            nomi_ = TRc_.HVol;
            do
            {
              WorkOrderItem niwaV_ = TRc_.All;
              // The first chunk reuses the JEda set in CreateDelvLine; each later chunk takes a
              // new branch number.
              if (nomi_ != TRc_.HVol)
              {
                edaCounter = edaCounter + edaStep;
              }
              niwaV_.JEda = edaCounter;
              niwaV_.HVol = HLot_;
              niwaV_.KVol = HLot_;
              nomi_ = nomi_ - niwaV_.HVol;
              this.StoreDelvLine(niwaV_);
              count = scan(niwaV_, count);
            } while (nomi_ > HLot_);

            if (nomi_ > 0)
            {
              WorkOrderItem niwaW_ = TRc_.All;
              niwaW_.HVol = nomi_;
              // Only the remainder is rounded to lots; full chunks use the lot size as they are.
              niwaW_.KVol = SqlHelper.LotMatomeMemory(nomi_, state.ItemMemory, false);
              edaCounter = edaCounter + edaStep;
              niwaW_.JEda = edaCounter;
              this.StoreDelvLine(niwaW_);
              count = scan(niwaW_, count);
            }
            // A split line returns here, so the unsplit line is never stored as well.
            return ret;
          }
        }

        // Lines that are not split, including every case where HLot_ is 0, are stored whole; lines
        // with zero KVol are skipped completely.
        this.StoreDelvLine(TRc_);
        count = scan(TRc_, count);
      }

      return ret;
    }
    /// <summary>メモリ上のデータから納入指示計算処理をする</summary>
    private int MergeDuplicateRows(List<int> rows)
    {
      // The grid is detached and the memory cleared before the lines are rebuilt.
      delvBinding.DataSource = null;
      int ret_k = 0;

      delvMemory.ClearMemory();

      // The form's setting is copied to the global that other calculations read.
      AppGlobals.CalcNoukiFromOyaNDate = AppStartup.Network.CalcNoukiFromOyaNDate;

      WorkOrderItem TRc_ = new WorkOrderItem();
      TPrtsMemoryRc SiyRc_ = new TPrtsMemoryRc();
      // The root part has usage 1 and usage weight 1, so the top line takes the row's volume as it
      // is.
      SiyRc_.Usage = 1;
      SiyRc_.UsageWeight = 1;

      TItemMemoryRc TIchiRc_ = new TItemMemoryRc();
      TCustRc CustRc = new TCustRc();
      int HasuID_k;
      bool Normal;

      var el_ = rows;
      AlneNix.AppStartup.Counter.ResetMax(el_.Count);
      // TRc_ and SiyRc_ are reused for each row, so every field that a row needs is set again
      // inside the loop.
      foreach (int xRow in el_)
      {
        // Advances the shared progress counter once for each row.
        AlneNix.AppStartup.Counter.Count_CancelExit();
        MainData.CurrentIndex = xRow;
        TRc_.Code = MainData.Code;
        TRc_.OyaCode = MainData.Code;
        TRc_.SOrder = MainData.SOrder;
        TRc_.IraiEda = MainData.IraiEda;
        // JEda 0 marks the root, so CreateDelvLine takes its top-line branch for this row.
        TRc_.JEda = 0;

        // Missing CHDate/CNDate are filled the same way as during validation; the root's NDate is
        // CNDate.
        if (MainData.CDate.isNotNull())
        {
          if (MainData.CHDate.isNull() || MainData.CNDate.isNull())
          {
            HasuID_k = SqlHelper.GetCaleNo(MainData.Bumo);
            if (MainData.Nouba.isNotNull())
            {
              SqlHelper.GetCustRc(MainData.Nouba, ref CustRc);
              int FKCaleN_ = AppStartup.Ui.CaleFind(MainData.CDate, -1, out Normal);
              int CPound_ = AppStartup.Ui.CaleOiageYLead(FKCaleN_, CustRc.YLead, CustRc.CaleN, HasuID_k);
              MainData.CHDate = AppStartup.Ui.GetDate(CPound_);
            }
            else
            {
              MainData.CHDate = MainData.CDate;
            }
            SqlHelper.GetItemRc(MainData.Code, MainData.Bumo, ref TIchiRc_);
            MainData.CNDate = AppStartup.Ui.OiageDate(MainData.CHDate, TIchiRc_.Lead + TIchiRc_.Lead2, HasuID_k);
            TRc_.NDate = MainData.CNDate;
          }
          else
          {
            TRc_.NDate = MainData.CNDate;
          }

          TRc_.PDate = TRc_.NDate;
          TRc_.OyaNDate = MainData.CNDate;
        }
        else
        {
          // With no CDate, the root is dated today and has no OyaNDate.
          TRc_.NDate = AppGlobals.Today19S;
          TRc_.PDate = TRc_.NDate;
          TRc_.OyaNDate = "";
        }

        TRc_.KVol = MainData.KeyVolume;

        SiyRc_.Opt = MainData.Opt;
        SiyRc_.KCode = MainData.Code;

        earliestPDate = "99991231z";  // 最短工期を探す時の初期値
        // earliestPDate and edaCounter restart for each row, so branch numbers start again for
        // each order.
        edaCounter = 0;

        //----------------
        // 製品作り方式
        //----------------
        DecodeSourceFlags(MainData.MovingAverage, MainData.MovingAverage2, MainData.BunkatuH, out delvTarget, out delvOrigin, out seibanMode);
        // DecodeSourceFlags has just set delvTarget, delvOrigin and seibanMode, which
        // CreateDelvLine and AllocateItemLine read; the count collects across all rows.
        this.AllocateItemLine(0, TRc_, SiyRc_, MainData.Opt, 0, 0, ref ret_k);
      }

      AlneNix.AppStartup.Counter.Max();
      return ret_k;
    }

    /// <summary>明細のANDATEを決める。</summary>
    private void ResolveDelvDates(WorkOrderItem line)
    {
      int i9 = 0;
      WorkOrderItem TRc_;

      // ANDate is CDate when one is set, otherwise dNDate.
      if (delvMemory.GetDelvMemory2(line.SOrder, line.IraiEda, line.JEda, out TRc_))
      {
        if (TRc_.CDate.isNull()) { TRc_.ANDate = TRc_.dNDate; }
        else { TRc_.ANDate = TRc_.CDate; }
      }

      while (delvMemory.NextDelvMemory2(ref TRc_, ref i9))
      {
      }
    }

    /// <summary>選択行と同じ指示番号・枝番の明細についてANDATEを決める。</summary>
    private void ApplyAnDatesForKeys(List<int> rows)
    {
      // Distinct pairs of order number and branch number are collected from the selected rows.
      delvBinding.DataSource = null;

      // 対象となる指示番号・枝番の一覧を作る
      List<KeyedCount> keys = new List<KeyedCount>();
      KeyedCount TRc_ = default(KeyedCount);
      for (int i = 0; i < rows.Count; i++)
      {
        MainData.CurrentIndex = rows[i];
        TRc_.Key = MainData.SOrder;
        TRc_.Count = MainData.IraiEda;
        if (!keys.Contains(TRc_))
        {
          keys.Add(TRc_);
        }
      }

      AlneNix.AppStartup.Counter.ResetMax(delvMemory.AllRcList.Count);
      WorkOrderItem wTRc_;
      // Walks every line in memory and applies the ANDate rule only to lines whose pair was
      // collected.
      delvMemory.FirstDelvMemory3(out wTRc_);
      do
      {
        TRc_.Key = wTRc_.SOrder;
        TRc_.Count = wTRc_.IraiEda;
        if (keys.Contains(TRc_))
        {
          if (wTRc_.CDate.isNull())
          {
            wTRc_.ANDate = wTRc_.dNDate;
          }
          else
          {
            wTRc_.ANDate = wTRc_.CDate;
          }
        }
      } while (delvMemory.NextDelvMemory3(out wTRc_));
      AlneNix.AppStartup.Counter.Max();
    }

    /// <summary>納入数量の変更に追従して、納入量、納入の数量などを変える。</summary>
    private void RecalcDelvVolume(WorkOrderItem line, decimal baseVol, decimal siyou, decimal siyouW, decimal siyouF)
    {
      TItemMemoryRc TIchiRc_ = new TItemMemoryRc();
      SqlHelper.GetItemRc(line.Code, line.Bumo, ref TIchiRc_);
      // Recalculates HVol from the base volume, the usage factors and the item's defect rate, and
      // copies it to AHVol.
      line.HVol = SqlHelper.CalcUsageVol(baseVol, siyou, siyouW, siyouF, TIchiRc_.Furyou, 0);
      line.AHVol = line.HVol;

      // 納入量
      decimal n_ = SqlHelper.LotMatomeMemory(line.HVol, TIchiRc_, false);
      // If the lot-rounded volume is unchanged, nothing below this line is recalculated; this ends
      // the recursion.
      if (n_ == line.KVol)
      {
        return;
      }

      line.KVol = n_;
      int i8 = 0;
      WorkOrderItem wTRc_;
      // Otherwise each line returned for this key is recalculated with the new KVol as its base
      // and its own usage factors.
      if (delvMemory.GetDelvMemory2(line.SOrder, line.IraiEda, line.JEda, out wTRc_))
      {
        do
        {
          this.RecalcDelvVolume(wTRc_, line.KVol, wTRc_.Siyou, wTRc_.SiyouW, wTRc_.SiyouF);
        } while (delvMemory.NextDelvMemory2(ref wTRc_, ref i8));
      }
      return;
    }
    /// <summary>納入数量を入れ替えて、明細作成処理後計算する。</summary>
    private void UpdateDelvVolume(WorkOrderItem line, decimal vol)
    {
      // Unit usage factors let the new volume drive the recalculation; the line is then written
      // back to memory.
      this.RecalcDelvVolume(line, vol, 1, 1, 0);
      delvMemory.PutDelvMemory(line);
    }

    /// <summary>明細単位にロットまとめをする</summary>
    private void AdjustDelvVolume(string sOrder, int iraiEda, int jEda, decimal vol)
    {
      // The grid is detached while the data changes and bound again to the full list afterwards,
      // whether or not the line was found.
      delvBinding.DataSource = null;
      WorkOrderItem TRc_;
      if (delvMemory.GetDelvMemory(sOrder, iraiEda, jEda, out TRc_))
      {
        this.UpdateDelvVolume(TRc_, vol);
      }
      delvBinding.DataSource = delvMemory.AllRcList;
    }
    /// <summary>確認後、完了状態(RSTATUS 2,3,4)の納入指示と明細をまとめて削除する。</summary>
    private void PurgeCompletedDelv(object sender, EventArgs e)
    {
      if (!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(43370) + "\r\n" + AlneNix.MessageTranslator.TransMsg(43256)))
      {
        return;
      }

      // Detail rows are deleted first because their exists test reads the delivery table; deleting
      // the deliveries first would leave those details unmatched.
      SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.DlvMTbl 
        + " where exists(select d.SORDER from " + AlneNix.AppStartup.DelvTbl 
        + " d where d.SORDER=" + AlneNix.AppStartup.DlvMTbl + ".SORDER" 
        + " and d.IRAIEDA=" + AlneNix.AppStartup.DlvMTbl + ".IRAIEDA" 
        + " and d.RSTATUS in(2,3,4))");

      SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.DelvTbl 
        + " where RSTATUS in(2,3,4)");

      // Shows the data again after both deletes.
      Redisplay(0);
    }

    /// <summary>結果グリッドのセルに入ったら、編集対象の列名をEditFieldKekkaに表示する。</summary>
    private void OnKekkaCellEnter(object sender, DataGridViewCellEventArgs e)
    {
      if (EditFieldKekka.Visible && !BtnDoKekka.Checked)
      {
        int col = e.ColumnIndex;
        // The column list is built once from kekkaColumnCodes, with SKubu left out, and is reused
        // after that.
        if (delvColumnList.Count == 0)
        {
          delvColumnList = TextExtensions.CommaTextToList(kekkaColumnCodes);
          delvColumnList.Remove("SKubu");
        }

        // Only columns in that list show their header in EditFieldKekka.
        if (TextExtensions.In(kekkaGrid.Columns[col].DataPropertyName, delvColumnList))
        {
          EditFieldKekka.Text = kekkaGrid.Columns[col].HeaderText;
        }
      }
    }

    /// <summary>納入指示データのセルに入ったら、EditFieldに列名を表示する。</summary>
    private void OnDelvCellEnter(object sender, DataGridViewCellEventArgs e)
    {
      // Nothing is shown while the floating form is working, while EditFieldDelv is hidden, or
      // while BtnDoDelv is pressed.
      if (nowFloatFrmOperating || !EditFieldDelv.Visible)
      {
        return;
      }
      if (BtnDoDelv.Checked)
      {
        return;
      }

      int col = e.ColumnIndex;
      if (TextExtensions.In(delvGrid.Columns[col].DataPropertyName, delvFieldNames))
      {
        EditFieldDelv.Text = delvGrid.Columns[col].HeaderText;
      }
    }

    // 比較用関数
    private static bool MatchStringFilter(string value, string pattern, string mode)
    {
      // Each mode tests one condition; a mode that matches none of the constants accepts every
      // value. With cLGStr, value B against pattern A passes because B sorts after A.
      if (mode == AppGlobals.cEQStr && value != pattern)
      {
        return false;
      }
      if (mode == AppGlobals.cPEQStr && !value.StartsWith(pattern))
      {
        return false;
      }
      if (mode == AppGlobals.cIncStr && !value.Contains(pattern))
      {
        return false;
      }
      if (mode == AppGlobals.cLGStr && value.CompareTo(pattern) < 0)
      {
        return false;
      }
      if (mode == AppGlobals.cSMLStr && value.CompareTo(pattern) > 0)
      {
        return false;
      }

      return true;
    }

    // 数値の比較用関数
    private static bool MatchIntFilter(int value, string pattern, string mode)
    {
      // A pattern that is not a number parses as 0; the prefix and contains modes fall back to
      // equality.
      int parsed = 0;
      int.TryParse(pattern, out parsed);

      if (mode == AppGlobals.cEQStr && value != parsed)
      {
        return false;
      }
      if (mode == AppGlobals.cPEQStr && value != parsed)
      {
        return false;
      }
      if (mode == AppGlobals.cIncStr && value != parsed)
      {
        return false;
      }
      // Unlike the string version, both range modes are strict: with pattern 5, cLGStr accepts 6
      // but rejects 5.
      if (mode == AppGlobals.cLGStr && value.CompareTo(parsed) <= 0)
      {
        return false;
      }
      if (mode == AppGlobals.cSMLStr && value.CompareTo(parsed) >= 0)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Returns true when any enabled flag matches its code: 0, 3, 6, 90, DefaultCapacity or
    /// DefaultLimit.
    /// </summary>
    private static bool IsExcludedCode(int code, bool zero, bool three, bool six, bool ninety, bool capacity, bool limit)
    {
      if (zero && code == 0)
      {
        return true;
      }
      if (three && code == 3)
      {
        return true;
      }
      if (six && code == 6)
      {
        return true;
      }
      if (ninety && code == 90)
      {
        return true;
      }
      if (capacity && code == DefaultCapacity)
      {
        return true;
      }
      if (limit && code == DefaultLimit)
      {
        return true;
      }

      return false;
    }

    // 絞り込み条件に合う明細かどうか
    private static bool MatchFilterRow(object row)
    {
      // Reads the static filterField, filterValue and filterMode; an empty filter value rejects
      // every row.
      if (!TextExtensions.isNotNull(filterValue))
      {
        return false;
      }

      switch (filterField)
      {
        case "Code":
          return MatchStringFilter(((WorkOrderItem)row).Code, filterValue, filterMode);
        case "OyaCode":
          return MatchStringFilter(((WorkOrderItem)row).OyaCode, filterValue, filterMode);
        case "Name":
          return MatchStringFilter(((WorkOrderItem)row).Name, filterValue, filterMode);
        case "Bumo":
          return MatchStringFilter(((WorkOrderItem)row).Bumo, filterValue, filterMode);
        case "Vendor":
          return MatchStringFilter(((WorkOrderItem)row).Vendor, filterValue, filterMode);
        case "VendorName":
          return MatchStringFilter(((WorkOrderItem)row).VendorName, filterValue, filterMode);
        case "SOrder":
          return MatchStringFilter(((WorkOrderItem)row).SOrder, filterValue, filterMode);
        // Fields not listed here never match.
        default:
          return false;
      }
    }

    private static int CompareInt(int left, int right)
    {
      if (left == right)
      {
        return 0;
      }
      return left > right ? 1 : -1;
    }

    // 指示番号、枝番、明細枝番の順に並べる
    private static int CompareDelvLines(object left, object right)
    {
      if (left == null || right == null)
      {
        return 0;
      }

      WorkOrderItem lineL = (WorkOrderItem)left;
      WorkOrderItem lineR = (WorkOrderItem)right;
      // The weights make SOrder decide first, then IraiEda, then JEda: equal SOrder, larger
      // IraiEda and smaller JEda give 10 − 1 = 9, which is still positive.
      return string.Compare(lineL.SOrder, lineR.SOrder) * 100
        + CompareInt(lineL.IraiEda, lineR.IraiEda) * 10
        + CompareInt(lineL.JEda, lineR.JEda);
    }
  }
}

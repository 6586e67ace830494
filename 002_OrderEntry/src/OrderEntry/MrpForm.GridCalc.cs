/*
 * Implements the grid side of the MRP form: row-kind filter buttons, moving slip quantities
 * between grid cells, calc-field cell colouring, the main-grid SQL filter, and the MRP panel
 * toggle. SetOrgBtnsChecked records the Checked state of the row-kind buttons into the OrgBtn*
 * fields, and ReSetBtnsChecked writes those values back, so the two are used as a pair.
 * MentBtnsChecked clears the row-kind buttons, and MakeFilter turns whichever are still checked
 * into a WHERE fragment for MainDh. The scroll handlers set the shared isReady flag; On_CalcFields
 * reads it to decide whether to colour all cells or only displayed ones, then sets it back to
 * false. TransferSlipQuantity rewrites the matching slips with a new department and date, then
 * moves the quantity between the source and target cells.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using AlneNix;
using System.Data;
namespace OrderEntry
{
  public partial class MrpForm : DataEntryForm
  {
    /// <summary>
    /// Records the current Checked state of every row-kind button into the matching OrgBtn* field,
    /// after the base class records its own buttons. When called for a click on a MacroButton, that
    /// button is flipped before the snapshot and flipped back after it. The recorded value for that
    /// one button is therefore the opposite of its live state, while the live state itself is left
    /// unchanged.
    /// </summary>
    public override void SetOrgBtnsChecked(DataHouseControl dh, Object btn, bool OnClick)
    {
      base.SetOrgBtnsChecked(dh, btn, OnClick);
      if (OnClick)
      {
        if (btn is MacroButton)//CHECK BOXの時は
          ((MacroButton)btn).Checked = !((MacroButton)btn).Checked; //強制的に
      }
      OrgBtnOyaChecked = BtnParent.Checked;
      OrgBtnKu0Checked = BtnKu0.Checked;
      OrgBtnKu1Checked = BtnKu1.Checked;
      OrgBtnKu13Checked = BtnKu13.Checked;
      OrgBtnKu14Checked = BtnKu14.Checked;
      OrgBtnKu15Checked = BtnKu15.Checked;
      OrgBtnKu3Checked = BtnKu3.Checked;
      OrgBtnKu5Checked = BtnKu5.Checked;
      OrgBtnKu6Checked = BtnKu6.Checked;
      OrgBtnKu9Checked = BtnKu9.Checked;
      OrgBtnZeroChecked = BtnZero.Checked;
      if (OnClick)
      {
        if (btn is MacroButton) ((MacroButton)btn).Checked = !((MacroButton)btn).Checked; //戻す
      }
    }
    /// <summary>
    /// Restores each row-kind button from the OrgBtn* field filled by SetOrgBtnsChecked, after the
    /// base class restores its own buttons.
    /// </summary>
    public override void ReSetBtnsChecked()
    {
      base.ReSetBtnsChecked();
      BtnParent.Checked = OrgBtnOyaChecked;
      BtnKu0.Checked = OrgBtnKu0Checked;
      BtnKu1.Checked = OrgBtnKu1Checked;
      BtnKu13.Checked = OrgBtnKu13Checked;
      BtnKu14.Checked = OrgBtnKu14Checked;
      BtnKu15.Checked = OrgBtnKu15Checked;
      BtnKu3.Checked = OrgBtnKu3Checked;
      BtnKu5.Checked = OrgBtnKu5Checked;
      BtnKu6.Checked = OrgBtnKu6Checked;
      BtnKu9.Checked = OrgBtnKu9Checked;
      BtnZero.Checked = OrgBtnZeroChecked;
    }
    /// <summary>
    /// A null MyDh falls back to ActiveDh, and the base logic runs against that same data house.
    /// The form's own row-kind buttons are all unchecked only when the sender is that data house's
    /// BtnAll or BtnDo, or is a string containing "LinkSQL". Any other sender leaves them as they
    /// are.
    /// </summary>
    public override void MentBtnsChecked(Object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
    {
      DataHouseControl Dh;
      if (TextExtensions.isNull(MyDh)) Dh = ActiveDh;
      else Dh = MyDh;
      base.MentBtnsChecked(obj, SelectChecked, OnClick, Dh);
      MacroButton BtnSender = null;
      if (obj is MacroButton) BtnSender = (MacroButton)obj;

      bool btnCond = false;
      if (obj is String && AppStartup.Ui.ConvS(obj, false).Contains("LinkSQL")) { btnCond = true; }

      if (BtnSender == Dh.BtnAll || BtnSender == Dh.BtnDo || btnCond)
      {
        BtnParent.Checked = false;
        BtnKu0.Checked = false;
        BtnKu1.Checked = false;
        BtnKu13.Checked = false;
        BtnKu14.Checked = false;
        BtnKu15.Checked = false;
        BtnKu3.Checked = false;
        BtnKu5.Checked = false;
        BtnKu6.Checked = false;
        BtnKu9.Checked = false;
        BtnZero.Checked = false;
      }
    }

    /// <summary>
    /// Moves a quantity from the source grid cell to the target cell. It first loads slips with
    /// KBAN=0 that match the source code, department, next department and the date of source.PvPos.
    /// If any exist, each one is rewritten to the target's department, next department and date and
    /// posted, and the grid totals are adjusted by that slip's KVol. If none exist, only the grid
    /// cells change, and the affected rows are written back through DataKoushin.
    /// </summary>
    private void TransferSlipQuantity(SlipTable slips, SeikTable seik, ref MrpForm.TMove source, ref MrpForm.TMove target)
    {
      bool found;
      OrderGrid grid;
      int srcCol;
      int srcRow;
      int dstCol;
      int dstRow;
      found = false;
      grid = MainDh.Grid;
      if (slips.GetSQL("select * from " + AppStartup.SlipTbl + " where CODE=" + SqlHelper.MojiIns((string)source.Code) + " and NDATE=" + SqlHelper.MojiIns(AppStartup.Ui.GetDate(source.PvPos)) + " and BUMO=" + SqlHelper.MojiIns((string)source.Bumo) + " and NEXTBUMO=" + SqlHelper.MojiIns((string)source.NextBumo) + " and KBAN=0 "))
      {
        // If the loaded slip's code is registered with DOSEIBAN 2 or 4, the whole operation is
        // ended through Err.Exit before any slip is changed.
        if (SqlHelper.ExistsSQL("select CODE from " + AppStartup.HeadTbl + " where  (DOSEIBAN =2 or DOSEIBAN =4) and  CODE = " + SqlHelper.MojiIns((string)slips.Code)))
        {
          AppStartup.Err.Exit( MessageTranslator.TransMsg(34524) );
        }
        found = true;
        do
        {
          // sliderRight holds the slip as it was read and stays the reference for the old values,
          // such as the original vendor and KVol. sliderLeft receives the target's department,
          // next department and date, and is the record that is saved.
          sliderRight = slips.All;
          sliderLeft = slips.All;
          sliderLeft.Bumo = target.Bumo;
          sliderLeft.NextBumo = target.NextBumo;
          sliderLeft.NDate = AppStartup.Ui.GetDate(target.PvPos);
          // Item, vendor and price are looked up again only when the department or next department
          // changes. A move that changes only the date keeps the slip's existing vendor and price.
          if (sliderRight.Bumo != sliderLeft.Bumo || sliderRight.NextBumo != sliderLeft.NextBumo)
          {
            SqlHelper.GetItemRc(sliderLeft.Code, sliderLeft.Bumo, ref itemMemory, "", true); //ここは変更先の検索で値を返さないと
            //伝票明細の得意先を変える必要が無ければ伝票の得意先を保存する
            if (!SqlHelper.ExistsSQL("select * from " + AppStartup.BunkTbl + " where CODE= " + SqlHelper.MojiIns((string)sliderLeft.Code) + " and VENDOR=" + SqlHelper.MojiIns((string)sliderRight.Vendor))) sliderLeft.Vendor = itemMemory.Vendor;
            sliderLeft.Hokan = itemMemory.Hokan;
            // Price and VCode are cleared so that GetVendorVCodeTanka fills them fresh for the new
            // department, vendor and date.
            sliderLeft.Price = 0;
            sliderLeft.VCode = "";
            SqlHelper.GetVendorVCodeTanka(ref sliderLeft.Code, sliderLeft.KBan, sliderLeft.Bumo, out sliderLeft.Price, ref sliderLeft.Vendor, sliderLeft.WCode, ref sliderLeft.VCode, ref sliderLeft.Hokan, sliderLeft.NDate, sliderLeft.YDate, sliderLeft.KVol, sliderLeft.Ema, out sliderLeft.Tax, TUseVCodeMode.cNoUseVCode, true, true);
          }
          mainState.MentSlip(null, null, sliderRight, ref sliderLeft, ref itemMemory, TMentHost.Yes, true, false, false, false, true, false, false, false, true, true, null, true, false);
          // Each rewritten slip is put and posted inside the loop, so every slip is saved before
          // the next one is read.
          slips.Put(sliderLeft);
          slips.Post(true, false, true);
          // The row is located by code, department and next department, and the slip's KVol moves
          // from the source column to the target column. Example: a source total of 100, a target
          // total of 20 and a slip KVol of 30 become 70 and 50.
          if (grid.Locate(source.Code, 1, source.Bumo, source.NextBumo))
            grid.SetGrid((int)source.Cell.ColumnIndex, grid.GetGridDcm(source.Cell.ColumnIndex) - sliderRight.KVol);
          srcCol = source.Cell.ColumnIndex;
          srcRow = source.Cell.RowIndex;
          dstCol = target.Cell.ColumnIndex;
          dstRow = target.Cell.RowIndex;
          // When the source and target are on different rows, MainData's changes are accepted
          // first. The two cells are then read again from the grid using the saved column and row
          // indices, so the writes that follow go to the cells at those positions.
          if (srcRow != dstRow)
          {
            MainData.AcceptChanges();
            source.Cell = grid[srcCol, srcRow];
            target.Cell = grid[dstCol, dstRow];
          }
          if (grid.Locate(target.Code, 1, target.Bumo, target.NextBumo))
            grid.SetGrid((int)target.Cell.ColumnIndex, grid.GetGridDcm(target.Cell.ColumnIndex) + sliderRight.KVol);
        }
        while (slips.Next());
      }
      // After the loop, the target cell is set outright to the sum of both quantities and the
      // source cell to zero. Example: 30 and 20 give 50 and 0.
      target.Cell.Value = source.Quantity + target.Quantity;
      source.Cell.Value = 0d;
      if (found)
      {
        // When slips were moved, the target row's SKAKU is raised to the target position if it is
        // lower; it is never lowered. The DataKoushin write-back below is then skipped.
        if (grid.GetGridInt("SKAKU", target.Cell.RowIndex) < target.PvPos) grid.SetGrid("SKAKU", target.Cell.RowIndex, target.PvPos);
        return;
      }
      // This branch runs only when no slip matched. The source row is written back, and for a
      // different target row the data source is first positioned on that row's data index.
      MainDh.DataKoushin(source.Cell.RowIndex);
      if (target.Cell.RowIndex != source.Cell.RowIndex)
      {
        MainDh.Database.CurrentIndex = MainDh.Grid.GetDtRowIndex(target.Cell.RowIndex);
        MainDh.DataKoushin(target.Cell.RowIndex);
      }
    }
    /// <summary>
    /// Clears the remembered source cell, so that a later move does not start from a stale cell.
    /// </summary>
    private void OnGridMouseClearCell(Object sender, MouseEventArgs e) { Moto.Cell = null; }
    /// <summary>
    /// isReady stays true while a scroll is in progress and becomes false when it ends.
    /// On_CalcFields colours every column, not only the displayed ones, while the flag is true.
    /// </summary>
    private void OnScrollTrackingChanged(Object sender, ScrollEventArgs e)
    {
      if (e.Type == ScrollEventType.EndScroll) isReady = false;
      else isReady = true;
    }
    private void OnScrollRecalc(Object sender, ScrollEventArgs e)
    {
      MainDh.CallCalcFields(false);
    }
    /// <summary>
    /// Only horizontal scrolling triggers a recalculation, and scrolling caused by the End key is
    /// excluded.
    /// </summary>
    private void OnVerticalScrollRecalc(Object sender, ScrollEventArgs e)
    {
      if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)        //横スクロールバーの移動時
      {
        if (MainDh.ScrollingByEndKey == false)  //[End]キー押下時は除く。
          MainDh.CallCalcFields(false);
      }
    }
    /// <summary>
    /// Colours the cells of the grid being recalculated and, for the main grid, fills the TOUGETU
    /// and RAIGETU totals. Only the rows from StartRow up to, but not including, LastRow are
    /// processed. Nothing beyond the base work happens while UpDownKeyPressed is set. Each grid,
    /// main, sub or shipment, has its own branch.
    /// </summary>
    public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
    {
      base.On_CalcFields(g, StartRow, LastRow, Db);
      if (UpDownKeyPressed) return;
      if (g == MainDh.Grid)
      {
        ttFixLevel = AppStartup.Network.FixLevel;
        int dayCol;
        int sKaku;
        int sdKaku;
        int HikiSkakRow = 1;
        int TenkaHikiStartF = AppStartup.Ui.Large(GetSeikFixGridCol() + 2, todayCol);
        bool startFound;
        bool inFixLevel;
        Color back;
        decimal thisMonth;
        decimal nextMonth;
        int CaleNrInsSDate;
        TSeikRc Src = new TSeikRc(0);
        List<int> CaleNrList = new List<int>();
        Color? TuizuiPaler = AppStartup.Ui.GetColorFromStr(AppStartup.Network.SKubu15Color);
        Color? TenKanPaler = AppStartup.Ui.GetColorFromStr(AppStartup.Network.SKubu13Color);
        for (int row = StartRow; row < LastRow; row++)
        {
          thisMonth = 0;
          nextMonth = 0;
          // lrds is the data-table index of the grid row. Its RowState is saved so that a row
          // which only changes because of the colouring can be set back to Unchanged at the end.
          int lrds = g.GetDtRowIndex(row);         //該当行のRowStateを取得([日付更新]するために追加した。)
          DataRowState StateSav = Db.Table.Rows[lrds].RowState;
          // For every row kind except 9, TOUGETU is the sum of PV fixStart through seikStart, and
          // RAIGETU is the sum of PV fixEnd through seikEnd, both bounds inclusive. Example: with
          // fixStart 3 and seikStart 5, TOUGETU is PV3+PV4+PV5.
          if (Db.GetInt("SKUBU", row) != 9)
          {
            for (int pv = fixStart; pv <= seikStart; pv++)
            {
              thisMonth += g.GetPV(pv, row);
            }
            g.SetGrid("TOUGETU", row, thisMonth);
            for (int pv = fixEnd; pv <= seikEnd; pv++)
            {
              nextMonth += g.GetPV(pv, row);
            }
            g.SetGrid("RAIGETU", row, nextMonth);
          }
          int sK = g.RowSKubuAt(row);
          if (sK == 0)
          {
            int FLR = g.FixLevelR(row); //定義
            // inFixLevel is true only for a fix level between 1 and the network FixLevel. Example:
            // with FixLevel 2, levels 1 and 2 count, while 0 and 3 do not.
            inFixLevel = (FLR >= 1 && FLR <= ttFixLevel);
            HikiSkakRow = Db.GetInt("CALEN", lrds); //引計NO
            // A CALEN number above CaleCnt that is already recorded in CaleNrList is replaced by 1
            // for this row.
            if (HikiSkakRow > AppStartup.Network.CaleCnt && CaleNrList.Contains(HikiSkakRow)) HikiSkakRow = 1;
            sKaku = g.RowSKakuAt(row);
            sdKaku = g.RowSDKakuAt(row);
            for (int Col = 0; Col < g.Columns.Count; Col++)
            {
              // Only displayed cells are styled, unless a scroll is in progress (isReady). In that
              // case every column is styled so that cells scrolled into view are already coloured.
              if (g[Col, row].Displayed || isReady == true)   //[高速化対応]表示範囲かどうかのチェック。表示されたセルだけ操作する。
              {
                dayCol = Col - GetSeikFixGridCol();
                // Columns left of the day area are coloured by whether sKaku has reached
                // todayIndex, with a different pair of colours depending on inFixLevel.
                if (Col <= GetSeikFixGridCol() - 2)
                {
                  if (inFixLevel)
                  {
                    if (sKaku >= todayIndex) back = PaleColorQ;
                    else back = PaleColorU;
                  }
                  else
                  {
                    if (sKaku >= todayIndex) back = PaleColorR;
                    else back = PaleColorV;
                  }
                  g[Col, row].Style.BackColor = back;
                }
                else if (Col > GetSeikFixGridCol() + AppGlobals.Maxb)
                {

                  // Columns right of the last day position get a single colour chosen by
                  // inFixLevel.
                  if (inFixLevel) back = PaleColorM;
                  else back = PaleColorO;
                  g[Col, row].Style.BackColor = back;
                }
                else if (dayCol >= todayIndex && AppStartup.Ui.GetCDays(AppStartup.Network.OffdayCaleNo, dayCol) != 0)
                {
                  // Day columns from today onward on calendar working days (GetCDays not 0) are
                  // coloured in bands. The start of the second band comes from NewSDKaku when
                  // MakeDenpByPDate is set, and otherwise from CaleOiageDenp with the row's DKaku
                  // negated.
                  if (AppStartup.Network.MakeDenpByPDate)
                  {
                    Src.SDKaku = g.RowSDKakuAt(row);
                    for (int Point = 1; Point <= AppGlobals.Maxb; Point++) Src.PV[Point] = g.GetPV(Point, row);
                    CaleNrInsSDate = SqlHelper.NewSDKaku(AppStartup.Ui.CaleFindStartNr(AppGlobals.Today19S, -1, out startFound), Src, Db.GetDcm("dKaku", lrds), Db.GetDcm("Kouki", lrds), Db.GetDcm("Kouki2", lrds), Db.GetDcm("TaniKouki", lrds), HikiSkakRow);
                  }
                  else CaleNrInsSDate = AppStartup.Ui.CaleOiageDenp(AppStartup.Ui.CaleFindStartNr(AppGlobals.Today19S, -1, out startFound), -g.RowDKakuAt(row), HikiSkakRow);  //必要引計開始
                  // The first time a CALEN number above CaleCnt is met, it is recorded in
                  // CaleNrList and 1 is used for this row.
                  if (HikiSkakRow > AppStartup.Network.CaleCnt && !CaleNrList.Contains(HikiSkakRow))  //引計NOの記憶と引計NOがCaleCnt超の例外処理
                  { CaleNrList.Add(HikiSkakRow); HikiSkakRow = 1; }
                  int CaleNrTsani = AppStartup.Ui.CaleOiageDenp(AppStartup.Ui.CaleFindStartNr(AppGlobals.Today19S, -1, out startFound), -g.RowKakuAt(row), HikiSkakRow);  //短納期列Start
                  // Bands are tested in order, and the first one that fits wins: up to sdKaku, up
                  // to CaleNrInsSDate, up to sKaku, up to CaleNrTsani, then everything later.
                  // Example: with sdKaku 2, CaleNrInsSDate 5, sKaku 8 and CaleNrTsani 10, day 4
                  // falls in the second band and day 9 in the fourth.
                  if (dayCol <= sdKaku)
                  {
                    if (inFixLevel) back = PaleColorQ;
                    else back = PaleColorR;
                  }
                  else if (dayCol <= CaleNrInsSDate)
                  {
                    if (inFixLevel) back = PaleColorU;
                    else back = PaleColorV;
                  }
                  else if (dayCol <= sKaku)
                  {
                    // When sKaku reaches the last position (Maxb) and the row's DOSEIBAN is in
                    // bs_SeibanSet, the third band uses its own background and text colour
                    // regardless of inFixLevel.
                    if (sKaku == AppGlobals.Maxb && TextExtensions.In(Db.GetInt("DOSEIBAN", lrds), AppGlobals.bs_SeibanSet))
                    {
                      back = PaleColorW;
                      g[Col, row].Style.ForeColor = PaleColorX;
                    }
                    else
                    {
                      if (inFixLevel) back = PaleColorS;
                      else back = PaleColorT;
                    }
                  }
                  else if (dayCol <= CaleNrTsani)
                  {
                    if (inFixLevel) back = PaleColorN;
                    else back = PaleColorP;
                  }
                  else
                  {
                    if (inFixLevel) back = PaleColorM;
                    else back = PaleColorO;
                  }
                  g[Col, row].Style.BackColor = back;

                  // With SetSeisan enabled, a row that has a SetGrp value also gets the
                  // SetGrpColor text colour on top of its band colour.
                  if (AppStartup.Opt.SetSeisan && TextExtensions.isNotNull(Db.GetStr("SetGrp", lrds)))
                  {
                    g[Col, row].Style.ForeColor = AppGlobals.SetGrpColor;
                  }
                }
              }
            }
          }
          else if (sK == 9)
          {
            // For kind 9 rows, a column from TenkaHikiStartF onward is marked pink when it is
            // below MINZAIK and has dropped from the previous column. It is marked coral when
            // MAXZAIK is positive, the value is above it and it has risen. Example: with MINZAIK
            // 10, a move from 12 to 8 is pink, while a move from 6 to 8 is not marked.
            for (int col = TenkaHikiStartF; col < GetSeikFixGridCol() + AppGlobals.Maxb + 1; col++)
            {
              if (g.GetGridDcm(col, row) < Db.GetDcm("MINZAIK", lrds))
              {
                if (g.GetGridDcm(col - 1, row) > g.GetGridDcm(col, row))
                  g[col, row].Style.BackColor = PinkHighlightColor;
              }
              else if (Db.GetDcm("MAXZAIK", lrds) > 0 && g.GetGridDcm(col, row) > Db.GetDcm("MAXZAIK", lrds) && g.GetGridDcm(col - 1, row) < g.GetGridDcm(col, row))
                g[col, row].Style.BackColor = CoralHighlightColor;
            }
          }
          else if (TextExtensions.In(sK, new int[] { 2, 4, 7, 8, 11, 12 }))
          {
            // Row kinds 2, 4, 7, 8, 11 and 12 only get grey text across every column.
            for (int col = 0; col < g.Columns.Count; col++)
            {
              g[col, row].Style.ForeColor = AppGlobals.Gray6;
            }
          }
          else if (sK == 13)
          {//日付色付
            // For kind 13 rows, working days from today on are tinted with the SKubu13Color colour
            // when one is configured. Then, if the production record is found, PV1 through its end
            // position are shown in the read-only colours.
            for (int pv = AppGlobals.TodayPoint; pv <= AppGlobals.Maxb; pv++)
            {
              if (TenKanPaler.HasValue && AppStartup.Ui.GetCDays(AppStartup.Network.OffdayCaleNo, pv) != 0)
              {
                g[g.Columns["PV" + pv.ToString()].Index, row].Style.BackColor = TenKanPaler.Value;
              }
            }
            TSeikRc TSeRc = default(TSeikRc);
            if ( SqlHelper.GetSeikRc(Db.GetStr("CODE", row), Db.GetStr("BUMO", row), Db.GetStr("NEXTBUMO", row), 0, ref TSeRc, false, true) ) 
            {
              var kakuEnd = TSeRc.SelectKaku(SqlHelper.GetKoteiM(TSeRc.Code, TSeRc.Bumo));

              for ( int pv = 1; pv <= kakuEnd; pv++)  {
                g[g.Columns["PV" + pv.ToString()].Index, row].Style.BackColor = AppGlobals.ReadOnlyColor;
                g[g.Columns["PV" + pv.ToString()].Index, row].Style.ForeColor = AppGlobals.Gray6;
              }
            }
          }
          else if (sK == 14)
          {//リードタイム分を反映したエンドと比較して、過ぎているところを描画する 
            // For kind 14 rows, the end position is shifted by the row's LEAD time through the
            // calendar, and PV columns up to that point get grey text.
            TSeikRc TSeRc = new TSeikRc(0);
            if (SqlHelper.GetSeikRc(Db.GetStr("CODE", row), Db.GetStr("BUMO", row), Db.GetStr("NEXTBUMO", row), 0, ref TSeRc, false, true))
            {
              int pk = TSeRc.SelectKaku(SqlHelper.GetKoteiM(TSeRc.Code, TSeRc.Bumo));   //終わり日付点取得
              int kzs = AppStartup.Ui.CaleOiageDenp(AppStartup.Ui.CaleFindStartNr(AppStartup.Ui.GetDateFromPV("PV" + pk.ToString()), -1, out startFound), -Db.GetDcm("LEAD", row), HikiSkakRow);//リードタイム考慮した納期の日数

              for (int pv = 1; pv <= kzs; pv++)
              {
                g[g.Columns["PV" + pv.ToString()].Index, row].Style.ForeColor = AppGlobals.Gray6;
              }
            }
          }
          else if (TextExtensions.In(sK, new int[] { 15 }) && TuizuiPaler != null)
          {//日付色付
            // For kind 15 rows, working days from today on are tinted with SKubu15Color, but only
            // when that colour is configured.
            for (int pv = AppGlobals.TodayPoint; pv <= AppGlobals.Maxb; pv++)
            {
              if (AppStartup.Ui.GetCDays(AppStartup.Network.OffdayCaleNo, pv) != 0)
              {
                g[g.Columns["PV" + pv.ToString()].Index, row].Style.BackColor = TuizuiPaler.Value;
              }
            }
          }
          // If colouring turned an Unchanged row into Modified, AcceptChanges sets it back, so
          // style changes are not treated as data edits.
          if ( TextExtensions.In(StateSav, DataRowState.Unchanged) && TextExtensions.In(Db.Table.Rows[lrds].RowState, DataRowState.Modified) ) {//[日付列色変え]なし変更を[変更]に直す
            Db.Table.Rows[lrds].AcceptChanges();
          }
        }
        // The scroll flag is cleared, so later recalculations colour only displayed cells until
        // the next scroll sets it again.
        isReady = false;//フラグをfalseにして復元しておく
      }
      else if (SubDh != null && g == SubDh.Grid)
      {
        // In the sub grid, rows whose TKubu is 0 are given the BGray1 background in every column.
        for (int row = StartRow; row < LastRow; row++) //子ども表示分だけ行ループ
        {
          if (g.RowTKubuAt(row) == 0)  //固定なし部分を求める。
          {
            for (int Col = 0; Col < g.Columns.Count; Col++)   //固定列、カーソル部、子計画部背景は灰色
              g[Col, row].Style.BackColor = AppGlobals.BGray1;
          }
        }
      }
      else if ((TextExtensions.In(g, pageOneHandler.Grid, pageTwoHandler.Grid) ) || orderHandler != null && g == orderHandler.Grid)
      {//出荷
        // Each shipment-type grid is checked against its own date column: NDATE, PDATE or HDATE.
        // That date cell turns red when its text sorts before today's date string and the row's
        // KVol exceeds its TJituR amount.
        string Items = "";
        if (g == pageOneHandler.Grid) Items = "NDATE";
        else if (g == pageTwoHandler.Grid) Items = "PDATE";
        else if (g == orderHandler.Grid) Items = "HDATE";//本台帳
        for (int row = StartRow; row < LastRow; row++)
        {
          if (g.GetGridStr(Items, row, true).CompareTo(AppGlobals.Today19S) < 0 && g.RowKVolAt(row) > g.TJituR(row))
          {
            g[Items, row].Style.BackColor = Color.Red;
          }
        }
      }
    }
    /// <summary>
    /// The main grid scrolls to today's column unless onlyTimePage is set. The sub grid follows
    /// only when Heijyun is enabled and it is already scrolled past its first column.
    /// </summary>
    public void DispToday(bool onlyTimePage = false)
    {
      if (!onlyTimePage) MainDh.Grid.SetDispColumn(todayCol);
      if (AppStartup.Opt.Heijyun && SubDh.Grid.FirstDisplayedScrollingColumnIndex > 0) SubDh.Grid.SetDispColumn(subTodayCol);
    }
    private void OnDispTodayClick(Object sender, EventArgs e) { DispToday(false); }

    /// <summary>
    /// Builds the extra WHERE fragment for MainDh; any other data house gets an empty string. It
    /// combines a parent fix-level term, an SKUBU group from the row-kind buttons, a zero-quantity
    /// term and an exclusion group for the narrowing buttons. The result is then joined with the
    /// base filter.
    /// </summary>
    public override String MakeFilter(DataHouseControl Dh)
    {
      if (Dh == MainDh)
      {
        String S = "";
        String S2 = "";
        String S5 = "";
        bool BtnCheck = false;
        bool BtnCheck5 = false;
        String TablePlRes = AppStartup.Ui.AddPeriod(MainDh.Betumei);
        // With BtnAll checked, the checked kinds are listed together with every extra kind enabled
        // in the network settings. If no kind button and no parent button is checked, the hidden
        // extra kinds are excluded instead of listed.
        if (ActiveDh.BtnAll.Checked)
        {
          if (BtnParent.Checked)
          {
            S = SqlHelper.PlusAnd(S) + "(i.FIXLEVEL<=" + NEFixLevel._StrVal + ")and(" + AppStartup.LedgerDb.NotEqOrNull("i.FIXLEVEL", "0") + ")\r\n";
          }
          if (BtnKu0.Checked || BtnKu1.Checked || BtnKu3.Checked || BtnKu5.Checked || BtnKu6.Checked || BtnKu9.Checked || BtnKu13.Checked || BtnKu14.Checked || BtnKu15.Checked)
          {
            if (BtnKu0.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=0";
            if (BtnKu1.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=1";
            if (BtnKu13.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=13";
            if (BtnKu14.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=14";
            if (BtnKu15.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=15";
            if (BtnKu3.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=3";
            if (BtnKu5.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=5";
            if (BtnKu6.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=6";
            if (BtnKu9.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=9";
            BtnCheck5 = true;
            if (AppStartup.Network.ShowSeikeiSusumi || AppStartup.Network.ShowSyukkeiSusumi || AppStartup.Network.ShowJituLine || AppStartup.Network.ShowSonotaLine  || AppStartup.Network.ShowSlipChkLine || AppStartup.Network.ShowReceChkLine)
            {
              if (AppStartup.Network.ShowSeikeiSusumi) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=2";
              if (AppStartup.Network.ShowSyukkeiSusumi) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=4";
              if (AppStartup.Network.ShowJituLine) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=8";
              if (AppStartup.Network.ShowSonotaLine) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=7";
              if (AppStartup.Network.ShowSlipChkLine) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=11";
              if (AppStartup.Network.ShowReceChkLine) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=12";
            }
            S5 = "(" + S5 + ")";
          }
          else if (!BtnParent.Checked)
          {
            if (!AppStartup.Network.ShowSeikeiSusumi) S5 = SqlHelper.PlusAnd(S5) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "2");
            if (!AppStartup.Network.ShowSyukkeiSusumi) S5 = SqlHelper.PlusAnd(S5) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "4");
            if (!AppStartup.Network.ShowJituLine) S5 = SqlHelper.PlusAnd(S5) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "8");
            if (!AppStartup.Network.ShowSonotaLine) S5 = SqlHelper.PlusAnd(S5) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "7");
            if (!AppStartup.Network.ShowSlipChkLine) S5 = SqlHelper.PlusAnd(S5) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "11");
            if (!AppStartup.Network.ShowReceChkLine) S5 = SqlHelper.PlusAnd(S5) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "12");
          }
        }
        else
        {
          if (BtnParent.Checked)
          {
            S = SqlHelper.PlusAnd(S) + "(i.FIXLEVEL<=" + NEFixLevel._StrVal + ")and(" + AppStartup.LedgerDb.NotEqOrNull("i.FIXLEVEL", "0") + ")\r\n";
          }
          if (BtnKu0.Checked || BtnKu1.Checked || BtnKu3.Checked || BtnKu5.Checked || BtnKu6.Checked || BtnKu9.Checked || BtnKu13.Checked || BtnKu14.Checked || BtnKu15.Checked)
          {
            if (BtnKu0.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=0";
            if (BtnKu1.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=1";
            if (BtnKu13.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=13";
            if (BtnKu14.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=14";
            if (BtnKu15.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=15";
            if (BtnKu3.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=3";
            if (BtnKu5.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=5";
            if (BtnKu6.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=6";
            if (BtnKu9.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=9";

            // Without BtnAll, extra kinds are added only alongside related buttons. Kind 2 needs
            // Ku0, kind 11 needs Ku0 or Ku1, and kinds 4 and 12 need Ku3, each also requiring its
            // network setting.
            if (BtnKu0.Checked || BtnKu1.Checked)
            {
              if (AppStartup.Network.ShowSeikeiSusumi && BtnKu0.Checked) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=2";
              if (AppStartup.Network.ShowSlipChkLine) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=11";
            }
            if (BtnKu3.Checked)
            {
              if (AppStartup.Network.ShowSyukkeiSusumi) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=4";
              if (AppStartup.Network.ShowReceChkLine) S5 = SqlHelper.PlusOr(S5) + TablePlRes + "SKUBU=12";
            }
            BtnCheck5 = true;
            S5 = "(" + S5 + ")";
          }
        }
        S = SqlHelper.BetweenAnd(S, S2);
        S = SqlHelper.BetweenAnd(S, S5);       //[計画]計画行の抽出ボタン
        if (BtnZero.Checked)
        {
          // ZeroStr is built only while it is empty and is reused afterwards. It is the sum of PV
          // columns from TodayPoint over the planning period, compared against 0. Example:
          // TodayPoint 5 and KeikakuKikan 3 give PV5+PV6+PV7+PV8. A period of 0, or one that
          // reaches past Maxb, runs up to Maxb.
          if (ZeroStr == "")
          {
            int KKnmn = AppStartup.Network.KeikakuKikan + AppGlobals.TodayPoint;                         //--------計画期間チェック。
            if (KKnmn > AppGlobals.Maxb || AppStartup.Network.KeikakuKikan == 0) KKnmn = AppGlobals.Maxb;//[0]ボタンによる[全期間表示]の禁止。
            for (int iii = AppGlobals.TodayPoint; iii <= KKnmn; iii++)
            {
              ZeroStr = ZeroStr + "+PV" + iii.ToString();
            }
            ZeroStr = ZeroStr.Remove(0, 1);//先頭の+を取る
            ZeroStr = SqlHelper.NotEqOrNull(ZeroStr, "0");
          }
          S = SqlHelper.BetweenAnd(S, ZeroStr);//[0]ボタン
        }
        // When any narrowing option is active, the row kinds hidden by the network settings are
        // excluded with AND terms.
        if (MainDh.SiboriAri || BtnKousei00.Checked || ReverseButton.Checked || BtnKos00.Checked || BtnOyas00.Checked ||
            MainDh.BtnDesKansei.Checked || MainDh.BtnDesKout.Checked || MainDh.BtnDesHatu.Checked ||
            MainDh.BtnDesGai.Checked || MainDh.BtnDesShikyu.Checked)
        {
          String S6 = "";
          if (!AppStartup.Network.ShowSeikeiSusumi) S6 = SqlHelper.PlusAnd(S6) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "2");
          if (!AppStartup.Network.ShowSyukkeiSusumi) S6 = SqlHelper.PlusAnd(S6) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "4");
          if (!AppStartup.Network.ShowJituLine) S6 = SqlHelper.PlusAnd(S6) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "8");
          if (!AppStartup.Network.ShowSonotaLine) S6 = SqlHelper.PlusAnd(S6) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "7");
          if (!AppStartup.Network.ShowSlipChkLine) S6 = SqlHelper.PlusAnd(S6) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "11");
          if (!AppStartup.Network.ShowReceChkLine) S6 = SqlHelper.PlusAnd(S6) + AppStartup.LedgerDb.NotEqOrNull(TablePlRes + "SKUBU", "12");
          if (TextExtensions.isNotNull(S6))
          {
            S = SqlHelper.BetweenAnd(S, S6);
            BtnCheck = true;
          }
        }
        // If no button produced a condition, the collected terms are dropped, and only the base
        // filter is returned.
        BtnCheck = (BtnCheck || BtnParent.Checked || ActiveDh.BtnAll.Checked ||
          BtnCheck5 || BtnZero.Checked);

        if (!BtnCheck) S = "";
        return SqlHelper.BetweenAnd(S, base.MakeFilter(Dh));
      }
      return "";
    }
    /// <summary>
    /// A sender that is not a MacroButton is passed on as null, unchecked and not a click. The form
    /// is redisplayed after the buttons are updated.
    /// </summary>
    private void OnMentButtonClick(Object sender, EventArgs e)
    {
      MacroButton Button = null;
      bool Checked = false;
      bool bufferClicked = false;
      if (sender is MacroButton) { Button = (MacroButton)sender; Checked = Button.Checked; bufferClicked = true; }
      MentBtnsChecked(Button, Checked, bufferClicked);
      Redisplay(0);
    }

    /// <summary>
    /// Shows or hides the MRP panel after a series of checks, each of which returns early without
    /// switching. These are: read-only mode, an open transaction, a parts structure form that stays
    /// open, items whose BUMO starts with "Unknown", and an Abort answer to the changed-parts-data
    /// prompt. Any exception is reported through Err.Show.
    /// </summary>
    private void OnSwitchFmrpClick(Object sender, EventArgs e)
    {
      try
      {
        base.Validate();
        if (ReadOnlyState)
        {
          AppStartup.Ui.MsgS(MessageTranslator.TransMsg(38133));
          return;
        }
        // BtnDo is enabled before the checks, so it stays enabled even when a later check stops
        // the switch.
        PnlMrp.BtnDo.Enabled = true;
        if (SqlHelper.InTransChkNG()) return;
        // An open parts structure form is closed first. If it is still shown after that, it is
        // brought to the front and the switch is abandoned.
        if (SharedState.Vocabulary.Appeared(PartsStructureForm.Current))
        {
          ((Form)PartsStructureForm.Current).Close();
          if (SharedState.Vocabulary.Appeared(PartsStructureForm.Current))
          {
            ((Control)PartsStructureForm.Current).BringToFront();
            return;
          }
        }
        if (SqlHelper.GetInt("Select count(CODE) from " + AppStartup.ItemTbl + " where BUMO like " + SqlHelper.MojiIns("Unknown%")) > 0)
        {
          AppStartup.Ui.MsgS(MessageTranslator.TransMsg(14278) + "\r\n" + MessageTranslator.TransMsg(14279) + "\r\n" + MessageTranslator.TransMsg(14280) + "\r\n" + MessageTranslator.TransMsg(14281));
          return;
        }
        if (AppStartup.Network.PrtsDataChanged)
        {//起動時データセット済みに変更要求があったとき
          DialogButton answer = AppStartup.Ui.MsgDlg4(MessageTranslator.TransMsg(6717) + "\r\n" + MessageTranslator.TransMsg(6718) + "\r\n" + MessageTranslator.TransMsg(23441) + "\r\n" + MessageTranslator.TransMsg(10745));
          // Both Yes and No rebuild the parts data through OyakSetAll, and the method stops if
          // that returns false. Abort stops without switching, and any other answer continues
          // without rebuilding.
          if (answer == DialogButton.Yes || answer == DialogButton.No)
          {
            AppStartup.Log.Write(1, MessageTranslator.TransMsg(2552), "", true);
            AppStartup.Counter.Start("Data Checking...", 0, "", true);
            AppStartup.Counter.CMsg2("Get Prts Data");
            if (!UAll.OyakSetAll()) return;
            AppStartup.Network.PrtsDataChanged = false;
            AppStartup.Network.PrtsDataChanged = false;
            AppStartup.Counter.Stop();
          }
          if (answer == DialogButton.Abort) return;
        }
        // The stop settings and plant ID are copied from the network settings into the panel's
        // fields before it is switched, so it opens with the current values.
        NEStopCode._StrVal = AppStartup.Network.StopCode;
        NEStopBumo._StrVal = AppStartup.Network.StopBumo;
        NEfMRPGroup._StrVal = AppStartup.Network.PlantID;
        NEStopFixLevel._StrVal = AppStartup.Network.StopFixLevel.ToString();
        NEStopOyak._StrVal = AppStartup.Network.StopOyak.ToString();

        PnlMrp.Switch();
        if (PnlMrp.Visible)
        {
          UpdatePlantHint();
          SetHintAll(NEStopFixLevel, MessageTranslator.TransMsg(39014));
          SetHintAll(NEStopOyak, MessageTranslator.TransMsg(39015));
        }
      }
      catch (Exception ex)
      {
        AppStartup.Err.Show(MessageTranslator.TransMsg(30892), ex);
      }
    }
  }
}

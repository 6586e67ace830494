/*
 * Lays plan items out on two schedule grids, BumoGrid and VendorGrid, and keeps per-key running
 * time totals in bumoAmounts and vendorAmounts. RebuildBumoGrid and RebuildVendorGrid reset those
 * totals. They then pass each plan in PlanItem.Plans.CNList to InsertPlanRow, which finds a row
 * through GetBumoRowIndex or GetVendorRowIndex, may move cells with ShiftCellsDown, and calls
 * FormatPlanCell to fill text, colours and tooltip and to add time through AddSpreadValues. A
 * placed plan and its cell point at each other through Tag and bCell or vCell, which GetTargetCell
 * and ShiftCellsDown rely on. Rows tagged "P" act as per-key summary rows. LoadPlanChildren reads
 * a plan's child records from the database, chains them to it and can insert them on the current
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry {
  public partial class PlanEditorForm {

    /// <summary>
    /// Builds the hover text for a plan cell. With useFormat false it uses a fixed layout: code and
    /// name lines, then optional lines only when KbanNo is positive, DoSeiban is non-zero or POrder
    /// is non-null, each starting with a translated label, and finally a blank line and PDate ～
    /// NDate. With the default true it follows a configurable template instead. Either way the
    /// result ends with CRLF.
    /// </summary>
    private string FormatToolTip(PlanItem plan, bool useFormat = true) {
      string text = "";
      if (!useFormat) {
        if (plan.KbanNo > 0) {
          text = AlneNix.MessageTranslator.TransMsg(30702) + plan.WCode + " " + plan.WName + "\r\n";
        }

        if (plan.DoSeiban != 0) {
          text = text + AlneNix.MessageTranslator.TransMsg(2312) + plan.Seiban + "  " + plan.BranchStart + "\r\n";
        }

        if (!AlneNix.TextExtensions.isNull(plan.POrder)) {
          text = text + AlneNix.MessageTranslator.TransMsg(352) + plan.POrder + "  " + plan.PBranch + "  " + plan.KbanNo + "\r\n";
        }

        // The code and name lines are prepended after the optional lines are collected, so they
        // always come first.
        text = plan.Code + "\r\n" + plan.Name + "\r\n" + text;
        return text + "\r\n" + AppStartup.Ui.ShowDateFormatSuraMDS(plan.PDate) + " ～ " + AppStartup.Ui.ShowDateFormatSuraMDS(plan.NDate) + "\r\n";
      }

      string token = "";
      // The template comes from the network setting; when that is null, the default value of the
      // PanelHost setting is used instead.
      string format = AppStartup.Network.PBumoHintChange;
      if (AlneNix.TextExtensions.isNull(format)) {
        format = AppStartup.Ui.ConvS(PanelHost.PBumoHintChange.DefVal, false);
      }

      // Each pass calls CutStrNT on the ref template twice: the piece taken with '[' is appended
      // as literal text, and the piece taken with ']' is matched as a key, so a key like [CODE]
      // appends plan.Code. Keys not listed in the switch append nothing. The loop ends only once
      // format is null or empty.
      while (AlneNix.TextExtensions.isNotNull(format)) {
        token = AppStartup.Ui.CutStrNT("[", ref format);
        if (AlneNix.TextExtensions.isNotNull(token)) {
          text += token;
        }

        token = AppStartup.Ui.CutStrNT("]", ref format);
        if (AlneNix.TextExtensions.isNotNull(token)) {
          switch (token) {
            case "CODE":
              text += plan.Code;
              break;
            case "NAME":
              text += plan.Name;
              break;
            case "KVOL":
              text += AppStartup.Ui.ConvS(plan.HyoujiKVol, true);
              break;
            case "PORDER":
              text += plan.POrder;
              break;
            // PEDA and KBAN are appended only when the plan has a POrder, and BEDA below only when
            // it has a Seiban; otherwise those keys add nothing.
            case "PEDA":
              if (AlneNix.TextExtensions.isNotNull(plan.POrder)) {
                text += AppStartup.Ui.ConvS(plan.PBranch, false);
              }
              break;
            case "KBAN":
              if (AlneNix.TextExtensions.isNotNull(plan.POrder)) {
                text += AppStartup.Ui.ConvS(plan.KbanNo, false);
              }
              break;
            case "SEIBAN":
              text += plan.Seiban;
              break;
            case "BEDA":
              if (AlneNix.TextExtensions.isNotNull(plan.Seiban)) {
                text += AppStartup.Ui.ConvS(plan.BranchStart, false);
              }
              break;
            case "DTIME":
              text += AppStartup.Ui.ConvS(plan.DTime, false);
              break;
            case "STIME":
              text += AppStartup.Ui.ConvS(plan.STime, false);
              break;
            case "NDATE":
              text += AppStartup.Ui.ShowDateFormatSuraMDS(plan.NDate);
              break;
            case "PDATE":
              text += AppStartup.Ui.ShowDateFormatSuraMDS(plan.PDate);
              break;
            case "DDATE":
              text += AppStartup.Ui.ShowDateFormatSuraMDS(plan.DDate);
              break;
            case "WCODE":
              text += plan.WCode;
              break;
            case "WNAME":
              text += plan.WName;
              break;
            case "BUMO":
              text += plan.Bumo;
              break;
            case "VENDOR":
              text += plan.Vendor;
              break;
            case "NEXTBUMO":
              text += plan.NextBumo;
              break;
            case "KVOLZAN":
              text += plan.KVolZan;
              break;
            // STIMEVOL is divided by TimeUnit, the same divisor used for the grid totals.
            case "STIMEVOL":
              text += plan.STimeVol / TimeUnit;
              break;
            case "TJITU":
              text += plan.TJitu;
              break;
          }
        }
      }

      return text + "\r\n";
    }

    /// <summary>
    /// Adds this plan's remaining work time to the per-key total arrays, or subtracts it when sign
    /// is negative, and writes each changed total to the grid. Remaining time is STime × (KVol −
    /// TJitu), split evenly over VMKouki + 1 counted columns when fukaKoukiChecked is set,
    /// otherwise placed in one column. Example: STime 0.5, KVol 100, TJitu 40, VMKouki 2 gives 30 /
    /// 3 = 10 per column, each divided by TimeUnit.
    /// </summary>
    private void AddSpreadValues(PlanItem plan, int sign, EnhancedGrid grid, int column, int summaryRow) {
      int spreadDays = plan.VMKouki;
      if (!fukaKoukiChecked)
        spreadDays = 0;
      int dayCount = spreadDays + 1;
      decimal dailyTime = (plan.STime * (plan.KVol - plan.TJitu)) / (decimal)dayCount;
      decimal setupTime = plan.DTime;
      // Setup time DTime is dropped when nothing remains to produce.
      if (plan.KVol - plan.TJitu <= 0m)
        setupTime = 0m;
      int workDay = 0;
      int offset = 0;
      // Walks leftwards from column, where offset 0 is the plan's own column. Offsets where
      // GetCDays for PVPos − offset is zero are passed over without counting. Counted offsets left
      // of the start column still count toward spreadDays but write nothing.
      while (workDay <= spreadDays) {
        if (AppStartup.Ui.GetCDays(plan.CaleN, plan.PVPos - offset) != 0m) {
          if (grid == this.VendorGrid && column - offset >= this.VendorStartColumn || grid == this.BumoGrid && column - offset >= this.BumoStartColumn) {
            if (grid == this.BumoGrid) {
              var added = (decimal)sign * (dailyTime / this.TimeUnit);
              this.bumoAmounts[plan.Bumo][column - offset] = this.bumoAmounts[plan.Bumo][column - offset] + added;
              // Totals are written to summaryRow − 1, the row just above the "P" row, formatted
              // with Tf45.
              grid.SetGrid(column - offset, summaryRow - 1, AppStartup.Ui.Tf45(this.bumoAmounts[plan.Bumo][column - offset]));
            }
            else {
              var added = (decimal)sign * (dailyTime / this.TimeUnit);
              this.vendorAmounts[plan.Vendor][column - offset] = this.vendorAmounts[plan.Vendor][column - offset] + added;
              grid.SetGrid(column - offset, summaryRow - 1, AppStartup.Ui.Tf45(this.vendorAmounts[plan.Vendor][column - offset]));
            }
            // Setup time goes only into the last counted column, the furthest to the left; in the
            // example above that is the third counted column.
            if (workDay == spreadDays) {
              if (grid == this.BumoGrid) {
                var setupAdded = (decimal)sign * (setupTime / this.TimeUnit);
                this.bumoAmounts[plan.Bumo][column - offset] = this.bumoAmounts[plan.Bumo][column - offset] + setupAdded;
                grid.SetGrid(column - offset, summaryRow - 1, AppStartup.Ui.Tf45(this.bumoAmounts[plan.Bumo][column - offset]));
              }
              else {
                var setupAdded = (decimal)sign * (setupTime / this.TimeUnit);
                this.vendorAmounts[plan.Vendor][column - offset] = this.vendorAmounts[plan.Vendor][column - offset] + setupAdded;
                grid.SetGrid(column - offset, summaryRow - 1, AppStartup.Ui.Tf45(this.vendorAmounts[plan.Vendor][column - offset]));
              }
            }
          }
          workDay++;
        }
        offset++;
      }
    }

    /// <summary>
    /// While a hover text is stored, each tick switches CurrentGrid's ShowCellToolTips off and back
    /// on. It acts on CurrentGrid, not on whichever grid set currentToolTip.
    /// </summary>
    public void TimerDispHint_Tick(object sender, EventArgs e) {
      if (AlneNix.TextExtensions.isNotNull(this.currentToolTip)) {
        this.CurrentGrid.ShowCellToolTips = false;
        this.CurrentGrid.ShowCellToolTips = true;
      }
    }

    /// <summary>
    /// Stores the hovered cell's ToolTipText and starts tooltipTimer only when that text is
    /// non-empty. Negative indexes (header cells) and an empty grid are ignored. ShowVendorToolTip
    /// below does the same for VendorGrid.
    /// </summary>
    private void ShowBumoToolTip(object sender, DataGridViewCellEventArgs e) {
      if (this.BumoGrid.RowCount > 0 && e.ColumnIndex >= 0 && e.RowIndex >= 0) {
        this.currentToolTip = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText;
        if (AlneNix.TextExtensions.isNotNull(this.currentToolTip))
          this.tooltipTimer.Enabled = true;
      }
    }

    /// <summary>
    /// Clears the stored text and stops the timer under the same guards; ClearVendorToolTip mirrors
    /// it for VendorGrid.
    /// </summary>
    private void ClearBumoToolTip(object sender, DataGridViewCellEventArgs e) {
      if (this.BumoGrid.RowCount > 0 && e.ColumnIndex >= 0 && e.RowIndex >= 0) {
        this.currentToolTip = "";
        this.tooltipTimer.Enabled = false;
      }
    }

    private void ShowVendorToolTip(object sender, DataGridViewCellEventArgs e) {
      if (this.VendorGrid.RowCount > 0 && e.ColumnIndex >= 0 && e.RowIndex >= 0) {
        this.currentToolTip = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].ToolTipText;
        if (AlneNix.TextExtensions.isNotNull(this.currentToolTip))
          this.tooltipTimer.Enabled = true;
      }
    }

    private void ClearVendorToolTip(object sender, DataGridViewCellEventArgs e) {
      if (this.VendorGrid.RowCount > 0 && e.ColumnIndex >= 0 && e.RowIndex >= 0) {
        this.currentToolTip = "";
        this.tooltipTimer.Enabled = false;
      }
    }

    /// <summary>
    /// Places plan in its cell at column ColB (BumoGrid) or ColV (VendorGrid) and row RowY. It
    /// returns false without filling the cell when the column is before the start column or past
    /// the last one, or when RowY is negative. On success it fills text, tooltip and colours, marks
    /// earlier spread columns, adds totals when addAmounts is set, and re-keys the plan from its
    /// summary row when assignPosition is set.
    /// </summary>
    private bool FormatPlanCell(EnhancedGrid grid, PlanItem plan, bool addAmounts, bool assignPosition) {
      isSettingWidth = true;
      int column = -1;
      int dayOffset = -1;
      int summaryColumn = -1;
      if (grid == this.BumoGrid) {
        column = plan.ColB;
        if (column < BumoStartColumn)
          return false;
        // dayOffset converts column into the index passed to GetDate below: BumoGrid column 10
        // gives GetDate(7), and VendorGrid column 10 gives GetDate(8).
        dayOffset = 4;
        summaryColumn = BumoColumnBase;
      }
      else {
        column = plan.ColV;
        if (column < VendorStartColumn)
          return false;
        dayOffset = 3;
        summaryColumn = VendorColumnBase;
      }
      if (column >= grid.ColumnCount || plan.RowY < 0)
        return false;
      // The cell and the plan are linked both ways: Tag holds the plan, and bCell or vCell holds
      // the cell. GetTargetCell, the row lookups and ShiftCellsDown depend on this link.
      grid.Columns[column].Width = columnWidth;
      DataGridViewCell dataGridViewCell = grid[column, plan.RowY];
      if (grid == this.BumoGrid)
        plan.bCell = dataGridViewCell;
      else
        plan.vCell = dataGridViewCell;
      dataGridViewCell.Tag = plan;
      dataGridViewCell.DataGridView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
      string token = "";
      string format = AppStartup.Network.PBumoMeisaiChange;
      if (AlneNix.TextExtensions.isNull(format)) {
        format = AppStartup.Ui.ConvS(PanelHost.PBumoMeisaiChange.DefVal, false);
      }

      // Uses the same template loop as FormatToolTip, but reads the template from
      // PBumoMeisaiChange and appends to the cell's current Value; a null Value concatenates as
      // empty. Unlike the tooltip, PEDA, KBAN and BEDA are added unconditionally, dates are
      // appended without ShowDateFormatSuraMDS, and KVOLZAN, STIMEVOL and TJITU are not
      // recognised.
      while (AlneNix.TextExtensions.isNotNull(format)) {
        token = AppStartup.Ui.CutStrNT("[", ref format);
        if (AlneNix.TextExtensions.isNotNull(token)) {
          dataGridViewCell.Value = dataGridViewCell.Value + token;
        }

        token = AppStartup.Ui.CutStrNT("]", ref format);
        if (AlneNix.TextExtensions.isNotNull(token)) {
          switch (token) {
            case "CODE":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.Code;
              break;
            case "NAME":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.Name;
              break;
            case "KVOL":
              dataGridViewCell.Value = dataGridViewCell.Value + AppStartup.Ui.ConvS(plan.HyoujiKVol, true);
              break;
            case "PORDER":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.POrder;
              break;
            case "PEDA":
              dataGridViewCell.Value = dataGridViewCell.Value + AppStartup.Ui.ConvS(plan.PBranch, false);
              break;
            case "KBAN":
              dataGridViewCell.Value = dataGridViewCell.Value + AppStartup.Ui.ConvS(plan.KbanNo, false);
              break;
            case "SEIBAN":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.Seiban;
              break;
            case "BEDA":
              dataGridViewCell.Value = dataGridViewCell.Value + AppStartup.Ui.ConvS(plan.BranchStart, false);
              break;
            case "DTIME":
              dataGridViewCell.Value = dataGridViewCell.Value + AppStartup.Ui.ConvS(plan.DTime, false);
              break;
            case "STIME":
              dataGridViewCell.Value = dataGridViewCell.Value + AppStartup.Ui.ConvS(plan.STime, false);
              break;
            case "NDATE":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.NDate;
              break;
            case "PDATE":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.PDate;
              break;
            case "DDATE":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.DDate;
              break;
            case "WCODE":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.WCode;
              break;
            case "WNAME":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.WName;
              break;
            case "BUMO":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.Bumo;
              break;
            case "VENDOR":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.Vendor;
              break;
            case "NEXTBUMO":
              dataGridViewCell.Value = dataGridViewCell.Value + plan.NextBumo;
              break;
          }
        }
      }

      // The tooltip uses the template form of FormatToolTip.
      dataGridViewCell.ToolTipText = this.FormatToolTip(plan);

      // When a reference entry is set, cells of plans whose Seiban or BranchStart differ from it
      // get the conflict colours. Otherwise the plan's own BkColor is used and ForeColor is left
      // as it was.
      var hasReference = this.referenceEntry != null;
      if (hasReference && (this.referenceEntry.Seiban != plan.Seiban || this.referenceEntry.BranchStart != plan.BranchStart)) {
        dataGridViewCell.Style.BackColor = this.conflictBackColor;
        dataGridViewCell.Style.ForeColor = this.conflictForeColor;
      }
      else {
        dataGridViewCell.Style.BackColor = plan.BkColor;
      }

      // With allowTimeSpread on and VMKouki positive, the VMKouki counted columns left of the
      // plan's column are widened, tagged with the same plan and filled with "---". They use the
      // same GetCDays skipping as AddSpreadValues, but start at offset 1. Because these cells
      // carry a Tag and a Value, the row lookups treat them as occupied.
      if (this.allowTimeSpread && plan.VMKouki > 0) {
        int spreadDays = plan.VMKouki;
        int workDay = 1;
        int offset = 1;
        int baseColumn = column;
        while (workDay <= spreadDays) {
          if (AppStartup.Ui.GetCDays(plan.CaleN, plan.PVPos - offset) != 0m) {
            if (grid == this.VendorGrid && baseColumn - offset >= this.VendorStartColumn || grid == this.BumoGrid && baseColumn - offset >= this.BumoStartColumn) {
              grid.Columns[baseColumn - offset].Width = columnWidth;
              dataGridViewCell = grid[baseColumn - offset, plan.RowY];
              dataGridViewCell.Tag = plan;
              dataGridViewCell.Value = "---";
              if (hasReference && (this.referenceEntry.Seiban != plan.Seiban || this.referenceEntry.BranchStart != plan.BranchStart)) {
                dataGridViewCell.Style.BackColor = this.conflictBackColor;
                dataGridViewCell.Style.ForeColor = this.conflictForeColor;
              }
              else {
                dataGridViewCell.Style.BackColor = plan.BkColor;
              }
            }
            workDay++;
          }
          offset++;
        }
      }

      // The summary row is the first row at or below RowY whose row Tag is "P"; if none is found,
      // summaryRow stays 0.
      int summaryRow = 0;
      if ((addAmounts | assignPosition)) {
        for (int i = plan.RowY; i < grid.RowCount; i++) {
          if (AppStartup.Ui.ConvS(grid.Rows[i].Tag, false) == "P") {
            summaryRow = i;
            break;
          }
        }

        if (addAmounts) {
          this.AddSpreadValues(plan, 1, grid, column, summaryRow);
          // When PVPos is below ShiftColumnLimit and SkipOkure is off, VMTime / TimeUnit is also
          // added at summaryColumn (BumoColumnBase or VendorColumnBase) of the same total array
          // and written to the row above the summary row.
          if (plan.PVPos < ShiftColumnLimit && !SkipOkure) {
            if (grid == this.BumoGrid) {
              var delayTime = plan.VMTime / this.TimeUnit;
              this.bumoAmounts[plan.Bumo][summaryColumn] = this.bumoAmounts[plan.Bumo][summaryColumn] + delayTime;
              grid.SetGrid(summaryColumn, summaryRow - 1, AppStartup.Ui.Tf45(this.bumoAmounts[plan.Bumo][summaryColumn]));
            }
            else {
              var delayTime = plan.VMTime / this.TimeUnit;
              this.vendorAmounts[plan.Vendor][summaryColumn] = this.vendorAmounts[plan.Vendor][summaryColumn] + delayTime;
              grid.SetGrid(summaryColumn, summaryRow - 1, AppStartup.Ui.Tf45(this.vendorAmounts[plan.Vendor][summaryColumn]));
            }
          }
        }

        // With assignPosition set, the plan takes its vendor, or its bumo and next bumo, from the
        // summary row's key columns and its NDate from the column, so a plan placed into another
        // row or column is re-keyed to match where it sits.
        if (assignPosition) {
          if (grid == this.VendorGrid) {
            plan.Vendor = grid.GetGridStr(this.gridRowIndexSummary, summaryRow);
          }
          else {
            plan.Bumo = grid.GetGridStr(this.bumoColumn, summaryRow);
            plan.NextBumo = grid.GetGridStr(this.nextBumoColumn, summaryRow);
          }

          plan.NDate = AppStartup.Ui.GetDate(column - dayOffset + 1);
        }
      }

      return true;
    }

    /// <summary>
    /// Returns the first BumoGrid row whose bumo and next-bumo columns both equal the arguments, or
    /// -1 when there is none. Unlike FindVendorRow, it does not require the row Tag to be "P".
    /// </summary>
    private int FindBumoRow(string bumo, string nextBumo) {
      int result = -1;
      for (int i = 0; i < this.BumoGrid.RowCount; i++) {
        if (this.BumoGrid[this.bumoColumn, i].Value != null && this.BumoGrid.GetGridStr(this.bumoColumn, i) == bumo && this.BumoGrid.GetGridStr(this.nextBumoColumn, i) == nextBumo) {
          result = i;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Finds where plan goes on BumoGrid and sets plan.RowY as a side effect. It returns the key
    /// row negated when ColB lies outside the date columns, -999 when the plan already occupies a
    /// cell in ColB at or above the key row, and the key row otherwise. InsertPlanRow treats any
    /// negative result as a signal not to place the plan.
    /// </summary>
    private int GetBumoRowIndex(PlanItem plan) {
      int bumoRow = this.FindBumoRow(plan.Bumo, plan.NextBumo);
      if (plan.ColB < this.BumoStartColumn || plan.ColB >= this.BumoGrid.Columns.Count)
        return -bumoRow;
      // Scans upward from the key row in column ColB, and the first empty cell becomes RowY. If
      // every cell up to row 0 is filled, RowY keeps its previous value.
      for (int i = 0; i < this.BumoGrid.RowCount; i++) {
        if (bumoRow - i >= 0) {
          if (this.BumoGrid[plan.ColB, bumoRow - i].Tag is PlanItem && (PlanItem)this.BumoGrid[plan.ColB, bumoRow - i].Tag == plan)
            return -999;
          if (this.BumoGrid[plan.ColB, bumoRow - i].Value == null || this.BumoGrid[plan.ColB, bumoRow - i].Value.ToString() == "") {
            plan.RowY = bumoRow - i;
            break;
          }
        }
      }

      // For a spread plan, each counted column left of ColB is scanned upward from RowY for its
      // first empty cell, and RowY is lowered to the smallest such row, so the main cell and the
      // "---" cells sit in one row. Example: RowY 8, with one spread column filled at rows 8 and 7
      // but empty at 6, gives RowY 6.
      if (this.allowTimeSpread && plan.VMKouki > 0) {
        int column = -1;
        DoubleBufferedControl grid = this.BumoGrid;
        if (grid == this.BumoGrid) {
          column = plan.ColB;
          if (column < this.BumoStartColumn)
            return bumoRow;
        }
        else {
          column = plan.ColV;
          if (column < this.VendorStartColumn)
            return bumoRow;
        }

        if (column >= grid.ColumnCount || plan.RowY < 0)
          return bumoRow;
        int spreadDays = plan.VMKouki;
        int workDay = 1;
        int offset = 1;
        int baseColumn = column;
        int startRow = 0;
        int topRow = plan.RowY;
        while (workDay <= spreadDays) {
          if (AppStartup.Ui.GetCDays(plan.CaleN, plan.PVPos - offset) != 0m) {
            if (grid == this.VendorGrid && baseColumn - offset >= this.VendorStartColumn || grid == this.BumoGrid && baseColumn - offset >= this.BumoStartColumn) {
              startRow = plan.RowY;
              for (int j = 0; j < startRow + 1; j++) {
                // This checks BumoGrid, whichever grid is active.
                if (this.BumoGrid[baseColumn - offset, startRow - j].Value == null || this.BumoGrid[baseColumn - offset, startRow - j].Value.ToString() == "") {
                  topRow = AppStartup.Ui.Small(topRow, startRow - j);
                  break;
                }
              }
            }
            workDay++;
          }
          offset++;
        }
        plan.RowY = AppStartup.Ui.Small(plan.RowY, topRow);
      }

      return bumoRow;
    }

    /// <summary>
    /// Works like FindBumoRow, but is keyed on the gridRowIndexSummary column only, and the row
    /// must also be tagged "P".
    /// </summary>
    private int FindVendorRow(string vendor) {
      int result = -1;
      for (int i = 0; i < this.VendorGrid.RowCount; i++) {
        if (this.VendorGrid[this.gridRowIndexSummary, i].Value != null && this.VendorGrid.GetGridStr(this.gridRowIndexSummary, i) == vendor && AppStartup.Ui.ConvS(this.VendorGrid.Rows[i].Tag, false) == "P") {
          result = i;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Vendor counterpart of GetBumoRowIndex, with the same return codes and the same RowY update.
    /// The upward scan covers rows vendorRow down to 0, so a vendorRow of -1 scans nothing.
    /// </summary>
    private int GetVendorRowIndex(PlanItem plan) {
      int vendorRow = this.FindVendorRow(plan.Vendor);
      if (plan.ColV < this.VendorStartColumn || plan.ColV >= this.VendorGrid.Columns.Count)
        return -vendorRow;
      for (int i = 0; i < vendorRow + 1; i++) {
        if (this.VendorGrid[plan.ColV, vendorRow - i].Tag is PlanItem && (PlanItem)this.VendorGrid[plan.ColV, vendorRow - i].Tag == plan)
          return -999;
        if (this.VendorGrid[plan.ColV, vendorRow - i].Value == null || this.VendorGrid[plan.ColV, vendorRow - i].Value.ToString() == "") {
          plan.RowY = vendorRow - i;
          break;
        }
      }

      // Applies the same RowY lowering for spread plans as GetBumoRowIndex, checked against
      // VendorGrid cells.
      if (this.allowTimeSpread && plan.VMKouki > 0) {
        int column = -1;
        DoubleBufferedControl grid = this.VendorGrid;
        if (grid == this.BumoGrid) {
          column = plan.ColB;
          if (column < this.BumoStartColumn)
            return vendorRow;
        }
        else {
          column = plan.ColV;
          if (column < this.VendorStartColumn)
            return vendorRow;
        }

        if (column >= grid.ColumnCount || plan.RowY < 0)
          return vendorRow;
        int spreadDays = plan.VMKouki;
        int workDay = 1;
        int offset = 1;
        int baseColumn = column;
        int startRow = 0;
        int topRow = plan.RowY;
        while (workDay <= spreadDays) {
          if (AppStartup.Ui.GetCDays(plan.CaleN, plan.PVPos - offset) != 0m) {
            if (grid == this.VendorGrid && baseColumn - offset >= this.VendorStartColumn || grid == this.BumoGrid && baseColumn - offset >= this.BumoStartColumn) {
              startRow = plan.RowY;
              for (int j = 0; j < startRow + 1; j++) {
                if (this.VendorGrid[baseColumn - offset, startRow - j].Value == null || this.VendorGrid[baseColumn - offset, startRow - j].Value.ToString() == "") {
                  topRow = AppStartup.Ui.Small(topRow, startRow - j);
                  break;
                }
              }
            }
            workDay++;
          }
          offset++;
        }
        plan.RowY = AppStartup.Ui.Small(plan.RowY, topRow);
      }

      return vendorRow;
    }

    /// <summary>
    /// Returns the plan's cell on CurrentGrid, bCell or vCell. When that cell belongs to another
    /// grid, the caller's plan variable is set to null through ref and null is returned, so callers
    /// must check both. A cell that is not Visible is replaced by CurrentGrid.CurrentCell.
    /// </summary>
    private DataGridViewCell GetTargetCell(ref PlanItem plan) {
      DataGridViewCell dataGridViewCell;

      if (this.CurrentGrid == this.BumoGrid)
        dataGridViewCell = plan.bCell;
      else
        dataGridViewCell = plan.vCell;
      if (dataGridViewCell.DataGridView != this.CurrentGrid) {
        plan = null;
        return null;
      }

      if (!dataGridViewCell.Visible)
        dataGridViewCell = this.CurrentGrid.CurrentCell;
      return dataGridViewCell;
    }

    /// <summary>
    /// Frees row in column by moving cells upward. It looks upward from row for the nearest cell
    /// with no Tag, checking rows above 0 only. It then copies each filled cell from freeRow + 1
    /// through row one place up, with value, colours, tooltip and plan link, and updates each moved
    /// plan's RowY and cell. Example: row 5 with free row 2 moves rows 3, 4 and 5 to 2, 3 and 4,
    /// then clears 5. Returns freeRow; when no free cell is found, it returns row and only clears
    /// it.
    /// </summary>
    private int ShiftCellsDown(EnhancedGrid grid, int column, int row) {
      int freeRow = row;
      for (int i = row; i > 0; i--) {
        if (grid[column, i].Tag == null) {
          freeRow = i;
          break;
        }
      }

      for (int j = freeRow; j < row; j++) {
        if (AlneNix.TextExtensions.isNotNull(grid[column, j + 1].Value)) {
          DataGridViewCell dataGridViewCell = grid[column, j];
          DataGridViewCell dataGridViewCell2 = grid[column, j + 1];
          PlanItem movedPlan = (PlanItem)dataGridViewCell2.Tag;
          movedPlan.RowY = j;
          if (grid == this.VendorGrid)
            movedPlan.vCell = dataGridViewCell;
          else
            movedPlan.bCell = dataGridViewCell;
          dataGridViewCell.Tag = movedPlan;
          dataGridViewCell.Value = dataGridViewCell2.Value;
          dataGridViewCell.Style.BackColor = dataGridViewCell2.Style.BackColor;
          dataGridViewCell.Style.ForeColor = dataGridViewCell2.Style.ForeColor;
          dataGridViewCell.ToolTipText = dataGridViewCell2.ToolTipText;
        }
      }

      grid[column, row].Value = null;
      grid[column, row].Tag = null;
      return freeRow;
    }

    /// <summary>
    /// Places one plan on grid; BumoGrid skips plans with KbanNo above zero. A negative result from
    /// the row lookup, including -999 for a plan already present, stops here. When insertRow is
    /// given, ShiftCellsDown moves cells up at that position and the plan is put at insertRow.
    /// Otherwise the RowY chosen by the lookup is used.
    /// </summary>
    private void InsertPlanRow(EnhancedGrid grid, PlanItem plan, bool addAmounts, bool assignPosition, int insertRow = -1) {
      int row = -1;
      int column = -1;
      string key = "";
      string nextKey = "";
      if (grid == this.BumoGrid) {
        if (plan.KbanNo > 0)
          return;
        column = plan.ColB;
        key = plan.Bumo;
        nextKey = plan.NextBumo;
        row = this.GetBumoRowIndex(plan);
      }
      else {
        column = plan.ColV;
        key = plan.Vendor;
        row = this.GetVendorRowIndex(plan);
      }

      if (row >= 0) {
        if (insertRow >= 0) {
          row = this.ShiftCellsDown(grid, column, insertRow);
          plan.RowY = insertRow;
        }
        else {
          row = plan.RowY;
        }

        if (this.FormatPlanCell(grid, plan, addAmounts, assignPosition)) {
          // If FormatPlanCell placed the plan and row is 0 or directly below a "P" summary row, a
          // new row tagged "key,nextKey" is inserted at row. On VendorGrid nextKey is empty,
          // giving "vendor,". When insertRow was given, row here is the free row returned by
          // ShiftCellsDown.
          if (row == 0 || AppStartup.Ui.ConvS(grid.Rows[row - 1].Tag, false) == "P") {
            grid.Rows.Insert(row, 1);
            grid.Rows[row].Tag = key + "," + nextKey;
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds BumoGrid content and totals, returning right after Err.Begin when the grid has one
    /// row or fewer. bumoAmounts gets one zeroed decimal array per distinct bumo-column text, sized
    /// to the column count so it is indexed by grid column. Rows that share a bumo but differ in
    /// next bumo therefore share an array.
    /// </summary>
    private void RebuildBumoGrid() {
      try {
        Err.Begin(MessageTranslator.TransMsg(30711));
        if (this.BumoGrid.RowCount <= 1)
          return;
        this.bumoAmounts.Clear();
        for (int i = 0; i < this.BumoGrid.RowCount; i++) {
          if (!this.bumoAmounts.ContainsKey(AppStartup.Ui.ConvS(this.BumoGrid[this.bumoColumn, i].Value, false).ToString()))
            this.bumoAmounts.Add(AppStartup.Ui.ConvS(this.BumoGrid[this.bumoColumn, i].Value, false).ToString(), new decimal[this.BumoGrid.Columns.Count]);
        }

        this.DispToday();
        // Columns from index 4 to the second-to-last get the highlight width when their header is
        // red and the normal width otherwise.
        for (int j = 4; j < this.BumoGrid.ColumnCount - 1; j++) {
          this.isSettingWidth = true;
          if (this.BumoGrid.Columns[j].HeaderCell.Style.BackColor == Color.Red)
            this.BumoGrid.Columns[j].Width = this.highlightColumnWidth;
          else
            this.BumoGrid.Columns[j].Width = this.normalColumnWidth;
        }

        // Every filtered plan is inserted with totals added and without re-keying. Each plan's row
        // depends on cells already filled by earlier plans, since the row lookup skips occupied
        // cells.
        foreach (var element in PlanItem.Plans.CNList) {
          var plan = element.Value;
          if (PassesDesFilter(plan))
            InsertPlanRow(this.BumoGrid, plan, true, false);
        }

        // Delay times from OkureListB are then added at BumoColumnBase in the row just above the
        // first row matching bumo and next bumo. A match at row 0 has no row above and is skipped.
        int row = -1;
        foreach (BumoLink delay in PlanItem.Plans.OkureListB) {
          row = -1;
          for (int k = 0; k < this.BumoGrid.RowCount; k++) {
            if (this.BumoGrid[this.bumoColumn, k].Value != null && this.BumoGrid.GetGridStr(this.bumoColumn, k) == delay.Bumo && this.BumoGrid.GetGridStr(this.nextBumoColumn, k) == delay.NextBumo) {
              row = k;
              break;
            }
          }

          if (row > 0)
            this.BumoGrid.SetGrid(this.BumoColumnBase, row - 1, this.BumoGrid.GetGridDcm(this.BumoColumnBase, row - 1) + delay.Time);
        }

        // Err.End is reached only when nothing threw; otherwise Err.Show reports the exception,
        // and CurrentCell, IsLoaded and isSettingWidth are left unchanged.
        this.BumoGrid.CurrentCell = null;
        this.IsLoaded = false;
        this.isSettingWidth = false;

        Err.End(MessageTranslator.TransMsg(30711));
      }
      catch (Exception ex) {
        Err.Show(MessageTranslator.TransMsg(30711), ex, 0);
      }
    }

    /// <summary>
    /// Vendor counterpart of RebuildBumoGrid, run only when Opt.BumoGant is set. It keys totals on
    /// the gridRowIndexSummary column and starts widths at column 3. It inserts only plans whose
    /// Vendor passes isNotNullBumo and the filter, adds OkureListV times matched on vendor alone,
    /// and resets IsReady.
    /// </summary>
    private void RebuildVendorGrid() {
      try {
        if (!AppStartup.Opt.BumoGant)
          return;
        Err.Begin(MessageTranslator.TransMsg(30712));
        if (this.VendorGrid.RowCount <= 1)
          return;
        this.vendorAmounts.Clear();
        for (int i = 0; i < this.VendorGrid.RowCount; i++) {
          if (!this.vendorAmounts.ContainsKey(AppStartup.Ui.ConvS(this.VendorGrid[this.gridRowIndexSummary, i].Value, false).ToString()))
            this.vendorAmounts.Add(AppStartup.Ui.ConvS(this.VendorGrid[this.gridRowIndexSummary, i].Value, false).ToString(), new decimal[this.VendorGrid.Columns.Count]);
        }

        this.DispToday();
        for (int j = 3; j < this.VendorGrid.ColumnCount - 1; j++) {
          this.isSettingWidth = true;
          if (this.VendorGrid.Columns[j].HeaderCell.Style.BackColor == Color.Red)
            this.VendorGrid.Columns[j].Width = this.highlightColumnWidth;
          else
            this.VendorGrid.Columns[j].Width = this.normalColumnWidth;
        }

        foreach (var element in PlanItem.Plans.CNList) {
          var plan = element.Value;
          if ((TextExtensions.isNotNullBumo(plan.Vendor) && PassesDesFilter(plan)))
            InsertPlanRow(this.VendorGrid, plan, true, false);
        }

        int row = -1;
        foreach (VendorLink delay in PlanItem.Plans.OkureListV) {
          row = -1;
          for (int k = 0; k < this.VendorGrid.RowCount; k++) {
            if (this.VendorGrid[this.gridRowIndexSummary, k].Value != null && this.VendorGrid.GetGridStr(this.gridRowIndexSummary, k) == delay.Vendor) {
              row = k;
              break;
            }
          }

          if (row > 0)
            this.VendorGrid.SetGrid(this.VendorColumnBase, row - 1, this.VendorGrid.GetGridDcm(this.VendorColumnBase, row - 1) + delay.Time);
        }

        this.VendorGrid.CurrentCell = null;
        this.IsReady = false;
        this.isSettingWidth = false;

        Err.End(MessageTranslator.TransMsg(30712));
      }
      catch (Exception ex) {
        Err.Show(MessageTranslator.TransMsg(30712), ex, 0);
      }

      // In DevelopMode each row's index is written into VendorColumnBase, replacing any total
      // there. This runs after the try completes or after an exception is reported, but not after
      // the early returns inside the try.
      if (AppGlobals.DevelopMode) {
        for (int l = 0; l < this.VendorGrid.RowCount; l++) {
          this.VendorGrid[this.VendorColumnBase, l].Value = l;
        }
      }
    }

    /// <summary>
    /// When Opt.Koutei is set, loads the plan's child records from the database and builds a
    /// PlanItem for each. It links them into a chain from plan, registers them, and stores them in
    /// plan.KoutPlanList.
    /// </summary>
    private void LoadPlanChildren(PlanItem plan, bool insertIntoGrid = false) {
      if (!AppStartup.Opt.Koutei)
        return;
      SlipTable slipTable = new SlipTable();
      // Slip rows are left-joined to the work table, so rows with an unmatched work code are still
      // returned, and joined to the head, item and sect tables. With DispNoZan set, only rows with
      // KVOL above TJITU are kept.
      string fromClause = "from " + AppStartup.SlipTbl + " s left join " + AppStartup.WorkTbl + " w on w.WCODE=s.WCODE," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i," + AppStartup.SectTbl + " c";
      string remainFilter = "";
      if (AppStartup.Network.DispNoZan)
        remainFilter = " and s.KVOL>s.TJITU";
      // Children share the plan's POrder, quoted by MojiIns, and its PBranch, and have KBAN above
      // 0. ExtraWhere is placed directly before this condition, so a non-empty ExtraWhere must end
      // with a connective that joins to it.
      string condition = " s.PORDER=" + Database.MojiIns(plan.POrder) + " and s.PEDA=" + plan.PBranch + " and KBAN>0 and h.CODE=s.CODE and i.CODE=s.CODE and i.BUMO=s.BUMO and c.BUMO=s.VENDOR" + remainFilter;
      PlanRegistry.MakeRowInf makeRowInf = default(PlanRegistry.MakeRowInf);
      // Records come in descending KBAN order, which sets the order of the chain built below. If
      // the query fails, nothing is changed and KoutPlanList keeps its value.
      if (!slipTable.GetSQL("select s.PORDER,s.PEDA,s.KBAN,s.JCODE,s.WCODE,w.WNAME,s.CODE,s.BUMO,s.NEXTBUMO,s.VENDOR,s.KVOL,s.TJITU,s.TJITUM,s.DDATE,s.PDATE,s.NDATE,s.ODATE,s.DTIME,s.STIME,s.LINKSLIP,s.SEIBAN,s.BEDA,s.HVOL,h.NAME,h.DOSEIBAN,h.DOFUKUSUU,i.PKET,c.DESNAME,c.POWER,c.BNAME,c.CALEN,c.CALEPOWERN,c.SORTORDER,c.GKU,w.LEAD \r\n" + fromClause + " where " + this.ExtraWhere + condition + " order by s.KBAN desc"))
        return;
      List<PlanItem> list = new List<PlanItem>();
      PlanItem previous = plan;
      // When ExtraWhere is set and returns fewer rows than the same query without it, IsLoadingAll
      // is cleared.
      if (TextExtensions.isNotNull(this.ExtraWhere) && slipTable.RecordCount != Database.GetInt("select count(*) " + fromClause + " where " + condition))
        this.IsLoadingAll = false;
      do {
        // RowsListV gets one entry per sort order and vendor, keyed by the six-digit padded sort
        // order followed by the vendor, so a repeated key adds nothing.
        string sortKey = this.PadSortOrder(slipTable.SortOrder);
        if (!PlanItem.Plans.RowsListV.ContainsKey(sortKey + slipTable.Vendor)) {
          makeRowInf.Bumo = slipTable.Vendor;
          makeRowInf.NextBumo = "";
          makeRowInf.BName = slipTable.BName;
          makeRowInf.Level = slipTable.GakuCode;
          makeRowInf.DesName = slipTable.DesName;
          makeRowInf.Power = slipTable.Power;
          makeRowInf.CaleN = this.CheckCaleN(makeRowInf.Bumo, slipTable.CaleN);
          makeRowInf.CalePowerN = this.CheckCalePowerN(makeRowInf.Bumo, slipTable.CalePowerN);
          makeRowInf.SortOrder = slipTable.SortOrder;
          PlanItem.Plans.RowsListV.Add(sortKey + slipTable.Vendor, makeRowInf);
        }

        // The child takes code and name from plan and the rest from the current record. Bumo,
        // next-bumo and vendor names are looked up per record.
        PlanItem child = new PlanItem(AlneNix.WhoType.KJob, plan.Code, plan.Name, slipTable.Bumo, Database.GetBumoName(slipTable.Bumo), slipTable.NextBumo, Database.GetBumoName(slipTable.NextBumo), slipTable.Vendor, Database.GetBumoName(slipTable.Vendor), slipTable.DDate, slipTable.PDate, slipTable.NDate, slipTable.KeyVolume, slipTable.PieceDigits);
        child.SetKubu(slipTable.DoSeiban, slipTable.DoMultiplicity);
        if (slipTable.DoSeiban != 0)
          child.SetSeiban(slipTable.Seiban, slipTable.BEda, slipTable.HVolume);
        child.SetTime(slipTable.Lead, slipTable.DTime, slipTable.STime, slipTable.CaleN, ref this.TimeFlag, slipTable.KeyVolume <= slipTable.ActualQuantity);
        child.SetSlipInfo(slipTable.POrder, slipTable.ProcessBranch, slipTable.BatchNumber, slipTable.JCode, slipTable.WCode, slipTable.WName, slipTable.ODate, slipTable.ActualQuantity, slipTable.ActualQuantityM, slipTable.LinkSlip);
        child.BkColor = plan.BkColor;
        child.DesName = DesNameType.Shousai;
        // Each child is added through AddMaePlan to the item created before it (plan, for the
        // first record) and receives that item through AddAtoPlan. This forms a chain: plan, then
        // the highest KBAN, then the next lower KBAN, and so on.
        previous.AddMaePlan(child);
        child.AddAtoPlan(previous);
        list.Add(child);
        PlanItem.Plans.AddCN(child);
        previous = child;
        // With insertIntoGrid set, each child is placed on CurrentGrid with totals added and is
        // re-keyed from its summary row.
        if (insertIntoGrid)
          this.InsertPlanRow(this.CurrentGrid, child, true, true);
      } while (slipTable.Next());
      plan.KoutPlanList = list;
    }

    /// <summary>
    /// Left-pads the sort order with zeros to six characters, so string keys sort in numeric order:
    /// 42 becomes "000042". Longer values are returned unchanged.
    /// </summary>
    private string PadSortOrder(int sortOrder) {
      string text = sortOrder.ToString();
      for (int i = text.Length; i < 6; i++) {
        text = "0" + text;
      }

      return text;
    }
  }
}

/*
 * Runs the parts-explosion (MRP) calculation from this form and guards the edits made on its grid.
 * RunMrpClick uses UpdatePlantHint to decide whether plan data must be cleared first, empties the
 * slip tables, runs MrpPlanner.DoFMRP and can save the journal text to a file. TX00_KeyDown maps
 * keys to the form's buttons, zeroes PV cells and shifts SKAKU, using CanShiftKaku and the shared
 * seikCache. EachCheckUpdateRecord stamps the XSEIK change time and mirrors SKUBU=15 quantities
 * into order records, validated by SeibanKVolNDateChk. It sets isSaving so that
 * EachCheckAfterCommit reloads the grid once the commit is done.
 */
using Microsoft.Win32;
using ClosedXML.Excel;
using Oracle.ManagedDataAccess.Client;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Annotations;
using NonMailNet;
using System;
using System.Runtime.Serialization.Json;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.Odbc;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using HtmlAgilityPack;

namespace OrderEntry {
/// <summary>
/// フォーム：部品展開
/// </summary>
public partial class MrpForm : DataEntryForm {
    /// <summary>
    /// 編成計画クリアボタンの状態設定
    /// </summary>
    /// <returns>クリアが必要ならTrue</returns>
    bool UpdatePlantHint() {
        // Only the plant-set branch can return true, and only when the FMRP data has not yet been
        // cleared. RunMrpClick then asks the user and clears the data before the calculation.
        bool needsClear = false;
        string hint = "";
        // With a plant ID, the label shows whether the FMRP data is already cleared (red text) or
        // still needs clearing. The hint is copied to every control in NEfMRPGroup.
        if (AlneNix.TextExtensions.isNotNull(SystemSettings.PlantID)) {
            if (SystemSettings.ClearedFMRPData) {
                StatusLabel.Text = AlneNix.MessageTranslator.TransMsg(39016);
                hint = AlneNix.MessageTranslator.TransMsg(39017) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39018);
                StatusLabel.ForeColor = Color.Red;
            } else {
                StatusLabel.Text = AlneNix.MessageTranslator.TransMsg(39019);
                hint = AlneNix.MessageTranslator.TransMsg(39020) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39021);
                needsClear = true;
                StatusLabel.ForeColor = SystemColors.ControlText;
            }
            StatusLabel.Enabled = true;
            SetHint((Control)StatusLabel, hint);
            SetHintAll(NEfMRPGroup, hint);
        } else {
            // Without a plant ID the label is disabled and the group's hints are emptied, so no
            // clear is ever requested.
            StatusLabel.Text = AlneNix.MessageTranslator.TransMsg(39022);
            hint = AlneNix.MessageTranslator.TransMsg(39023);
            SetHint((Control)StatusLabel, hint);
            SetHintAll(NEfMRPGroup, "");
            StatusLabel.Enabled = false;
            StatusLabel.ForeColor = SystemColors.ControlText;
        }
        return needsClear;
    }
    /// <summary>
    /// FMRPを開始します
    /// </summary>
    void RunMrpClick(object sender, EventArgs e) {
        // BeginF here is paired with EndF in the finally block, so every early return and every
        // exception still ends the error-frame bracket.
        try {
            SharedState.ErrF.BeginF();
            if (ReadOnlyState) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38133));
                return;
            }
            MrpPlanner planner = null;
            // Calling UpdatePlantHint also refreshes the status label before the run. The planner
            // is created at this point only when a clear is needed, and the same instance is
            // reused for DoFMRP below.
            if (UpdatePlantHint()) {
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(39024) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39025))) {
                    return;
                }
                if (planner == null) {
                    planner = new MrpPlanner();
                }
                planner.SeikClear(false, true);
            }
            // Built from the panel's stop-condition fields, it tells DoFMRP the part where the
            // explosion ends.
            AlneNix.TItemMemoryRc stopItem;//終了部品
            int mrpResult, firstColumn;
            bool replan = false;
            // A replan has to be confirmed separately. Declining cancels the whole run before
            // anything is deleted.
            replan = ReplanCheck.Checked;
            if (replan && !UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(21377) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30893))) {
                return;
            }
            //伝票テーブル数を確認する。
            if (0 < SqlHelper.GetInt("select Count(DID) from " + AlneNix.AppStartup.DenpTbl)) {
                string message = "";
                if (SystemSettings.DeleteDenpHtmp) {
                    message = AlneNix.MessageTranslator.TransMsg(29787) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30894) + "\r\n" + AlneNix.MessageTranslator.TransMsg(31604);
                } else {
                    message = AlneNix.MessageTranslator.TransMsg(33837);
                }
                if (UiMessages.MsgDlg(message + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(33838))) {
                    SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.DenpTbl);
                    SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.HTmpTbl);
                } else {
                    return;
                }
            }
            AlneNix.AppStartup.Counter.Start("Preparing Calculation", 10, "", true);
            PnlMrp.BtnDo.Enabled = false;
            // The first visible scrolling column is saved so that SetDispColumn can put the
            // horizontal scroll back after Redisplay rebuilds the grid.
            firstColumn = MainDh.Grid.FirstDisplayedScrollingColumnIndex;
            ClickInvoker.GridState(MainDh);
            BtnParent.Checked = false;
            //表示ボタン最新化
            this.RefreshTodayColumn();
            stopItem = new AlneNix.TItemMemoryRc();
            stopItem.Code = NEStopCode._StrVal;
            stopItem.Bumo = NEStopBumo._StrVal;
            stopItem.ParentFlag = UiMessages.ConvI(NEStopOyak._StrVal);
            // A blank stop fix level falls back to 99, so the stop item gets a numeric level even
            // when the field is empty.
            if (AlneNix.TextExtensions.isNotNull(NEStopFixLevel._StrVal)) {
                stopItem.FixLevel = UiMessages.ConvI(NEStopFixLevel._StrVal);
            } else {
                stopItem.FixLevel = 99;
            }
            // Outside development or debug mode, every other form must close first. If
            // CloseAllFormEx refuses, the run is abandoned.
            if (!(AlneNix.AppStartup.Network.DevelopMode == true || AlneNix.AppStartup.Network.DebugMode == true) && !ClickInvoker.CloseAllFormEx(this, true, true, true)) {
                return;
            }
            // While KeyCancel is true, TX00_KeyDown returns at once, so no key can trigger grid
            // edits or buttons during the calculation. It is reset after Redisplay.
            KeyCancel = true;
            SqlHelper.TodayInputDate();
            if (ClickInvoker.Appeared(JournalView.Instance)) {
                ((Form)JournalView.Instance).Close();
            }
            CalcTimer.Start();
            if (planner == null) {
                planner = new MrpPlanner();
            }
            // The fix level comes from settings and the stop item from the panel. The flag passed
            // in is true when no plant ID is set. The result code comes back through mrpResult.
            planner.DoFMRP(SystemSettings.FixLevel, stopItem, out mrpResult, AlneNix.TextExtensions.isNull(SystemSettings.PlantID), false, replan);
            PnlMrp.Switch();
            CalcTimer.Stop();
            BtnParent.Checked = false;
            // In speed-test mode, the elapsed time from CalcTimer is logged together with the
            // debug text.
            if (AlneNix.AppStartup.Network.SpeedTestMode) {
                AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(30896) + "\t" + DebEdit.Text + "\r\n" + CalcTimer.Str);
            }
            Redisplay(0);
            KeyCancel = false;
            MainDh.Grid.SetDispColumn(firstColumn);
            // The journal is written only when journal output is on. It is then shown in the
            // journal view, unless speed-test mode shows the log view instead.
            if (AlneNix.AppGlobals.OutPutJournal) {
                planner.WriteToEditor_New();
            }
            if (AlneNix.AppStartup.Network.SpeedTestMode) {
                ClickInvoker.ShowLogVw();
            } else if (AlneNix.AppGlobals.OutPutJournal) {
                ClickInvoker.FormShow(JournalView.ViewType, null, "", AlneNix.AppStartup.FileLib.fcXJrnlVw, MainForm2.Instance);
                //印刷オプションON時には、JRNLファイル自動生成を行う
                if (AlneNix.TextExtensions.isNotNull(JournalView.Instance.rtBox) && AlneNix.TextExtensions.isNotNull(SystemSettings.JrnlPrintDirectory)) {
                    // A trailing backslash is added when missing, so a directory such as C:\out
                    // becomes C:\out\ and the file is C:\out\JRNL.txt.
                    string directory = SystemSettings.JrnlPrintDirectory;
                    if (!directory.EndsWith("\\")) {
                        directory += "\\";
                    }
                    string extension = ".txt";//拡張子
                    string path = directory + "JRNL" + extension;
                    if (AlneNix.TextExtensions.isNotNull(SystemSettings.JrnlPrintDirectory) && Directory.Exists(directory)) {
                        // The file is overwritten (append is false) using the encoding configured
                        // for CSV printing.
                        using (StreamWriter writer = new StreamWriter(path, false, UiMessages.GetEncodingFromName(SystemSettings.PrintCSVFileEncode))) {
                            writer.WriteLine(JournalView.Instance.rtBox.Text);
                        }
                    }
                    // A configured directory that does not exist is only logged; no file is
                    // written and no error is shown.
                    if (AlneNix.TextExtensions.isNotNull(SystemSettings.JrnlPrintDirectory) && !Directory.Exists(directory)) {
                        AlneNix.AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(41218));
                    }
                }
            }
        } catch (Exception ex) {
            AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30897), ex);
        } finally {
            SharedState.ErrF.EndF();
        }
    }
    /// <summary>
    /// 全区分選択ボタンを一括Upする(選択解除)
    /// </summary>
    public void SKubuBtnAllUp() {
        // Unchecks every segment button on the bar, then refreshes the today column to match the
        // new selection.
        foreach (MacroButton button in BarSKubu.Items) {
            button.Checked = false;
        }
        this.RefreshTodayColumn();
    }
    /// <summary>
    /// Decides whether SKAKU may drop from toKaku to fromKaku. Each period in between is checked in
    /// the SKUBU=1 row for the same code, BUMO and NEXTBUMO, and any nonzero quantity blocks the
    /// change.
    /// </summary>
    bool CanShiftKaku(OrderGrid grid, string code, string bumo, string nextBumo, int fromKaku, int toKaku) {
        bool result = true;
        string column = "SKAKU";
        //マニュアル手配があるか戻行を調べるには、展開SQLをまず挿れ替える必要がある。
        if (seikCache.Code == null || seikCache.Code != code || seikCache.Bumo != bumo || seikCache.NextBumo != nextBumo || seikCache.SegmentCode2 != 1) {
            seikCache.GetSQL("select * from " + AlneNix.AppStartup.SeikTbl + " where CODE=" + SqlHelper.MojiIns(code) + " and BUMO=" + SqlHelper.MojiIns(bumo) + " and NEXTBUMO=" + SqlHelper.MojiIns(nextBumo) + " and SKUBU=1", false);
        }
        grid.GetGridInt(column);
        // When the cache holds no row for this code, the method returns true and the shift is
        // allowed.
        if (seikCache.Code == code) {
            // The key handler calls this with fromKaku one below toKaku, so only period toKaku is
            // tested. For example, SKAKU 5 moving to 4 checks PV5; a value of 0 there allows the
            // move.
            for (int i = fromKaku + 1; i <= toKaku; i++) {
                if ((i <= 0) || (seikCache.GetPV(i, false) != 0)) {
                    result = false;//0は上書き出来る
                    break;
                }
            }
        }
        return result;
    }
    public override void TX00_KeyDown(object sender, KeyEventArgs e) {
        // Set by RunMrpClick while the calculation runs.
        if (KeyCancel) {
            return;
        }
        //スクロールキーが押されているか保持
        base.UpDownKeyPressed = AlneNix.TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up, Keys.Next, Keys.Prior);
        // The main-button key runs the panel's Do button when the MRP panel is open, and otherwise
        // the MRP button that opens it.
        if (e.KeyCode == SystemSettings.KeyMainBtn) {
            if (PnlMrp.Visible) {
                ClickInvoker.ClickV(PnlMrp.BtnDo, ref e);
            } else {
                ClickInvoker.ClickV(BtnMrp, ref e);
            }
        } else if (e.KeyCode == Keys.Return && PnlMrp.Visible && base.ActiveControl != NEFixLevel && base.ActiveControl != NEStopCode && base.ActiveControl != NEStopBumo && base.ActiveControl != NEStopOyak && base.ActiveControl != NEStopFixLevel && base.ActiveControl != NEfMRPGroup) {
            base.Validate();
            ClickInvoker.ClickV(PnlMrp.BtnDo, ref e);
        } else if (e.KeyCode == SystemSettings.KeySubBtn) {
            ClickInvoker.ClickV(BtnMakeMeisai, ref e);
        } else if (e.KeyCode == SystemSettings.KeyOya) {
            ClickInvoker.ClickV(BtnParent, ref e);
        } else if (e.KeyCode == SystemSettings.KeyKu0) {
            ClickInvoker.ClickV(BtnKu0, ref e);
        } else if (e.KeyCode == SystemSettings.KeyKu3) {
            ClickInvoker.ClickV(BtnKu3, ref e);
        } else if (e.KeyCode == SystemSettings.KeyKu9) {
            ClickInvoker.ClickV(BtnKu9, ref e);
        } else if (e.KeyCode == SystemSettings.KeyZaik) {
            ClickInvoker.ClickV(BtnStock, ref e);
        } else if (e.KeyCode == Keys.Home) {
            ClickInvoker.ClickV(BtnToday, ref e);
        } else if (ActiveDh == MainDh) {
            OrderGrid grid = MainDh.Grid;
            // Backspace or Delete clears a PV cell to zero. This needs write permission on the
            // plan, focus on the grid, a current row, a column whose data property starts with
            // "PV", and a row of segment 0 or 13.
            if (grid.Focused && PermissionChecker.MyKengenRW(AlneNix.AppStartup.FileLib.fcPSeik) && AlneNix.TextExtensions.In(e.KeyCode, Keys.Back, Keys.Delete) && grid.CurrentRow != null && AlneNix.TextExtensions.Substr(grid.Columns[grid.CurrentCell.ColumnIndex].DataPropertyName, 0, 2) == "PV" && AlneNix.TextExtensions.In(grid.GetGridInt("SKUBU"), 0, 13)) {
                int pvIndex;
                // For a segment-13 row, the period number comes from the column name (PV7 gives
                // 7). Periods up to the confirmed period chosen from the segment-0 plan record
                // stay locked, so the key does nothing there.
                if (grid.GetGridInt("SKUBU") == 13 && int.TryParse(grid.Columns[grid.CurrentCell.ColumnIndex].DataPropertyName.Replace("PV", ""), out pvIndex)) {
                    //手動配列の部品はデータ上書き不可能に
                    AlneNix.TSeikRc seik;
                    seik = new AlneNix.TSeikRc();
                    if (SqlHelper.GetSeikRc(MainData.Code, MainData.Bumo, MainData.NextBumo, 0, ref seik, false, true)) {
                        int kaku = seik.SelectKaku(SqlHelper.GetKoteiM(MainData.Code, MainData.Bumo));
                        if (pvIndex <= kaku) {
                            return;
                        }
                    }
                }
                //NotWriteKobuhinがonの場合、FixLevelが設定範囲内の時のみ上書き可能にする
                if (SystemSettings.NotWriteKobuhin && grid.GetGridInt("SKUBU") == 0) {
                    int fixLevel = MainDh.Database.GetInt("FIXLEVEL");
                    if (fixLevel == 0 || SystemSettings.FixLevel == 0 || fixLevel > SystemSettings.FixLevel) {
                        return;
                    }
                }
                // Segment-0 rows with a nonzero DOSEIBAN cannot be cleared from here.
                if (MainDh.Database.GetInt("DOSEIBAN") != 0 && grid.GetGridInt("SKUBU") == 0) {
                    return;
                }
                grid.CurrentCell.Value = 0;
                e.Handled = true;
                // Besides setting the cell, the zero is sent to InpVal under the column's name so
                // that the menu layer gets the edit too.
                LegacyMenuManager.InpVal(grid.Columns[grid.CurrentCell.ColumnIndex].DataPropertyName, 0);
            } else if ((e.KeyCode == Keys.Right || e.KeyCode == Keys.Left) && e.Shift) {
                //SHIFT+左右キーが押された場合、SKAKUの増減処理を行う
                if (grid.Focused && grid.CurrentRow != null && grid.GetGridInt("SKUBU") == 0) {
                    int step = -1;//上書きカラムへの値増減値を保持する
                    if (e.KeyCode == Keys.Right) {
                        step = 1;
                    }
                    //上書き対象カラム
                    string column = "SKAKU";
                    if (step > 0 && grid.GetGridInt(column) >= AlneNix.AppGlobals.Maxb) {
                        e.Handled = true;
                        return;
                    }
                    // Lowering needs CanShiftKaku to confirm that the period being given up holds
                    // no quantity in the SKUBU=1 row.
                    if (step < 0) {
                        if (grid.GetGridInt(column) <= 0) {
                            e.Handled = true;
                            return;
                        }
                        if (!CanShiftKaku(grid, grid.GetGridStr("CODE", true), grid.GetGridStr("BUMO", true), grid.GetGridStr("NEXTBUMO", true), grid.GetGridInt(column) + step, grid.GetGridInt(column))) {
                            e.Handled = true;
                            return;
                        }
                    }
                    grid.SetGrid(column, grid.GetGridInt(column) + step);
                    // Calculated fields are refreshed for the current row only, because the range
                    // runs from its index up to index plus one.
                    On_CalcFields(grid, grid.CurrentRow.Index, grid.CurrentRow.Index + 1, grid.OwnerDh.Database);
                    e.Handled = true;
                }
            } else if (e.KeyCode == Keys.P && e.Alt && e.Control) {//ALT＋Ctrl＋P「部品展開確定デリート」
                // Ctrl+Alt+P deletes the confirmed explosion data through Seik0Clear. Only when
                // that returns true is the grid state saved, the data reloaded, the panels closed
                // and the view moved to today.
                MrpPlanner planner = new MrpPlanner();
                if (planner.Seik0Clear(this)) {
                    ClickInvoker.GridState(ActiveDh);
                    MainDh.GetSiboriData(true);
                    ClickInvoker.CloseAllPnl(this);
                    DispToday(false);
                }
                e.Handled = true;
            } else if (e.Control && e.KeyCode == Keys.T) {
                ClickInvoker.Click(BtnSeitenkai00, true);
            } else if (MainDh.Grid.CurrentCell == null || MainDh.Grid.CurrentCell.RowIndex < 1 || MainDh.Grid.CurrentCell.ColumnIndex <= GetSeikFixGridCol() || MainDh.Grid.CurrentCell.ColumnIndex > GetSeikFixGridCol() + AlneNix.AppGlobals.Maxb) {
                base.TX00_KeyDown(sender, e);
            }
        } else {
            base.TX00_KeyDown(sender, e);
        }
    }
    public override void TX00_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
        bool wasPressed;
        // The flag is read before it is cleared so that the release of a scroll key can be told
        // apart from the release of any other key.
        wasPressed = base.UpDownKeyPressed;
        if (AlneNix.TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up, Keys.Next, Keys.Prior)) {
            base.UpDownKeyPressed = false;
        }
        // Recalculates once when a scroll key is released after being pressed. Releasing other
        // keys leaves the flag and skips the recalculation.
        if ((wasPressed) && (!base.UpDownKeyPressed)) {
            MainDh.CallCalcFields();
        }
    }
    /// <summary>
    /// 伝票作成
    /// </summary>
    void ShowSiboriQuery(object sender, EventArgs e) {
        try {
            if (ReadOnlyState) {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38133));
                return;
            }
            // Nothing runs while a transaction is open. InTransChkNG is relied on to report that
            // case.
            if (SqlHelper.InTransChkNG()) {
                return;
            }
            // The grid state is saved for the main grid, and for the allocation panel's grid when
            // that panel is open, before the slip form is created.
            ClickInvoker.GridState(MainDh);
            if (ClickInvoker.Appeared(AllocationPanel.Current)) {
                ClickInvoker.GridState(AllocationPanel.Current.ActiveDh);
            }
            AlneNix.TResultRc[] results;
            // *FSeibanHikiateMakeSlip表示
            AlneNix.DialogButton button = UiMessages.InputQuery(AlneNix.AppGlobals.MySystemName, "", new AlneNix.DialogButton[]{ AlneNix.DialogButton.Jikkou, AlneNix.DialogButton.Set, AlneNix.DialogButton.Abort },
                "", AlneNix.MessageTranslator.TransMsg(30905) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30906), "",
                AlneNix.TIQType.Lbl, "", AlneNix.AppStartup.Pipeline.FSeibanHikiateMakeSlip.Title, SystemSettings.FSeibanHikiateMakeSlip,
                AlneNix.TIQType.Cbx, out results);
            FSeibanHikiateMakeSlip = results[1].Checked;
            // Run creates the slip form, loads it and makes the slips at once. closingBlocked is
            // set for the duration, and the main grid is reloaded afterwards.
            if (button == AlneNix.DialogButton.Jikkou) {
                //即時発注
                closingBlocked = true;
                ClickInvoker.FormCreate(MakeSlipForm.FormType, null, null);
                MakeSlipForm.Instance.DisplaySettings = SystemSettings;
                MakeSlipForm.Instance.PMakeSlip_Load(sender, e);
                MakeSlipForm.Instance.MakeDenp_BtnDo_Click(sender, e);
                closingBlocked = false;
                MainDh.GetSiboriData(true);
            } else if (button == AlneNix.DialogButton.Set) {
                ClickInvoker.FormCreate(MakeSlipForm.FormType, null, null);
                MakeSlipForm.Instance.DisplaySettings = SystemSettings;
                MakeSlipForm.Instance.SetDenpSiboriPanel(DenpPatternList);
                ClickInvoker.EnvPnlShow(MakeSlipForm.Instance.dPnlSibori, (Form)MainForm2.Instance);
                MakeSlipForm.Instance.SiboriHelper = MainDh;
                MakeSlipForm.Instance.dPnlSibori.SetFocus();
            }
        } catch (Exception ex) {
            AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30907), ex);
        }
    }

    /// <summary>
    /// デバッグボタン
    /// </summary>
    public override void On_DebBtn_Click(object sender, EventArgs e) {
        try {
            // Periods 1 to Maxb sit right after the fixed columns of the main grid. The sub grid's
            // period columns start after three fixed columns and exist only when the Heijyun
            // option is on.
            for (int i = 1; i <= AlneNix.AppGlobals.Maxb; i++) {
                //日付
                MainDh.Grid.Columns[i + GetSeikFixGridCol()].HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomRight;
                if (AlneNix.AppStartup.Opt.Heijyun) {
                    //日付
                    SubDh.Grid.Columns[i + 3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomRight;
                }
            }
        } catch (Exception ex) {
            AlneNix.AppStartup.Err.Show("●", ex);
        }
    }

    private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
        // Widths are handled only once the active grid has started raising events. The first
        // column after the fixed columns is passed as the start of the period columns.
        if (ActiveDh.StartEvent) {
            if (ActiveDh == MainDh) {
                ClickInvoker.SetWidth(MainDh, GetSeikFixGridCol() + 1, ref WdyWidth, ref HdyWidth, e, ref columnWidthSet);
            } else {
                ClickInvoker.SetWidth(SubDh, SubDh.FixCol + 1, ref WdyWidth, ref HdyWidth, e, ref columnWidthSet);
            }
            // Both widths are saved as "W,H" text in the network settings.
            AlneNix.AppStartup.Network.PSeikColumnWidth = WdyWidth.ToString() + "," + HdyWidth.ToString();
        }
    }

    public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {
        bool retB_rn = true;
        // Fields of the header editor are checked as order records in modify mode. The manager
        // objects are created on first use and then kept for later checks.
        if (editHeader != null && AllData == editHeader.Database) {
            if (eventCache == null) {
                eventCache = new AlneNix.AllocationManager(SystemSettings);
            }
            if (kengenChecker == null) {
                kengenChecker = new AlneNix.ReceManager(SystemSettings);
            }
            AlneNix.TReceRc receRc;//自社手配検査用受領レコード
            receRc = new AlneNix.TReceRc();
            retB_rn = eventCache.CheckSeib(AllData, AlneNix.TDMode.Modi, FName, FVal, SearchedRc, kengenChecker, ref ErrStr, ref itemMemory, ref receRc, true, new AlneNix.TSeibRc());
            // The search result is used for one check and then cleared, so a later check cannot
            // reuse a stale record.
            SearchedRc = null;
            return retB_rn;
        }
        if (mainState == null) {
            mainState = new AlneNix.SlipProcessor(SystemSettings);
        }
        // Every other record is checked as a plan row by the lazily created slip processor.
        return mainState.CheckSeik(AllData, FName, FVal, ref ErrStr);
    }
    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode) {
        // A save can happen while a scroll key is still held, so the flag is cleared to stop KeyUp
        // from recalculating after the save.
        UpDownKeyPressed = false;
        if (NewRecord == false) {
            // A change to any key column (CODE, BUMO, NEXTBUMO or segment) stamps the XSEIK
            // key-change time. Other updates and new records stamp only the value-change time with
            // the full row.
            if (Dh.Database.GetOrgVal("CODE", -1).ToString() != Dh.Database.Code ||
                Dh.Database.GetOrgVal("BUMO", -1).ToString() != Dh.Database.Bumo ||
                Dh.Database.GetOrgVal("NEXTBUMO", -1).ToString() != Dh.Database.NextBumo ||
                UiMessages.ConvI(Dh.Database.GetOrgVal("SKUBU", -1)) != Dh.Database.SegmentCode2) {
                CommonLib.WriteKeyChangedTime("XSEIK");
            } else {
                CommonLib.WriteValChangededTime("XSEIK", ((AlneNix.SeikTable)Dh.Database).All);
            }
        } else {
            CommonLib.WriteValChangededTime("XSEIK", ((AlneNix.SeikTable)Dh.Database).All);
        }
        //SKUBU=15のレコードの場合、その数量を製番データに反映する
        if (Dh == MainDh && Dh.Database.SegmentCode2 == 15 && AlneNix.TextExtensions.In(Dh.Database.DoSeiban, AlneNix.AppGlobals.bs_SeibanSet) && isLoading == false) {
            AlneNix.SeibanTable seiban = new AlneNix.SeibanTable();
            List<string> dates = new List<string>();
            // Collects the due dates from today on that already have order records for this code
            // and BUMO. A period with zero quantity is then still visited when a record exists for
            // it and may need deleting.
            if (seiban.GetSQL("select distinct NDATE from " + AlneNix.AppStartup.SeibTbl + " where CODE=" + SqlHelper.MojiIns(Dh.Database.Code) + " and BUMO=" + SqlHelper.MojiIns(Dh.Database.Bumo) + " and NDATE>=" + SqlHelper.MojiIns(AlneNix.AppGlobals.Today19S), false)) {
                do {
                    if (!dates.Contains(seiban.NDate)) {
                        dates.Add(seiban.NDate);
                    }
                } while (seiban.Next());
            }
            // Walks the periods from today's column to Maxb. A period is skipped only when its
            // quantity is 0 and no record exists on its date.
            for (int i = AlneNix.AppGlobals.TodayPoint; i <= AlneNix.AppGlobals.Maxb; i++) {
                if ((Dh.Database.GetPV(i, false) == 0) && (!dates.Contains(UiMessages.GetDateFromPV("PV" + i.ToString())))) {
                    continue;
                }
                if (seiban.GetSQL("select * from " + AlneNix.AppStartup.SeibTbl + " where CODE=" + SqlHelper.MojiIns(Dh.Database.Code) + " and BUMO=" + SqlHelper.MojiIns(Dh.Database.Bumo) + " and NDATE=" + SqlHelper.MojiIns(UiMessages.GetDateFromPV("PV" + i.ToString())), false)) {
                    // A single level-6 record is deleted when the quantity went to 0. Otherwise it
                    // is checked with SeibanKVolNDateChk and given the new quantity, then posted.
                    if (seiban.RecordCount == 1 && seiban.HLevel == 6) {
                        if (Dh.Database.GetPV(i, false) == 0) {
                            seiban.Delete(true, false, true);
                        } else {
                            SeibanKVolNDateChk(seiban, Dh.Database.GetPV(i, false), UiMessages.GetDateFromPV("PV" + i.ToString()));
                            seiban.KeyVolume = Dh.Database.GetPV(i, false);
                        }
                        seiban.Post(true, false, true);
                    } else if (seiban.KeyVolume != Dh.Database.GetPV(i, false) || seiban.RecordCount > 1) {
                        if (seiban.RecordCount > 1) {
                            // With more than one record on a date, a decrease is refused, and so
                            // is an increase unless additive mode is on. If Err.Exit returns,
                            // continue moves on to the next period.
                            if (((!SystemSettings.SeibTuikaMode && UiMessages.ConvD(Dh.Database.GetOrgVal("PV" + i.ToString(), -1)) < Dh.Database.GetPV(i, false)) || (UiMessages.ConvD(Dh.Database.GetOrgVal("PV" + i.ToString(), -1)) > Dh.Database.GetPV(i, false)))) {
                                AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(45780) + "\r\n" + AlneNix.MessageTranslator.TransMsg(45781) + "\r\n" + AlneNix.MessageTranslator.TransMsg(35692) + UiMessages.ShowDateFormat(UiMessages.GetDateFromPV("PV" + i.ToString())) + AlneNix.MessageTranslator.TransMsg(36629) + seiban.RecordCount.ToString());
                                continue;
                            }
                        }
                        // In additive mode, an increase adds a new level-6 record for the
                        // difference only. For example, old PV 10 and new 14 insert a record with
                        // quantity 4.
                        if (UiMessages.ConvD(Dh.Database.GetOrgVal("PV" + i.ToString(), -1)) < Dh.Database.GetPV(i, false) && SystemSettings.SeibTuikaMode) {
                            //差分データから見て、数量が増えた場合は作成自社データの修正を行う
                            AlneNix.TSeibRc newSeiban;
                            newSeiban = new AlneNix.TSeibRc();
                            newSeiban.Code = Dh.Database.Code;
                            newSeiban.Bumo = Dh.Database.Bumo;
                            newSeiban.KVol = Dh.Database.GetPV(i, false) - UiMessages.ConvD(Dh.Database.GetOrgVal("PV" + i.ToString(), -1));
                            newSeiban.NDate = UiMessages.GetDateFromPV("PV" + i.ToString());
                            newSeiban.Seiban = UiMessages.GetSetLastOrder(18, true);
                            newSeiban.HLevel = 6;
                            newSeiban.DoSeiban = SqlHelper.GetDoSeiban(Dh.Database.Code);
                            newSeiban.SysNote = AlneNix.MessageTranslator.TransMsg(41298);
                            seiban.Insert(newSeiban, AlneNix.TDMode.err, true);
                        } else if (seiban.RecordCount == 1) {
                            if (eventCache == null) {
                                eventCache = new AlneNix.AllocationManager(SystemSettings);
                            }
                            AlneNix.TSeibRc oldRc = seiban.All;
                            AlneNix.TSeibRc newRc = seiban.All;
                            newRc.KVol = Dh.Database.GetPV(i, false);
                            SeibanKVolNDateChk(seiban, Dh.Database.GetPV(i, false), UiMessages.GetDateFromPV("PV" + i.ToString()));
                            string error = "";
                            eventCache.MentSeibAllSeib(seiban, oldRc, newRc, ref error, false);
                            if (AlneNix.TextExtensions.isNotNull(error)) {
                                AlneNix.AppStartup.Err.Exit(error);
                            }
                            seiban.Put(newRc);
                            seiban.Post(true, false, true);
                            isSaving = true;
                        }
                    }
                } else {
                    //同日の自社データなし
                    AlneNix.TSeibRc newSeiban;
                    newSeiban = new AlneNix.TSeibRc();
                    newSeiban.Code = Dh.Database.Code;
                    newSeiban.Bumo = Dh.Database.Bumo;
                    newSeiban.KVol = Dh.Database.GetPV(i, false);
                    newSeiban.NDate = UiMessages.GetDateFromPV("PV" + i.ToString());
                    newSeiban.Seiban = UiMessages.GetSetLastOrder(30, true);
                    newSeiban.HLevel = 6;
                    newSeiban.DoSeiban = SqlHelper.GetDoSeiban(Dh.Database.Code);
                    newSeiban.SysNote = AlneNix.MessageTranslator.TransMsg(41298);
                    seiban.Insert(newSeiban, AlneNix.TDMode.err, true);
                }
            }
        }
    }

    /// <summary>
    /// 製番の数量・納期の変更可否をチェックする
    /// </summary>                
    /// <param name="sd">作成オーダテーブルオブジェクト</param>
    /// <param name="KVol">変更後の数量</param>
    /// <param name="NDate">納期日付</param>
    public void SeibanKVolNDateChk(AlneNix.SeibanTable sd, decimal KVol, string NDate) {
        // The earliest receipt due date linked to this order is read as text. Comparing it with
        // NDate as strings gives date order only when both use the same fixed-width format.
        string minReceDate = SqlHelper.GetStr("select min(re.NDATE) from " + AlneNix.AppStartup.LnkSTbl + " s," + AlneNix.AppStartup.ReceTbl + " re where " + SqlHelper.MakeSeibEStr(sd.Seiban, sd.BEda, "s.") + " and s.SORDER=re.SORDER and s.SEDA=re.SEDA");
        // Every failed rule is collected with Pool, and Return at the end raises them all
        // together. The rules are: receipts due before the new date while some quantity is
        // allocated (unless the setting allows it), a quantity below the allocated volume (for
        // example 8 allocated and 5 requested), and a record at level 3.
        if (sd.HVolume > 0 && AlneNix.TextExtensions.isNotNull(minReceDate) && minReceDate.CompareTo(NDate) < 0 && !SystemSettings.HikiateAfterNDateRece) {
            AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(42179));
        }
        if (sd.HVolume > KVol) {
            AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(33653) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39762) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2312) + sd.SOrder + "  " + AlneNix.MessageTranslator.TransMsg(56) + sd.BEda.ToString() + "  " + AlneNix.MessageTranslator.TransMsg(45782) + sd.HVolume.ToString());
        }
        if (sd.HLevel == 3) {
            AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(45783) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2312) + sd.Seiban + "  " + AlneNix.MessageTranslator.TransMsg(56) + sd.BEda.ToString());
        }
        AlneNix.AppStartup.Err.Return();
    }
    public override void EachCheckAfterBefCmtDelete(AlneNix.DataRowEditor DelDb, ref bool Cancel) {
        // Deleting a plan row counts as a key change, so the key-change time is stamped.
        CommonLib.WriteKeyChangedTime("XSEIK");
    }
    public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord) {
        // The reload runs only after an update that changed order records, and the flag is cleared
        // first so the next commit does not reload again.
        if (isSaving) {
            isSaving = false;
            MainDh.GetData();
        }
    }
    void GenerateSeikRecords(object sender, EventArgs e) {
        int count = 0;
        string projCondition = "";
        if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30908) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2179))) {
            return;
        }
        try {
            // Unless only project items are written, the condition adds items whose PROJONLY value
            // is 0 or 2.
            if (!SystemSettings.WriteSeikProjOnly) {
                projCondition = "h.PROJONLY in(0,2)";
            }
            // The whole generation runs inside one transaction. Any exception rolls it back
            // through RBTransErr.
            SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(30909));
            UiMessages.MouseHgls(Footer, AlneNix.MessageTranslator.TransMsg(2180));
            UiMessages.MouseHgls(Footer, AlneNix.MessageTranslator.TransMsg(2181));
            // With FixNewData on, MakeSeikRecord builds the rows from the same item filter.
            // Otherwise the insert is done here directly.
            if (SystemSettings.FixNewData) {
                UiMessages.MakeSeikRecord(AlneNix.AppStartup.LedgerDb.NotEqOrNull("FIXLEVEL", "0") + " and NOKANRI in(0,2) and DOFUKUSUU in (0,1,2,3)"
                              + SqlHelper.AndPlus(projCondition) + " and (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("DOFUKUSUU", "0")
                              + " or i.BUMO=h.MAINBUMO)", ref count);
            } else {
                // Inserts one segment-0 row per matching item with the no-next-BUMO value. The NOT
                // EXISTS test skips items that already have a segment-0 row, so running it again
                // adds no duplicates.
                SqlHelper.ExeSQL("Insert into " + AlneNix.AppStartup.SeikTbl + "(CODE,BUMO,NEXTBUMO,SKUBU" + SqlHelper.DateUserStr() + ")"
                 + " select i.CODE,BUMO," + SqlHelper.MojiIns(AlneNix.AppGlobals.NotNextBumo) + ",0" + SqlHelper.DateUserVal() + " from " + AlneNix.AppStartup.ItemTbl + " i,"
                 + AlneNix.AppStartup.HeadTbl + " h  where i.CODE=h.CODE and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("i.FIXLEVEL", "0")
                 + "  and NOKANRI in(0,2) and DOFUKUSUU in (0,1,2,3)"
                 + SqlHelper.AndPlus(projCondition) + " and (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("DOFUKUSUU", "0")
                 + " or i.BUMO=h.MAINBUMO)"
                 + " and(not Exists(select CODE from " + AlneNix.AppStartup.SeikTbl + " where (CODE=i.CODE)and(BUMO=i.BUMO)and(SKUBU=0)))");
            }
            // All data is reloaded and the today column refreshed before the transaction is ended.
            MainDh.GetAllData();
            this.RefreshTodayColumn();
            UiMessages.MouseDef(Footer);
            SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(30909));
        } catch (Exception ex) {
            SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(30909), ex);
        }
    }
}

}

/*
 * Event handlers for the project edit form, covering lock-and-recalculate, grid scrolling, the
 * copy-settings checkboxes, date fields and the lookups that derive a start date. The lock button
 * runs one transaction: it prompts for a seiban and two branch numbers, may ask for confirmation,
 * locks the project, releases allocations and recalculates KVol. Other handlers copy the current
 * row's keys into several edit boxes. When a SEIBAN/BEDA/JEDA key matches an RBAN=0 row of
 * AppStartup.ProjTbl, handlers fill KVol and a start date computed by CalcMaeKouteiNDate. The
 * fields projCalculator and closer are created on first use and shared by these handlers.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using NonMailNet;
using System.Linq;

using AlneNix;

namespace OrderEntry
{
    public partial class ProjectEditForm : DataEntryForm
    {
        // 工程管理





        // 従工程一括変更:変更前:製番
        // 従工程一括変更:変更前:枝番

        // 従工程一括変更:変更後指定：枝番
        // 従工程一括変更:変更後指定：製番

        // 枝番変更:変更後指定：枝番
        // 枝番変更:変更後指定：製番

        //　工程複製・後その１:同じ納期
        //　工程複製・後その１:同じKV数
        // 工程複製・後その１:同じ部門
        // 工程複製・後その１:同じ外注先
        // 工程複製・後その１:同じ保管場所

        // 工程複製・後その２指定：枝番


        // 工程複製・後その２指定：製番

        // 工程複製・後その２指定：変更後製番


        // 工程複製・後その１：変更対象製番

        // 工程複製・後その１：変更後枝番

        // 工程複製・後その１：変更対象枝番

        // 工程複製・後その２指定：工程次番
        // 工程複製・後その２指定：工程次番

        // 工程複製・後その１指定：製番

        // 工程複製・後その１指定：工程次番

        // 工程複製・後その１指定：枝番

        // 工程複製・後その１指定：着手日

        // 工程複製・後その１指定：工程品番

        // 工程複製・後その１指定：KV数

        // 工程複製・後その２指定：KV数

        // 工程複製・後その２指定：着手日

        // テンプレート工程登録指定編集ボックス
        // ・工程品番
        // ・工程品番(変更後用)
        // ・製番
        // ・製番(変更後用)
        // ・枝番
        // ・枝番(変更後用)
        // ・工程次番
        // ・工程次番(変更後用)
        // ・工程KV数
        // ・工程KV数(変更後用)
        // ・工程着手日
        // ・工程着手日(変更後用)
        // ・工程指定：工程次番
        // ・工程指定：工程次番(変更後用)

        // 詳細仕様の検討登録削除指定編集ボックス
        // ・製番
        // ・枝番

        private void OnLockButtonClick(object sender, System.EventArgs args)
        {
            // Everything from BeginTrans to EndTrans sits in this try, so an exception at any
            // step, including inside the dialog or the recalculation, goes to RBTransErr under the
            // same label instead of reaching EndTrans.
            try
            {
                // The transaction opens before the dialog, so a cancelled dialog still passes
                // through Redisplay and EndTrans with nothing written.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(42177), true);
                string seiban = MainData.Seiban;
                // This two-line text is shown as a label-only row (TIQType.Lbl) at the bottom of
                // the dialog, so it yields no input value.
                string noteText = MessageTranslator.TransMsg(35182) + "\r\n" + MessageTranslator.TransMsg(35183);
                // The current MainData branch values are converted to strings and used as the
                // dialog's default inputs.
                string beda = UiMessages.ConvS(MainData.BEda);
                string jeda = UiMessages.ConvS(MainData.JobBranch);
                TResultRc[] results = null;
                // The entries in results follow the order of the input rows: results[0] is the
                // seiban, results[1] the BEda value and results[2] the JobBranch value. Only the
                // Jikkou button runs the block below.
                if (UiMessages.InputQuery(MessageTranslator.TransMsg(42177), "", new DialogButton[] { DialogButton.Jikkou, DialogButton.Cancel },
                    MessageTranslator.TransMsg(34137) + "\r\n"
                    + MessageTranslator.TransMsg(42869),
                    MessageTranslator.TransMsg(2277), seiban, TIQType.Txt, "",
                    MessageTranslator.TransMsg(12880), beda, TIQType.Txt, "",
                    MessageTranslator.TransMsg(2278), jeda, TIQType.Txt, "",
                    noteText, "", TIQType.Lbl, out results) == DialogButton.Jikkou)
                {
                    // An extra confirmation is required only when the third value converts to an
                    // integer above 1. For example "2" asks the user, while "1" goes straight to
                    // the lock.
                    if (UiMessages.ConvI(results[2].ResultStr) > 1)
                    {
                        // The CODE of the row matching the entered key is read only to show it in
                        // the confirmation message below.
                        string code = SqlHelper.GetStr("select CODE from " + AppStartup.ProjTbl + " where " +
                            SqlHelper.MakeProjStr(results[0].ResultStr, UiMessages.ConvI(results[1].ResultStr), UiMessages.ConvI(results[2].ResultStr)));
                        // The message lists the entered seiban, both branch values and the fetched
                        // CODE, so the user can check the target before continuing.
                        if (!UiMessages.MsgDlg(
                            MessageTranslator.TransMsg(42870) + "\r\n"
                            + MessageTranslator.TransMsg(42871) + "\r\n"
                            + MessageTranslator.TransMsg(2277) + "=" + results[0].ResultStr + ", "
                            + MessageTranslator.TransMsg(12880) + "=" + results[1].ResultStr + ", "
                            + MessageTranslator.TransMsg(2278) + "=" + results[2].ResultStr + ", "
                            + MessageTranslator.TransMsg(1739) + "=" + code))
                        {
                            // Declining the confirmation calls CancelProc with its message, and
                            // the lock and recalculation are not reached through the normal path.
                            AppStartup.Err.CancelProc(
                                MessageTranslator.TransMsg(42872));
                        }
                    }
                    SqlHelper.GetInt("select PSTATUS from " +
                        AppStartup.ProjTbl + " where " +
                        SqlHelper.MakeProjStr(results[0].ResultStr, UiMessages.ConvI(results[1].ResultStr), UiMessages.ConvI(results[2].ResultStr)));
                    // The lock uses the entered seiban and BEda value, but passes the constant 1
                    // instead of the entered third value.
                    SqlHelper.LockWithProjeAll(results[0].ResultStr, UiMessages.ConvI(results[1].ResultStr), 1, true);
                    // Both helper objects are built lazily from SystemSettings here and kept in
                    // fields. CalcMaeKouteiNDate and On_AfterScroll reuse projCalculator.
                    if (closer == null)
                    {
                        closer = new AlneNix.SlipProcessor(SystemSettings);
                    }
                    if (projCalculator == null)
                    {
                        projCalculator = new AllocationManager(SystemSettings);
                    }

                    // Allocations for the entered key are released before RecalcSeibanKVol
                    // recomputes volumes for the same key. The raw dialog strings are passed
                    // unchanged.
                    ReleaseHikiateVolume(results[0].ResultStr, results[1].ResultStr, results[2].ResultStr);

                    // confirmShown is reset on every run just before the recalculation, so that
                    // call starts with the flag false.
                    confirmShown = false;
                    RecalcSeibanKVol(results[0].ResultStr, results[1].ResultStr, results[2].ResultStr);
                }
                // Redisplay(0) runs whether the dialog was confirmed or cancelled, so the grid
                // always shows the state after the transaction.
                Redisplay(0);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(42177));
            }
            catch (Exception e)
            {
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(42177), e);
            }
        }

        /// <summary>
        /// The base handler runs first. After a null grid check, this override syncs the edit boxes
        /// and the preview slots with the row just scrolled to.
        /// </summary>
        public override void On_AfterScroll(DataHouseControl Dh, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            base.On_AfterScroll(Dh, e);
            if (Dh == null)
            {
                return;
            }
            // Deleted rows are skipped, and so are grids other than MainDh and Proj2Dh to Proj4Dh.
            // For the rest, the row's seiban and BEda go into three pairs of edit boxes, so later
            // dialogs start from the current row.
            if (Dh.Database.DbState != DataRowState.Deleted && TextExtensions.In(Dh, MainDh, Proj2Dh, Proj3Dh, Proj4Dh))
            {
                EditSeiban._StrVal = Dh.Database.Seiban;
                EditBEda._StrVal = Dh.Database.BEda.ToString();
                EditChkSeiban._StrVal = Dh.Database.Seiban;
                EditChkBEda._StrVal = Dh.Database.BEda.ToString();
                seibanInput._StrVal = Dh.Database.Seiban;
                edaInput._StrVal = Dh.Database.BEda.ToString();
            }
            // The preview panel has a right slot and a left slot. Scrolling in MainDh fills the
            // right slot first, then the left, and once both are filled further scrolls change
            // nothing here.
            if (previewPanel.Visible && Dh == MainDh && Dh.Database.FieldExist("SEIBAN"))
            {
                if (TextExtensions.isNull(rightSeibanBox.Text))
                {
                    // A row that projCalculator reports as finished is not placed in the right
                    // slot, and the method stops without touching the left slot.
                    if (projCalculator.IsFinshed(Dh.Database.Seiban, Dh.Database.BEda))
                    {
                        return;
                    }
                    rightSeibanBox.Text = Dh.Database.Seiban;
                    // The slot's number comes from GetMinJeda for the row's seiban and BEda, while
                    // the BEda text on the next line comes from MainData, not from the row.
                    nDateText1.Text = GetMinJeda(Dh.Database.Seiban, Dh.Database.BEda).ToString();
                    bedaText1.Text = MainData.BEda.ToString();
                }
                else if (TextExtensions.isNull(leftSeibanBox.Text))
                {
                    // The left slot is filled only when the row's seiban or MainData.BEda differs
                    // from what the right slot holds, so the same key is not shown in both slots.
                    if (rightSeibanBox.Text != Dh.Database.Seiban || bedaText1.Text != MainData.BEda.ToString())
                    {
                        leftSeibanBox.Text = Dh.Database.Seiban;
                        currentVolBox.Text = GetMinJeda(Dh.Database.Seiban, Dh.Database.BEda).ToString();
                        bedaText2.Text = MainData.BEda.ToString();
                    }
                }
            }
        }

        // 工程複製・後その１動作(同じ納期とか)
        private void OnSameSettingToggle(object sender, System.EventArgs e)
        {
            // The handler flips the sender's Checked state itself and then copies it to the
            // matching SystemSettings flag. Each of the five checkboxes maps to exactly one flag,
            // and any other sender is ignored.
            if (sender == sameDateCheck)
            {
                // 同じ納期
                sameDateCheck.Checked = !sameDateCheck.Checked;
                SystemSettings.SetSameDate = sameDateCheck.Checked;
            }
            else if (sender == sameHokanCheck)
            {
                // 同じ保管場所
                sameHokanCheck.Checked = !sameHokanCheck.Checked;
                SystemSettings.SetSameHokan = sameHokanCheck.Checked;
            }
            else if (sender == sameBumoCheck)
            {
                // 同じ部門
                sameBumoCheck.Checked = !sameBumoCheck.Checked;
                SystemSettings.SetSameBumo = sameBumoCheck.Checked;
            }
            else if (sender == sameVendorCheck)
            {
                // 同じ外注先
                sameVendorCheck.Checked = !sameVendorCheck.Checked;
                SystemSettings.SetSameVendor = sameVendorCheck.Checked;
            }
            else if (sender == sameKVolCheck)
            {
                // 同じKV数
                sameKVolCheck.Checked = !sameKVolCheck.Checked;
                SystemSettings.SetSameKVol = sameKVolCheck.Checked;
            }
        }

        // 子工程の自動算定
        // ここでパラメータのnullチェックしない!
        public string CalcMaeKouteiNDate(string dCode, DataRowEditor OyaData)
        {
            // The start date is computed from the item's lead-time data when dCode is found, and
            // from form-wide defaults otherwise. Both paths feed the parent's KeyVolume and PDate
            // into projCalculator.SetYPNDate, and only its third output, nDate, is returned.
            TItemMemoryRc itemRc;
            itemRc = new TItemMemoryRc();
            // Callers can reach this method before the lock button has run, so the calculator is
            // created here on demand as well.
            if (projCalculator == null)
            {
                projCalculator = new AllocationManager(SystemSettings);
            }
            string date1, date2, nDate;
            // When the item lookup succeeds, the item's own department, vendor, lead times, expiry
            // period, TaniKouki and DRate drive the calculation.
            if (SqlHelper.GetItemRc(dCode, "", ref itemRc, "", true))
            {
                projCalculator.SetYPNDate(itemRc.Bumo, itemRc.Vendor, OyaData.KeyVolume, OyaData.PDate, itemRc.Lead, itemRc.Lead2,
                    itemRc.ExpiryPeriod, itemRc.TaniKouki, itemRc.DRate,
                    out date1, out date2, out nDate);
            }
            else
            {
                // When the item is not found, the still-empty itemRc supplies Bumo and Vendor,
                // while DefProjLead and DefProjKouki replace the item's lead and period, with
                // zeros for the remaining values.
                projCalculator.SetYPNDate(itemRc.Bumo, itemRc.Vendor, OyaData.KeyVolume, OyaData.PDate,
                    SystemSettings.DefProjLead, 0,
                    SystemSettings.DefProjKouki, 0, 0,
                    out date1, out date2, out nDate);
            }
            // If the calculator yields no date, the parent's PDate is returned unchanged. For
            // example, an empty nDate with a PDate of "X" returns "X".
            if (TextExtensions.isNull(nDate))
            {
                nDate = OyaData.PDate;
            }
            return nDate;
        }

        // 工程ネットワーク:日付の自動判定修正変更版
        private void OnDateFieldValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each branch checks and reformats one date box when it loses focus. A valid entry is
            // rewritten in display format and an invalid one is cleared. e.Cancel is never set, so
            // focus always moves on.
            string dateText = "";

            // テンプレート工程登録着手日
            if (sender == EditTeikNDate)
            {
                dateText = EditTeikNDate._StrVal;
                if (UiMessages.SetDateFormatChk(ref dateText))
                {
                    EditTeikNDate._StrVal = UiMessages.ShowDateFormat(dateText);
                }
                else
                {
                    EditTeikNDate._StrVal = "";
                }
                return;
            }

            // テンプレート工程登録着手日
            if (sender == EditTeikNDateNew)
            {
                dateText = EditTeikNDateNew._StrVal;
                if (UiMessages.SetDateFormatChk(ref dateText))
                {
                    EditTeikNDateNew._StrVal = UiMessages.ShowDateFormat(dateText);
                }
                else
                {
                    EditTeikNDateNew._StrVal = "";
                }
                return;
            }

            // 工程複製その１指定：着手日
            if (sender == EdNewNDate)
            {
                dateText = EdNewNDate._StrVal;
                if (UiMessages.SetDateFormatChk(ref dateText))
                {
                    EdNewNDate._StrVal = UiMessages.ShowDateFormat(dateText);
                }
                else
                {
                    EdNewNDate._StrVal = "";
                }
                return;
            }

            // This box is reformatted through SetDateFormat without the validity check, so unlike
            // the others it is never cleared here.
            if (sender == EditOrgNDate)
            {
                EditOrgNDate._StrVal = UiMessages.ShowDateFormat(UiMessages.SetDateFormat(EditOrgNDate._StrVal));
                return;
            }

            // 工程複製その２指定：着手日
            if (sender == EditNewNDate)
            {
                dateText = EditNewNDate._StrVal;
                if (UiMessages.SetDateFormatChk(ref dateText))
                {
                    EditNewNDate._StrVal = UiMessages.ShowDateFormat(dateText);
                }
                else
                {
                    EditNewNDate._StrVal = "";
                }
                return;
            }
        }

        // 工程複製その２指定時用ジョブ表
        private void OnNewSeibanKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only the Return key acts. When all three key boxes are filled and match an RBAN=0
            // project row, KVol and a computed start date are filled in and the method returns
            // early.
            if (e.KeyCode == Keys.Return)
            {
                ProjectTable proj = new ProjectTable();
                if (TextExtensions.isNotNull(EditNewSeiban._StrVal) &&
                    TextExtensions.isNotNull(EditNewBEda._StrVal) &&
                    TextExtensions.isNotNull(EditNewJEda._StrVal))
                {
                    if (proj.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL from " +
                        AppStartup.ProjTbl +
                        " where SEIBAN=" + SqlHelper.MojiIns(EditNewSeiban._StrVal) +
                        " and BEDA=" + UiMessages.ConvI(EditNewBEda._StrVal) +
                        " and JEDA=" + UiMessages.ConvI(EditNewJEda._StrVal) +
                        " and RBAN=0"))
                    {
                        EditNewKVol._StrVal = UiMessages.ConvS(proj.KeyVolume);
                        // The item code is read from the source project row (the EditOrg key
                        // boxes), while the matched target row supplies KeyVolume and PDate to
                        // CalcMaeKouteiNDate.
                        string code = SqlHelper.GetStr("select CODE from " + AppStartup.ProjTbl +
                            " where SEIBAN=" + SqlHelper.MojiIns(EditOrgSeiban._StrVal) +
                            " and BEDA=" + UiMessages.ConvI(EditOrgBEda._StrVal) +
                            " and JEDA=" + UiMessages.ConvI(EditOrgJEda._StrVal) +
                            " and RBAN=0");
                        // The computed date is shown in display format and the date box is made
                        // editable again with the normal window background.
                        EditNewNDate._StrVal = UiMessages.ShowDateFormat(CalcMaeKouteiNDate(code, proj));
                        EditNewNDate.EditDbEdt0.ReadOnly = false;
                        EditNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
                        return;
                    }
                }
                // On a failed lookup from the seiban box itself, the branch boxes are reset to "0"
                // and "1", so a new seiban starts from those defaults.
                if (sender == EditNewSeiban.EditDbEdt0)
                {
                    EditNewBEda._StrVal = "0";
                    EditNewJEda._StrVal = "1";
                }
                // KVol and the date are cleared only while the date box is still read-only, so a
                // date the user has already typed into an editable box survives.
                if (EditNewNDate.EditDbEdt0.ReadOnly)
                {
                    EditNewKVol._StrVal = "";
                    EditNewNDate._StrVal = "";
                }
                EditNewNDate.EditDbEdt0.ReadOnly = false;
                EditNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
            }
        }

        // 工程複製その２指定時用ジョブ表
        private void OnNewProjectLeave(object sender, System.EventArgs e)
        {
            // This handler does the same lookup on Leave, with no key check, so it runs every time
            // one of its boxes loses focus.
            ProjectTable proj = new ProjectTable();
            if (TextExtensions.isNotNull(EdNewSeiban._StrVal) &&
                TextExtensions.isNotNull(EdNewBEda._StrVal) &&
                TextExtensions.isNotNull(EdNewNextEda._StrVal))
            {
                if (proj.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL,CODE from " +
                    AppStartup.ProjTbl +
                    " where SEIBAN=" + SqlHelper.MojiIns(EdNewSeiban._StrVal) +
                    " and BEDA=" + UiMessages.ConvI(EdNewBEda._StrVal) +
                    " and JEDA=" + UiMessages.ConvI(EdNewNextEda._StrVal) +
                    " and RBAN=0"))
                {
                    EdNewKVol._StrVal = UiMessages.ConvS(proj.KeyVolume);
                    // Unlike the Return-key variant, the item code comes straight from the
                    // EdNewCode box rather than from a query. The CODE column selected above is
                    // not used for it.
                    EdNewNDate._StrVal = UiMessages.ShowDateFormat(CalcMaeKouteiNDate(EdNewCode._StrVal, proj));
                    EdNewNDate.EditDbEdt0.ReadOnly = false;
                    EdNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
                    return;
                }
            }
            // The branch reset happens only when focus leaves the seiban box, and it applies after
            // any failed or incomplete lookup.
            if (sender == EdNewSeiban.EditDbEdt0)
            {
                EdNewBEda._StrVal = "0";
                EdNewNextEda._StrVal = "1";
            }
            // As in the other variants, values are cleared only while the date box is read-only,
            // and afterwards the box is always left editable.
            if (EdNewNDate.EditDbEdt0.ReadOnly)
            {
                EdNewKVol._StrVal = "";
                EdNewNDate._StrVal = "";
            }
            EdNewNDate.EditDbEdt0.ReadOnly = false;
            EdNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
        }

        // テンプレートの製番指定
        private void OnTeikSeibanKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // This is the template variant. The project row supplies KVol and PDate, while the
            // item code is taken from AppStartup.TeikTbl using the template PCODE and JEDA boxes.
            if (e.KeyCode == Keys.Return)
            {
                ProjectTable proj = new ProjectTable();
                if (TextExtensions.isNotNull(EditTeikSeiban._StrVal) &&
                    TextExtensions.isNotNull(EditTeikBEda._StrVal) &&
                    TextExtensions.isNotNull(EditTeikProjJEda._StrVal))
                {
                    if (proj.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL from " +
                        AppStartup.ProjTbl +
                        " where SEIBAN=" + SqlHelper.MojiIns(EditTeikSeiban._StrVal) +
                        " and BEDA=" + UiMessages.ConvI(EditTeikBEda._StrVal) +
                        " and JEDA=" + UiMessages.ConvI(EditTeikProjJEda._StrVal) +
                        " and RBAN=0"))
                    {
                        EditTeikKVol._StrVal = UiMessages.ConvS(proj.KeyVolume);
                        // If the template query returns no code, CalcMaeKouteiNDate gets that
                        // result as dCode and falls back to the default lead settings when the
                        // item lookup fails.
                        string code = SqlHelper.GetStr("select CODE from " + AppStartup.TeikTbl +
                            " where PCODE=" + SqlHelper.MojiIns(EditTeikPCode._StrVal) +
                            " and JEDA=" + UiMessages.ConvI(EditTeikJEda._StrVal));
                        EditTeikNDate._StrVal = UiMessages.ShowDateFormat(CalcMaeKouteiNDate(code, proj));
                        EditTeikNDate.EditDbEdt0.ReadOnly = false;
                        EditTeikNDate.EditDbEdt0.BackColor = SystemColors.Window;
                        return;
                    }
                }
                // After a failed lookup from the seiban box, the project branch boxes reset to "0"
                // and "1", while the template PCODE and JEDA boxes are left as they are.
                if (sender == EditTeikSeiban.EditDbEdt0)
                {
                    EditTeikBEda._StrVal = "0";
                    EditTeikProjJEda._StrVal = "1";
                }
                if (EditTeikNDate.EditDbEdt0.ReadOnly)
                {
                    EditTeikKVol._StrVal = "";
                    EditTeikNDate._StrVal = "";
                }
                EditTeikNDate.EditDbEdt0.ReadOnly = false;
                EditTeikNDate.EditDbEdt0.BackColor = SystemColors.Window;
            }
        }

        // テンプレートの製番指定
        private void OnTeikNewSeibanKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // This mirrors OnTeikSeibanKeyDown for the "changed" (New) set of template boxes,
            // reading and writing only the New controls, so the two sets stay independent.
            if (e.KeyCode == Keys.Return)
            {
                ProjectTable proj = new ProjectTable();
                if (TextExtensions.isNotNull(EditTeikSeibanNew._StrVal) &&
                    TextExtensions.isNotNull(EditTeikBEdaNew._StrVal) &&
                    TextExtensions.isNotNull(EditTeikProjJEdaNew._StrVal))
                {
                    if (proj.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL from " +
                        AppStartup.ProjTbl +
                        " where SEIBAN=" + SqlHelper.MojiIns(EditTeikSeibanNew._StrVal) +
                        " and BEDA=" + UiMessages.ConvI(EditTeikBEdaNew._StrVal) +
                        " and JEDA=" + UiMessages.ConvI(EditTeikProjJEdaNew._StrVal) +
                        " and RBAN=0"))
                    {
                        EditTeikKVolNew._StrVal = UiMessages.ConvS(proj.KeyVolume);
                        // The code is taken from the template table using the New PCODE and JEDA
                        // boxes, and is matched with the project row found by the New seiban key.
                        string code = SqlHelper.GetStr("select CODE from " + AppStartup.TeikTbl +
                            " where PCODE=" + SqlHelper.MojiIns(EditTeikPCodeNew._StrVal) +
                            " and JEDA=" + UiMessages.ConvI(EditTeikJEdaNew._StrVal));
                        EditTeikNDateNew._StrVal = UiMessages.ShowDateFormat(CalcMaeKouteiNDate(code, proj));
                        EditTeikNDateNew.EditDbEdt0.ReadOnly = false;
                        EditTeikNDateNew.EditDbEdt0.BackColor = SystemColors.Window;
                        return;
                    }
                }
                // The same default reset as the other variants applies here, limited to the New
                // branch boxes when the sender is the New seiban box.
                if (sender == EditTeikSeibanNew.EditDbEdt0)
                {
                    EditTeikBEdaNew._StrVal = "0";
                    EditTeikProjJEdaNew._StrVal = "1";
                }
                if (EditTeikNDateNew.EditDbEdt0.ReadOnly)
                {
                    EditTeikKVolNew._StrVal = "";
                    EditTeikNDateNew._StrVal = "";
                }
                EditTeikNDateNew.EditDbEdt0.ReadOnly = false;
                EditTeikNDateNew.EditDbEdt0.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// The designer's component container is disposed only on explicit disposal, and the base
        /// form is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

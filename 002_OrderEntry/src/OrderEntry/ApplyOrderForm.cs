/*
 * Copies rows picked in a search grid into new records on the owner form's active data house,
 * along one of two paths. Which path runs depends on which owner form opened the search and from
 * which button. On the allocation path it checks the owner's parent slip and asks the user to
 * confirm. It then gives each accepted row a new POrder, the parent's quantity and dates from
 * AllocationManager.SetYPNDate, and for DoSeiban 0 a HikiTable row built by SetHiki. On the
 * project path each row is filled from the ProjectEditForm navigation record through
 * SetProjFromMaster. Afterwards the form may close itself and switch off the owner's calendar and
 * 10-key panels.
 */
namespace OrderEntry
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using AlneNix;
    using WeifenLuo.WinFormsUI.Docking;

    public class ApplyOrderForm : SearchForm
    {
        /// <summary>
        /// The constructor also stores this object in base.Lib, so the form and its SearchForm base
        /// share one library instance.
        /// </summary>
        public ApplyOrderFormLibrary FrmLib;
        public static ApplyOrderForm Instance;
        /// <summary>
        /// Created on the first allocation apply and then reused on later clicks.
        /// </summary>
        private AllocationManager allocationManager;
        private SlipProcessor slipProcessor;
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Lays out the inherited controls first, then creates the library and hands it to the base
        /// class.
        /// </summary>
        public ApplyOrderForm()
        {
            this.InitializeComponent();
            this.FrmLib = new ApplyOrderFormLibrary();
            base.Lib = this.FrmLib;
        }

        /// <summary>
        /// Stops without any change when there is no owner form, when MainData has no record, or
        /// when IsEfldSearchFormThenSetValue returns true. In that last case the close and panel
        /// steps at the end are skipped too.
        /// </summary>
        public override void On_BtnTekiyou_Click(object sender, EventArgs e)
        {
            if (base.OwnerFrm == null)
            {
                return;
            }
            if (!base.MainData.ExistRecord)
            {
                return;
            }
            if (base.IsEfldSearchFormThenSetValue())
            {
                return;
            }
            // Row indexes from the search grid. Each loop sets MainData.CurrentIndex to one of
            // them, so every MainData read inside the loop refers to that row.
            List<int> records = base.ActiveDh.SelectedList(1, true, "");
            // Target data house on the owner form; every copied row becomes a record here.
            DataHouseControl jyu = base.OwnerFrm.ActiveDh;
            new SlipProcessor(base.SystemSettings);
            TPrtsMemoryRc rc3 = new TPrtsMemoryRc();
            rc3.Clear();
            // Reused for every row; GetItemRc refills it by ref, and only its JCode is read.
            TItemMemoryRc rc4 = new TItemMemoryRc();
            new ItemTable();
            // Allocation path: taken only when the owner is the current AllocationPanel and the
            // search was opened from its BtnKoNavi button.
            if ((AllocationPanel.Current != null) && (base.OwnerFrm == AllocationPanel.Current) && (base.LinkedBtn == AllocationPanel.Current.BtnKoNavi))
            {
                TSlipRc rc5 = new TSlipRc();
                // The parent slip needs a POrder. With one, its full record becomes rc5, but the
                // apply is refused if its ActualQuantity is above zero.
                if (TextExtensions.isNotNull(base.OwnerFrm.SubData.POrder))
                {
                    rc5 = ((SlipTable) base.OwnerFrm.SubData).All;
                    if (base.OwnerFrm.SubData.ActualQuantity > 0M)
                    {
                        base.UiMessages.MsgS(MessageTranslator.TransMsg(0x830E) + "\r\n" + MessageTranslator.TransMsg(0x7929), null, null);
                        return;
                    }
                }
                else
                {
                    base.UiMessages.MsgS(MessageTranslator.TransMsg(0xA2B0), null, null);
                    return;
                }
                // Parent order, branch and code go into the confirmation text with the number of
                // picked rows, so three picked rows show 3. If the user declines, nothing is
                // written.
                string pOrder = rc5.POrder;
                int pEda = rc5.PEda;
                string str2 = rc5.Code;
                object[] objArray1 = new object[] { 
                    MessageTranslator.TransMsg(0x7923), "\r\n", MessageTranslator.TransMsg(0x160), pOrder, MessageTranslator.TransMsg(2), pEda, MessageTranslator.TransMsg(0x3C14), str2, MessageTranslator.TransMsg(0x7924), records.Count
                 };
                if (!base.UiMessages.MsgDlg(string.Concat(objArray1), null))
                {
                    return;
                }
                // Parent's GetOyak value, read once and compared with each row's value.
                int oyak = base.SqlHelper.GetOyak(str2);
                if (this.allocationManager == null)
                {
                    this.allocationManager = new AllocationManager(base.SystemSettings);
                }
                // Each row runs in its own transaction, so rows committed before a failure stay
                // saved. Rows skipped by the two checks below each show a message and the loop
                // goes on.
                foreach (int num3 in records)
                {
                    base.MainData.CurrentIndex = num3;
                    string itemCode = base.MainData.Code;
                    if (str2 == itemCode)
                    {
                        base.UiMessages.MsgS(MessageTranslator.TransMsg(0x7925), null, null);
                        continue;
                    }
                    // A row is skipped when its GetOyak value is below the parent's: parent 3 and
                    // row 2 is skipped, while equal values go ahead.
                    if (oyak > base.SqlHelper.GetOyak(itemCode))
                    {
                        base.UiMessages.MsgS(MessageTranslator.TransMsg(0x7927), null, null);
                        continue;
                    }
                    try
                    {
                        base.SqlHelper.BeginTrans(MessageTranslator.TransMsg(0x12b0), true);
                        // A row whose DoSeiban is neither 0 nor 1 needs MyKengenRW on
                        // fcSeibanTenkai; without it, Err.Exit is called with a message.
                        if (TextExtensions.NotIn(base.MainData.DoSeiban, new int[] { 0, 1 }) && !AppStartup.Sessions.MyKengenRW(AppStartup.FileLib.fcSeibanTenkai))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(0x8630) + "\r\n" + MessageTranslator.TransMsg(0x862D));
                        }
                        THikiRc HikiRc = new THikiRc();
                        // A new record is added only when the current one is not already in the
                        // Added state, so a pending new record is reused.
                        if (jyu.Database.DbState != DataRowState.Added)
                        {
                            jyu.On_nvAdd_Click(sender, e);
                        }
                        // The whole search row is copied first; the assignments that follow then
                        // overwrite JCode, POrder, quantities, dates, VCode and ApproveDate.
                        base.SqlHelper.CopyDt2Dt(base.MainData, jyu.Database, null, false, null, true, true);
                        base.SqlHelper.GetItemRc(base.MainData.Code, base.MainData.Bumo, ref rc4, "", true);
                        jyu.Database.JCode = rc4.JCode;
                        string str3 = "";
                        string str4 = "";
                        string str5 = "";
                        // Uses the parent's KVol and PDate with the row's lead times, period and
                        // rounding settings. It returns three date strings through out parameters,
                        // which become YDate, PDate and NDate.
                        this.allocationManager.SetYPNDate(base.MainData.Bumo, base.MainData.Vendor, rc5.KVol, rc5.PDate, base.MainData.Lead, base.MainData.Lead2, base.MainData.PeriodCode, base.MainData.TaniKouki, base.MainData.DisplayRounding, out str3, out str4, out str5, false);
                        // For a DoMultiplicity in AppGlobals.SikyuuSet, the new POrder is numbered
                        // from GetDesName of the row's Bumo; otherwise it uses the row's own
                        // DesName.
                        if (TextExtensions.In(base.MainData.DoMultiplicity, AppGlobals.SikyuuSet))
                        {
                            jyu.Database.POrder = base.SqlHelper.GetNewPOrder(base.SqlHelper.GetDesName(base.MainData.Bumo), base.MainData.DoMultiplicity);
                        }
                        else
                        {
                            jyu.Database.POrder = base.SqlHelper.GetNewPOrder(base.MainData.DesName, base.MainData.DoMultiplicity);
                        }
                        // Quantity is overwritten with the parent's KVol, the same quantity that
                        // SetYPNDate was given.
                        jyu.Database.KeyVolume = rc5.KVol;
                        // Both quantity fields start at the parent's KVol.
                        jyu.Database.KeyVolumeOriginal = jyu.Database.KeyVolume;
                        jyu.Database.YDate = str3;
                        jyu.Database.PDate = str4;
                        jyu.Database.NDate = str5;
                        jyu.Database.ODate = jyu.Database.NDate;
                        jyu.Database.VCode = base.MainData.Code;
                        // Cleared so that no ApproveDate copied from the search row is carried
                        // into the new record.
                        jyu.Database.ApproveDate = "";
                        // SetHiki reads KeyVolume from the owner's active data house, so it must
                        // run after KeyVolume is set above.
                        if (TextExtensions.In(base.MainData.DoSeiban, new int[] { 0 }))
                        {
                            this.SetHiki(HikiRc, rc5);
                        }
                        // Both calls run inside the transaction, so an exception from either one
                        // is rolled back through RBTransErr.
                        jyu.DataKoushin();
                        jyu.MeisaiHyouji();
                        base.SqlHelper.EndTrans(MessageTranslator.TransMsg(0x12b0));
                    }
                    catch (Exception exception1)
                    {
                        // Rolls back the current row, and break leaves later rows unprocessed.
                        // Control then still reaches the close and panel steps.
                        base.SqlHelper.RBTransErr(MessageTranslator.TransMsg(0x12b0), exception1);
                        break;
                    }
                }
            }
            else if ((ProjectEditForm.Instance != null) && (base.OwnerFrm == ProjectEditForm.Instance) && (base.LinkedBtn == ProjectEditForm.Instance.BtnKoNavi))
            {
                TProjRc rc6 = new TProjRc();
                new SectionTable();
                // Requires a Seiban in ProjNaviData; rc6 is then its full record.
                if (TextExtensions.isNotNull(ProjectEditForm.Instance.ProjNaviData.Seiban))
                {
                    rc6 = ProjectEditForm.Instance.ProjNaviData.All;
                }
                else
                {
                    base.UiMessages.MsgS(MessageTranslator.TransMsg(0x82C8), null, null);
                    return;
                }
                ProjectEditForm.Instance.GetKahi();
                // PDate falls back to NDate. If PDate is empty and NDate is set, NDate is used; if
                // both are empty, a message is shown and nothing is written.
                if (TextExtensions.isNull(rc6.PDate))
                {
                    rc6.PDate = rc6.NDate;
                }
                if (TextExtensions.isNull(rc6.PDate))
                {
                    base.UiMessages.MsgS(MessageTranslator.TransMsg(0x8430), null, null);
                    return;
                }
                else
                {
                    // Unlike the allocation path, there is no confirmation and no per-row check.
                    // Only the saving steps run inside the transaction; adding the record, copying
                    // and SetProjFromMaster happen before BeginTrans.
                    foreach (int num8 in records)
                    {
                        base.MainData.CurrentIndex = num8;
                        if (jyu.Database.DbState != DataRowState.Added)
                        {
                            jyu.On_nvAdd_Click(sender, e);
                        }
                        base.SqlHelper.CopyDt2Dt(base.MainData, jyu.Database, null, false, null, true, true);
                        (base.OwnerFrm as ProjectEditForm).SetProjFromMaster(base.MainData, rc6, jyu.Database as ProjectTable, false);
                        try
                        {
                            base.SqlHelper.BeginTrans(MessageTranslator.TransMsg(0x12b0), true);
                            // True only while saving and only when more than one row was picked;
                            // it is set back to false after the save.
                            ProjectEditForm.Instance.fromSItem = records.Count > 1;
                            jyu.DataKoushin();
                            jyu.MeisaiHyouji();
                            ProjectEditForm.Instance.fromSItem = false;
                            base.SqlHelper.EndTrans(MessageTranslator.TransMsg(0x12b0));
                        }
                        catch (Exception exception2)
                        {
                            base.SqlHelper.RBTransErr(MessageTranslator.TransMsg(0x12b0), exception2);
                            break;
                        }
                    }
                }
            }
            // Runs after either path, and also when neither path matched. A SearchFrmDousa of 0
            // closes this form before the owner's panels are handled.
            if (base.SystemSettings.SearchFrmDousa == 0)
            {
                Close();
            }
            // Switch is called on each of the owner's calendar and 10-key panels that is visible.
            if (base.OwnerFrm.DPnlCale.Visible)
            {
                base.OwnerFrm.DPnlCale.Switch();
            }
            if (base.OwnerFrm.DPnl10Key.Visible)
            {
                base.OwnerFrm.DPnl10Key.Switch();
            }
        }

        /// <summary>
        /// Fills the caller's HikiRc in place from the current MainData row and the parent slip,
        /// then inserts it into HikiTable in TDMode.New. HID comes from GetMaxID on
        /// AppStartup.HikiTbl.
        /// </summary>
        public void SetHiki(THikiRc HikiRc, TSlipRc OyaSlipRc)
        {
            HikiRc.HID = base.CommonLib.GetMaxID(AppStartup.HikiTbl);
            HikiRc.Code = base.MainData.Code;
            HikiRc.POrder = OyaSlipRc.POrder;
            HikiRc.PEda = OyaSlipRc.PEda;
            // Taken from the owner's target record, not from the parent slip, so the caller must
            // set KeyVolume before calling.
            HikiRc.KVol = base.OwnerFrm.ActiveDh.Database.KeyVolume;
            HikiRc.OyaCode = OyaSlipRc.Code;
            HikiRc.Bumo = base.MainData.Bumo;
            // Combines the row's and the parent's codes and Bumo with the row's DoMultiplicity and
            // the parent's Hand.
            HikiRc.Hokan = base.SqlHelper.GetHikiHokan(base.MainData.Code, base.MainData.Bumo, base.MainData.Hokan, OyaSlipRc.Code, OyaSlipRc.Bumo, base.MainData.DoMultiplicity, OyaSlipRc.Hand, "", -9);
            HikiRc.NextBumo = base.SqlHelper.GetNextBumo(base.MainData.Code, OyaSlipRc.Bumo, new int?(base.MainData.DoMultiplicity));
            HikiRc.Opt = OyaSlipRc.Opt;
            // The new row starts with PickVol and TJitu at zero, and with IDate, fromPS, Note and
            // PSumi empty.
            HikiRc.PickVol = 0M;
            HikiRc.PDate = OyaSlipRc.PDate;
            HikiRc.NDate = OyaSlipRc.NDate;
            HikiRc.TJitu = 0M;
            HikiRc.IDate = "";
            // When the parent's KoutHiki is 1 and it has a JCode, WCode is read from the slip
            // table. It comes from the parent order's row whose KBAN is the minimum among rows
            // that pass NotEqOrNull on KBAN; otherwise the parent's own WCode is used.
            if ((OyaSlipRc.KoutHiki == 1) && TextExtensions.isNotNull(OyaSlipRc.JCode))
            {
                HikiRc.WCode = base.SqlHelper.GetStr(string.Concat(new object[] { "Select WCODE from ", AppStartup.SlipTbl, " where ", base.SqlHelper.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda, ""), " and KBAN=(Select Min(KBAN) from ", AppStartup.SlipTbl, " where ", base.SqlHelper.MakePOrderEStr(OyaSlipRc.POrder, OyaSlipRc.PEda, ""), " and ", AppStartup.LedgerDb.NotEqOrNull("KBAN", "0"), " )" }));
            }
            else
            {
                HikiRc.WCode = OyaSlipRc.WCode;
            }
            HikiRc.Hand = OyaSlipRc.Hand;
            HikiRc.fromPS = "";
            HikiRc.Note = "";
            HikiRc.PSumi = "";
            HikiRc.DoFukusuu = base.MainData.DoMultiplicity;
            HikiRc.DoSeiban = base.MainData.DoSeiban;
            HikiRc.SeibHku = base.MainData.ProductionClass;
            HikiRc.DoRirekiKo = base.MainData.DoRirekiKo;
            HikiRc.HikiKu = base.MainData.HikiKu;
            HikiRc.PickKu = base.MainData.PickKu;
            HikiRc.iBun = 0;
            HikiRc.fromPS = "";
            new HikiTable().Insert(HikiRc, TDMode.New, true, false, false);
        }

        /// <summary>
        /// components is disposed only when disposing is true; the base Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Suspends layout on the inherited panels and reorders their children. Each
        /// SetChildIndex(…, 0) moves a control to index 0, so the last control moved ends up first,
        /// and the call order decides docking and overlap. Sets the client size to 0x3f9 by 640,
        /// then resumes layout.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize) this.SourceBinding).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            base.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.ClientSize = new Size(0x3f9, 640);
            base.Name = "SJika";
            base.Controls.SetChildIndex(this.DPnlSort, 0);
            base.Controls.SetChildIndex(this.PnlShadow00, 0);
            base.Controls.SetChildIndex(this.SplitBase, 0);
            base.Controls.SetChildIndex(this.DPnl10Key, 0);
            base.Controls.SetChildIndex(this.DPnlCale, 0);
            base.Controls.SetChildIndex(this.DockPanelCondition, 0);
            base.Controls.SetChildIndex(this.BatchPanel, 0);
            base.Controls.SetChildIndex(this.PnlHeader, 0);
            base.Controls.SetChildIndex(this.DPanelSQL, 0);
            base.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            base.Controls.SetChildIndex(this.DPnlTrans, 0);
            ((ISupportInitialize) this.SourceBinding).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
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
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Exposes the form's type through a static field, without needing an instance.
        /// </summary>
        public static Type FormType = typeof(ApplyOrderForm);
    }
}

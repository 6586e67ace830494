/*
 * Fills fields on ProjectEditForm.Instance with data from the picked search row, then runs the
 * base SearchForm apply handler. The fields it fills depend on which of that form's edit controls
 * opened the search. For EditNaviSeib it reloads the navigation record, filters the main data
 * house and clicks the tree button. Each of four other targets gets the row's BEda, JobBranch and
 * KeyVolume, plus a date from CalcMaeKouteiNDate, and its date editor is unlocked. SqlInt turns
 * field text into a SQL integer literal or NULL for the lookup queries.
 */
namespace OrderEntry
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AlneNix;
    using WeifenLuo.WinFormsUI.Docking;

    public class ProjectForm : SearchForm
    {
        public ProjectFormLibrary FrmLib;
        public static ProjectForm Instance;
        private AllocationManager allocationManager;
        private IContainer components;

        public ProjectForm()
        {
            this.InitializeComponent();
            this.FrmLib = new ProjectFormLibrary();
            base.Lib = this.FrmLib;
        }

        /// <summary>
        /// Stops before the base handler when there is no record or no linked edit field, or when
        /// IsEfldSearchFormThenSetValue returns true.
        /// </summary>
        public override void On_BtnTekiyou_Click(object sender, EventArgs e)
        {
            if (!base.MainData.ExistRecord)
            {
                return;
            }
            if (base.IsEfldSearchFormThenSetValue())
            {
                return;
            }
            if (base.LinkedEdt == null)
            {
                return;
            }
            // Branches are tested in order and the first match runs; when none matches, only the
            // base handler runs.
            if ((base.OwnerFrm == ProjectEditForm.Instance) && (base.LinkedEdt == ProjectEditForm.Instance.EditNaviSeib))
            {
                // The navigation record is cleared, refilled from the picked row, and then
                // AcceptChanges is called on it, before the tree edit fields are set.
                ProjectEditForm.Instance.ProjNaviData.Clear(null);
                base.SqlHelper.CopyDt2Dt(base.MainData, ProjectEditForm.Instance.ProjNaviData, null, false, null, true, true);
                ProjectEditForm.Instance.ProjNaviData.AcceptChanges();
                ProjectEditForm.Instance.EditTreeSeib.Text = base.MainData.Seiban;
                ProjectEditForm.Instance.EditTreeBEda.Text = base.MainData.BEda.ToString();
                ProjectEditForm.Instance.EditTreeJEda.Text = base.MainData.JobBranch.ToString();
                // Filters on the picked Seiban quoted by MojiIns, BEDA equal to BEda, NEXTEDA
                // equal to JobBranch, and NotEqOrNull on JEDA against NEXTEDA. For BEda 2 and
                // JobBranch 3 the text contains "BEDA=2 and NEXTEDA=3".
                ProjectEditForm.Instance.MainDh.GetSiboriData(" SEIBAN=" + base.SqlHelper.MojiIns(base.MainData.Seiban) + " and BEDA=" + base.MainData.BEda.ToString() + " and NEXTEDA=" + base.MainData.JobBranch.ToString() + " and " + base.SqlHelper.NotEqOrNull("JEDA", "NEXTEDA"), "", true, null);
                base.ClickInvoker.Click(ProjectEditForm.Instance.BtnTreeTenkai, true);
            }
            else if ((base.OwnerFrm == ProjectEditForm.Instance) && (base.LinkedEdt == ProjectEditForm.Instance.EditNewSeiban))
            {
                ProjectEditForm.Instance.EditNewBEda._StrVal = base.MainData.BEda.ToString();
                ProjectEditForm.Instance.EditNewJEda._StrVal = base.MainData.JobBranch.ToString();
                ProjectEditForm.Instance.EditNewKVol._StrVal = base.MainData.KeyVolume.ToString();
                // Looks up CODE in ProjTbl for the original Seiban and branch fields with RBAN=0.
                // SqlInt turns "7" into 7 and empty or non-numeric text into NULL; a comparison
                // with NULL matches no row in SQL.
                string str = base.SqlHelper.GetStr(string.Concat(new string[] { "select CODE from ", AppStartup.ProjTbl, " where SEIBAN=", base.SqlHelper.MojiIns(ProjectEditForm.Instance.EditOrgSeiban._StrVal), " and BEDA=", SqlInt(ProjectEditForm.Instance.EditOrgBEda._StrVal), " and JEDA=", SqlInt(ProjectEditForm.Instance.EditOrgJEda._StrVal), " and RBAN=0" }));
                // The found code and the picked row go into CalcMaeKouteiNDate, and the result is
                // shown through ShowDateFormat.
                ProjectEditForm.Instance.EditNewNDate._StrVal = base.UiMessages.ShowDateFormat(ProjectEditForm.Instance.CalcMaeKouteiNDate(str, base.MainData));
                // The date editor is made writable and given the window background so the user can
                // change the proposed date.
                ProjectEditForm.Instance.EditNewNDate.EditDbEdt0.ReadOnly = false;
                ProjectEditForm.Instance.EditNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
            }
            else if ((base.OwnerFrm == ProjectEditForm.Instance) && (base.LinkedEdt == ProjectEditForm.Instance.EdNewSeiban))
            {
                ProjectEditForm.Instance.EdNewBEda._StrVal = base.MainData.BEda.ToString();
                ProjectEditForm.Instance.EdNewNextEda._StrVal = base.MainData.JobBranch.ToString();
                ProjectEditForm.Instance.EdNewKVol._StrVal = base.MainData.KeyVolume.ToString();
                // Here the code comes straight from EdNewCode rather than from a query.
                ProjectEditForm.Instance.EdNewNDate._StrVal = base.UiMessages.ShowDateFormat(ProjectEditForm.Instance.CalcMaeKouteiNDate(ProjectEditForm.Instance.EdNewCode._StrVal, base.MainData));
                ProjectEditForm.Instance.EdNewNDate.EditDbEdt0.ReadOnly = false;
                ProjectEditForm.Instance.EdNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
            }
            else if ((base.OwnerFrm == ProjectEditForm.Instance) && (base.LinkedEdt == ProjectEditForm.Instance.EditTeikSeiban))
            {
                ProjectEditForm.Instance.EditTeikBEda._StrVal = base.MainData.BEda.ToString();
                ProjectEditForm.Instance.EditTeikProjJEda._StrVal = base.MainData.JobBranch.ToString();
                ProjectEditForm.Instance.EditTeikKVol._StrVal = base.MainData.KeyVolume.ToString();
                // The code is read from TeikTbl, matching PCODE and JEDA from the Teik edit
                // fields.
                string str2 = base.SqlHelper.GetStr(string.Concat(new string[] { "select CODE from ", AppStartup.TeikTbl, " where PCODE=", base.SqlHelper.MojiIns(ProjectEditForm.Instance.EditTeikPCode._StrVal), " and JEDA=", SqlInt(ProjectEditForm.Instance.EditTeikJEda._StrVal) }));
                ProjectEditForm.Instance.EditTeikNDate._StrVal = base.UiMessages.ShowDateFormat(ProjectEditForm.Instance.CalcMaeKouteiNDate(str2, base.MainData));
                ProjectEditForm.Instance.EditTeikNDate.EditDbEdt0.ReadOnly = false;
                ProjectEditForm.Instance.EditTeikNDate.EditDbEdt0.BackColor = SystemColors.Window;
            }
            else if ((base.OwnerFrm == ProjectEditForm.Instance) && (base.LinkedEdt == ProjectEditForm.Instance.EditTeikSeibanNew))
            {
                ProjectEditForm.Instance.EditTeikBEdaNew._StrVal = base.MainData.BEda.ToString();
                ProjectEditForm.Instance.EditTeikProjJEdaNew._StrVal = base.MainData.JobBranch.ToString();
                ProjectEditForm.Instance.EditTeikKVolNew._StrVal = base.MainData.KeyVolume.ToString();
                // Same lookup as the Teik branch above, using the fields of its New variant.
                string str3 = base.SqlHelper.GetStr(string.Concat(new string[] { "select CODE from ", AppStartup.TeikTbl, " where PCODE=", base.SqlHelper.MojiIns(ProjectEditForm.Instance.EditTeikPCodeNew._StrVal), " and JEDA=", SqlInt(ProjectEditForm.Instance.EditTeikJEdaNew._StrVal) }));
                ProjectEditForm.Instance.EditTeikNDateNew._StrVal = base.UiMessages.ShowDateFormat(ProjectEditForm.Instance.CalcMaeKouteiNDate(str3, base.MainData));
                ProjectEditForm.Instance.EditTeikNDateNew.EditDbEdt0.ReadOnly = false;
                ProjectEditForm.Instance.EditTeikNDateNew.EditDbEdt0.BackColor = SystemColors.Window;
            }
            // Runs after whichever branch matched, or on its own when none did.
            base.On_BtnTekiyou_Click(sender, e);
        }

        /// <summary>
        /// Uses int.TryParse, which allows surrounding spaces: " 12" gives "12", while "1.5",
        /// "abc", empty text or null give "NULL".
        /// </summary>
        private static string SqlInt(string value)
        {
            int number;
            return int.TryParse(value, out number) ? number.ToString() : "NULL";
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
        /// Same reordering pattern as the other search forms, without the calendar and sort panels
        /// in the suspend list, with name SProj.
        /// </summary>
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            ((ISupportInitialize) this.SourceBinding).BeginInit();
            base.SuspendLayout();
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.ClientSize = new Size(0x3f9, 640);
            base.Name = "SProj";
            base.Controls.SetChildIndex(this.SplitBase, 0);
            base.Controls.SetChildIndex(this.DPnlCale, 0);
            base.Controls.SetChildIndex(this.DPnl10Key, 0);
            base.Controls.SetChildIndex(this.DockPanelCondition, 0);
            base.Controls.SetChildIndex(this.BatchPanel, 0);
            base.Controls.SetChildIndex(this.PnlHeader, 0);
            base.Controls.SetChildIndex(this.DPanelSQL, 0);
            base.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            base.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            ((ISupportInitialize) this.SourceBinding).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Exposes the form's type through a static field, without needing an instance.
        /// </summary>
        public static Type FormType = typeof(ProjectForm);
    }
}

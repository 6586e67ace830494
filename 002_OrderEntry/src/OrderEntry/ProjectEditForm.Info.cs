using System;
using System.Data.Common;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Helpers of Sons_MakeProjDataFromInfo (ProjectEditForm.InfoComponents.cs): they fill one project row
    /// (TProjRc) of an item of the parts information (EPBM) from the item master or from the
    /// drawing code table (ZUCD), and register the item head that a ZUCD-only item still lacks.
    /// </summary>
    public partial class ProjectEditForm
    {
        /// <summary>NAME and MAINBUMO of the ZUCD row of dCode ("" when there is none).</summary>
        private void ReadZuCd(string dCode, out string dName, out string dMainBumo)
        {
            dName = "";
            dMainBumo = "";
            using (DbCommand cmd = SqlHelper.MakeParamCommand("select NAME,MAINBUMO from " + AppStartup.ZuCdTbl + " where CODE={0}", dCode))
            using (DbDataReader r = cmd.ExecuteReader())
            {
                if (r.Read())
                {
                    dName = Convert.ToString(r[0]);
                    dMainBumo = Convert.ToString(r[1]);
                }
            }
        }

        /// <summary>
        /// The row of an item that has its head and its item row under the ZUCD main department:
        /// code, department and the item's vendor, storage, process code, class and seiban flag.
        /// </summary>
        private void LoadProjRcFromItem(string dCode, ref TProjRc prc)
        {
            string name, mainBumo;
            ReadZuCd(dCode, out name, out mainBumo);
            TItemMemoryRc itemrc = new TItemMemoryRc();
            SqlHelper.GetItemRc(dCode, mainBumo, ref itemrc);
            prc.Code = dCode;
            prc.Bumo = mainBumo;
            prc.Vendor = itemrc.Vendor;
            prc.Hokan = itemrc.Hokan;
            prc.JCode = itemrc.JCode;
            prc.BunrM = itemrc.Bunr;
            prc.DoSeiban = itemrc.DoSeiban;
        }

        /// <summary>The row of an item known only in ZUCD: its code and ZUCD main department.</summary>
        private void Sons_MakeProjDataFromInfo_SetRcFromZuCd(string dCode, ref TProjRc prc)
        {
            string name, mainBumo;
            ReadZuCd(dCode, out name, out mainBumo);
            prc.Code = dCode;
            prc.Bumo = mainBumo;
        }

        /// <summary>
        /// Registers the item head (HEAD) of dCode from its ZUCD row when dHead, as the caller read
        /// it for dCode, holds none: name, main department and the project-only class of
        /// dItemKubu. The item row itself is added by AllocationManager.AddItem once the project
        /// row is written.
        /// </summary>
        private void AddProjectFromZuCd(HeadRecordTable dHead, ItemTable dItem, ZuCdTable dZuCd, string dCode, int dItemKubu)
        {
            if (dHead.RecordCount > 0 && dHead.Code == dCode)
            {
                return;
            }
            if (SqlHelper.ExistsSQLParams("select CODE from " + AppStartup.HeadTbl + " where CODE={0}", dCode))
            {
                return;
            }
            string name, mainBumo;
            ReadZuCd(dCode, out name, out mainBumo);
            if (projCalculator == null)
            {
                projCalculator = new AllocationManager(SystemSettings);
            }
            dHead.GetSQL("select * from " + AppStartup.HeadTbl + " where 1=0");
            dHead.AddRow(true);
            dHead.Code = dCode;
            dHead.Name = name;
            dHead.MainBumo = mainBumo;
            dHead.ProjOnly = projCalculator.ItemKubu2ProjOnly(dItemKubu);
            dHead.Post(true);
        }

        /// <summary>
        /// Dates and item class of a row. Mode 0 (the parent's own row) takes the given start and
        /// due dates; mode 1 (a component) is due on dNDate and starts back from it by the default
        /// project lead and duration on its department's calendar, as SetProjData does.
        /// </summary>
        private void Sons_MakeProjDataFromInfo_Set_Date_Kubu(ref TProjRc prc, string dPDate, string dNDate, int dItemKubu, int mode)
        {
            prc.ItemKubu = dItemKubu;
            if (mode == 0)
            {
                prc.PDate = dPDate;
                prc.NDate = dNDate;
                if (TextExtensions.isNull(prc.YDate))
                {
                    prc.YDate = AppGlobals.Today19S;
                }
                return;
            }
            if (projCalculator == null)
            {
                projCalculator = new AllocationManager(SystemSettings);
            }
            string ydate, pdate, ndate;
            projCalculator.SetYPNDate(prc.Bumo, prc.Vendor, prc.KVol, dNDate, SystemSettings.DefProjLead, decimal.Zero, SystemSettings.DefProjKouki, decimal.Zero, decimal.Zero, out ydate, out pdate, out ndate, false);
            prc.YDate = AppGlobals.Today19S;
            prc.PDate = pdate;
            prc.NDate = ndate;
        }

        /// <summary>Department, vendor and storage left empty take the project defaults.</summary>
        private void Sons_MakeProjDataFromInfo_SetDefBumoProjRc(ref TProjRc prc)
        {
            if (TextExtensions.isNullBumo(prc.Bumo))
            {
                prc.Bumo = SystemSettings.DefProjBumo;
            }
            if (TextExtensions.isNullBumo(prc.Vendor))
            {
                prc.Vendor = SystemSettings.DefProjVendor;
            }
            if (TextExtensions.isNullBumo(prc.Hokan))
            {
                prc.Hokan = SystemSettings.DefProjHokan;
            }
        }

        /// <summary>
        /// Called for a row whose need the other rows already cover. What it removed is not in
        /// the code (no caller reads a result), so it removes nothing.
        /// </summary>
        private void DeleteProjAddItemFromInfo(TProjRc prc)
        {
        }
    }
}

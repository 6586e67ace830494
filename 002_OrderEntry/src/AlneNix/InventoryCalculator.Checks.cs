using System;

namespace AlneNix
{
    public partial class InventoryCalculator : SqlBuilder
    {
        // Master checks of the entry forms: each says whether a code typed into a record exists in
        // its master table. The callers pool their own message, so none of these shows one. An
        // empty code has nothing to look up and passes.

        /// <summary>品番がヘッダーマスターにあるか</summary>
        public bool CheckHead(string Code)
        {
            if (TextExtensions.isNull(Code)) return true;
            return ExistsSQLParams("select CODE from " + AppStartup.HeadTbl + " where CODE={0}", Code);
        }

        /// <summary>品番・拠点が品目マスターにあるか</summary>
        public bool CheckItemBumo(string Code, string Bumo)
        {
            if (TextExtensions.isNull(Code)) return true;
            return ExistsSQLParams("select CODE from " + AppStartup.ItemTbl + " where CODE={0} and BUMO={1}", Code, Bumo ?? "");
        }

        /// <summary>拠点が拠点マスターにあるか</summary>
        public bool CheckSect(string Bumo)
        {
            if (TextExtensions.isNullBumo(Bumo)) return true;
            return GetSectRc(Bumo, ref sectRc, false);
        }

        /// <summary>保管場所（拠点マスターの拠点）があるか</summary>
        public bool CheckHokan(string Hokan)
        {
            return CheckSect(Hokan);
        }

        /// <summary>得意先が得意先マスターにあるか</summary>
        public bool CheckCust(string Cust)
        {
            if (TextExtensions.isNull(Cust)) return true;
            return GetCustRc(Cust, ref currentCustomerRc, false);
        }

        /// <summary>工程が工程マスターにあるか</summary>
        public bool CheckKout(string JCode)
        {
            if (TextExtensions.isNull(JCode)) return true;
            return ExistsSQLParams("select JCODE from " + AppStartup.KoutTbl + " where JCODE={0}", JCode);
        }

        /// <summary>作業が作業マスターにあるか（"NONE" は作業なし）</summary>
        public bool CheckWork(string WCode)
        {
            if (TextExtensions.isNull(WCode) || WCode == "NONE") return true;
            return ExistsSQLParams("select WCODE from " + AppStartup.WorkTbl + " where WCODE={0}", WCode);
        }

        /// <summary>
        /// 品目が無ければ終了: a missing item goes through Err.Exit with the table caption
        /// appended, as GetItemRc does when it is given a table.
        /// </summary>
        public bool CheckItemErrExit(string Code, string Bumo, string TableCaption)
        {
            return GetItemRc(Code, Bumo, ref itemMemory, TableCaption);
        }

        /// <summary>
        /// The name of a form's data panel number gNum, under which its settings are stored
        /// with the form's name: "Data" and the number, as DataHouseControl reads its main panel's
        /// name ("Data0").
        /// </summary>
        public string DhName(string FrmName, int gNum)
        {
            return "Data" + gNum.ToString();
        }

        /// <summary>
        /// The largest ID now in the table, from the ID column that IDTbls names for it (0 for an
        /// empty table, one without an ID column, or one not created, such as the Mikan kinds that
        /// the DB tool builds only in develop mode).
        /// </summary>
        public int RestMaxID_fromTbl(string Tbl)
        {
            string idField;
            if (!IDTbls.TryGetValue(Tbl, out idField) || !AppStartup.Teigi.GetTable(Tbl).IsCreated) return 0;
            return GetInt("select max(" + idField + ") from " + Tbl);
        }
    }
}

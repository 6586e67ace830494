/*
 * Checks that the control table holds rows whose ENTRY is ORDERWORK and ORDERSLIP, counting each
 * with a select query. Each missing entry shows a translated message plus the name and sets the
 * error flag.
 */
using System;
using System.Linq;
using AlneNix;

namespace Inventory
{
    public class OrderTableChecker
    {
        /// <summary>
        /// Must be set before ExistsSetErr runs, because the lookup query uses it to format the
        /// entry name.
        /// </summary>
        public AlneNix.InventoryCalculator Database;
        public AlneNix.ContStore CL_Set;


        /// <summary>
        /// ORDERWORKとORDERSLIPテーブルが無い場合警告する。
        /// </summary>
        /// <returns>True..エラー(ORDERWORKかORDERSLIPが無い）False..OK</returns>
        public bool ExistsSetErr()
        {
            bool val_er = false;

            AlneNix.ContData Ctbl = new AlneNix.ContData();

            // テーブル有無調査
            Func<string, int> GetSQL = (pmsg) =>
            {
                int ret = 0;

                // A failed query leaves the count at 0, so it is treated the same as a missing
                // entry.
                if (Ctbl.GetSQL(pmsg))
                {
                    ret = Ctbl.RecordCount;
                }
                return ret;
            };

            Func<string, bool> IsCheckTable = (name) =>
            {
                string tbl = "select TEXTVAL from " + AlneNix.AppGlobals.ContTbl +
                             " where ENTRY=" + Database.MojiIns(name);

                return GetSQL(tbl) > 0;
            };

            string name = "ORDERWORK";
            string msg = AlneNix.MessageTranslator.TransMsg(45195);
            if (!IsCheckTable(name))
            {
                val_er = true;
                AlneNix.AppGlobals.UL.MsgS(msg + name, null);
            }
            // This check runs even when ORDERWORK failed, so both messages can appear.
            name = "ORDERSLIP";
            msg = AlneNix.MessageTranslator.TransMsg(45196);
            if (!IsCheckTable(name))
            {
                val_er = true;
               AlneNix.AppGlobals.UL.MsgS(msg + name, null);
            }


            return val_er;
        }



    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using AlneNix;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// The program's own definitions of the master screens' panels (menu family I) and of the
        /// search windows that look those masters up, as ProgramDefault gives them: the main
        /// table "TABLE alias KEYFIELD" (key 7), the query over it under that alias (5, 6), its
        /// order (9), and the table's fields with the table's own captions (3, 4), from which
        /// the grid and the detail panel's edit fields are laid out. Panels that borrow another
        /// panel's query (an AlterDh) get none.
        /// </summary>
        static partial void MasterDefaults(string FrmName, int gNum, string[] def)
        {
            string[] table = null;
            switch (FrmName + gNum)
            {
                case "MSect0": table = new[] { "XSECT", "s", "BUMO", "s.BUMO" }; break;
                case "MWMan0": table = new[] { "XWMAN", "w", "WMAN", "w.WMAN, w.VENDOR" }; break;
                case "MCurr0": table = new[] { "XCURR", "c", "CURRE", "c.CURRE, c.TDATE" }; break;
                case "MBank0": table = new[] { "XBANK", "b", "BANK", "b.BANK" }; break;
                case "MCust0": table = new[] { "XCUST", "c", "CUST", "c.CUST" }; break;
                case "MPay0": table = new[] { "XPAYM", "m", "PAYEECODE", "m.PAYEECODE" }; break;
                case "MWork0": table = new[] { "XWORK", "w", "WCODE", "w.WCODE" }; break;
                case "MArea0": table = new[] { "XAREA", "a", "AREA", "a.AREA" }; break;
                case "MVhcl0": table = new[] { "XVHCL", "v", "VEHICLE", "v.VEHICLE" }; break;
            }
            if (table != null)
            {
                TablePanel(def, table[0], table[1], table[2], table[3]);
            }
        }

        static void TablePanel(string[] def, string tbl, string alias, string key, string order)
        {
            TxTable t = AppStartup.Teigi.GetTable(tbl);
            List<string> fields = t.GetFieldNameList;
            def[3] = string.Join(",", fields);
            def[4] = string.Join(",", fields.Select(f => t.GetField(f).Caption));
            def[5] = "select " + alias + ".*";
            def[6] = " from " + tbl + " " + alias;
            def[7] = tbl + " " + alias + " " + key;
            def[9] = " order by " + order;
        }
    }
}

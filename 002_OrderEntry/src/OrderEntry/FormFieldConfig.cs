/*
 * Loads the stored settings of one data panel of a screen into a DataHouseControl and returns the
 * panel's query. EachDataHouse records the screen name, panel name, display mode and session in
 * static fields, builds the program's defaults for keys 0 to 20 (ProgramDefault and the family
 * hooks), and then asks GetEach for each key in turn. GetEach reads the stored value for a key
 * from the field table (EfldTbl) or from ClientDb, and falls back to the default, adding USERNOTE
 * to panel 0's field and caption lists under the conditions it checks. Most stored lists are read
 * from the user's own rows, then the user's group, then the shared ALL rows, and the first tier
 * that has rows wins. GetEach and GetZokuseiStr read the statics that EachDataHouse sets, so they
 * depend on it having set them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using AlneNix;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        #region "Public変数"
        /// <summary>
        /// Screen name used by every stored lookup GetEach makes; EachDataHouse sets it before any
        /// key is read.
        /// </summary>
        public static string CurrentFormName;
        /// <summary>
        /// Panel name from Db.DhName, passed to ClientDb.GetRc for the keys read from there.
        /// </summary>
        public static string _DhName;
        /// <summary>
        /// Main table of the panel, cut from key 7's value; it is empty until key 7 is read, and
        /// the USERNOTE and DCDATE rules in GetEach test it.
        /// </summary>
        public static string _MainTbl;
        #endregion

        #region "Private変数"
        /// <summary>
        /// 0 reads every key, 1 only the tab title (key 1), 2 the title and main table (keys 1 and
        /// 7); EachDataHouse resets it to 0 when it finishes.
        /// </summary>
        private static int DisplayMode;
        // The catalog's function names (its fcXxx fields less "fc"), read once: ProgramDefault matches a screen name to them.
        private static readonly string[] FuncNames = typeof(FunctionCatalog).GetFields().Where(f => f.FieldType == typeof(FuncItem)).Select(f => f.Name.Remove(0, 2)).ToArray();
        #endregion

        /// <summary>
        /// PgIDBef
        /// </summary>
        /// <returns></returns>
        public static string EachDataHouse(DataEntryForm Frm, DataHouseControl Dh, int gNum)
        {
            // Reads every key (display mode 0) against the ledger database, which also gives the
            // panel name.
            return EachDataHouse(Frm.Name, Dh, gNum, true, 0, AppStartup.LedgerDb, false);
        }

        /// <summary>
        /// Reads the stored settings of data panel gNum of screen FrmName into Dh, each through
        /// GetEach (so a missing setting falls back to the program's own definition of the panel,
        /// ProgramDefault, or for a user form's panel to its tab row in XETAB), and returns the
        /// panel's query (select, from, where and order by joined). _DisplayMode 1 reads only the
        /// tab title and returns "". ForPanel and FromFieldList are taken as the callers pass them;
        /// nothing in the reading depends on them.
        /// </summary>
        public static string EachDataHouse(string FrmName, DataHouseControl Dh, int gNum, bool ForPanel, int _DisplayMode, InventoryCalculator Db, bool FromFieldList)
        {
            // These statics are the context GetEach reads. _MainTbl is cleared so a previous
            // panel's table cannot steer the USERNOTE rule for keys 0 to 2, which are read before
            // key 7.
            CurrentFormName = FrmName;
            _DhName = Db.DhName(FrmName, gNum);
            _MainTbl = "";
            DisplayMode = _DisplayMode;
            // GetEach tests this session's OwnerFrm, and GetZokuseiStr calls MentImeList on it.
            currentSession = Dh;
            // DisplayMode is set above because ProgramDefault reads it for its mode 1 title
            // fallback.
            string[] def = ProgramDefault(FrmName, gNum);
            // A user form's panel is defined by its tab row, which the field editor writes.
            TabDataAccess tab = Dh.IsUserForm ? new TabDataAccess() : null;
            // GetSQLParams fills {0} and {1} with FrmName and gNum; when no tab row matches, def
            // keeps the program defaults.
            if (tab != null && tab.GetSQLParams("select * from " + AppStartup.ETabTbl + " where FORMNAME={0} and TABNUM={1}", FrmName, gNum))
            {
                // Only the title and query parts (keys 1, 5 to 9, 19 and 20) come from the tab
                // row; layout keys keep the program defaults, and stored rows can still override
                // any of them in GetEach.
                def[1] = tab.TabTitle; def[5] = tab.SelectStr; def[6] = tab.FromStr; def[7] = tab.MainTable;
                def[8] = tab.WhereStr; def[9] = tab.OrderByStr; def[19] = tab.GroupByStr; def[20] = tab.UnionStr;
            }
            try
            {
                // The keys are read one by one; each result replaces the matching DataHouseControl
                // string, so a stored value wins over def only when GetEach finds one.
                Dh.FrmTitleStr = GetEach(0, def[0], gNum);
                Dh.TabTitleStr = GetEach(1, def[1], gNum);
                // Key 7 must come before the field keys, which read _MainTbl.
                Dh.MainTblStr = GetEach(7, def[7], gNum);
                Dh.GrdWidthStr = GetEach(2, def[2], gNum);
                // Cleared so the list holds only this panel's default fields, which GetEach
                // appends upper-cased while it reads key 3.
                Dh.OrgFieldList.Clear();
                Dh.GrdFieldStr = GetEach(3, def[3], gNum, Dh.OrgFieldList);
                Dh.GrdCaptnStr = GetEach(4, def[4], gNum);
                Dh.SelectOrgStr = GetEach(5, def[5], gNum);
                Dh.FromOrgStr = GetEach(6, def[6], gNum);
                Dh.WhereOrgStr = GetEach(8, def[8], gNum);
                Dh.OrderByOrgStr = GetEach(9, def[9], gNum);
                Dh.EditSizeStr = GetEach(10, def[10], gNum);
                Dh.GrdPullDownStr = GetEach(11, def[11], gNum);
                Dh.DropDownStr = GetEach(12, def[12], gNum);
                Dh.ZokuseiStr = GetEach(13, def[13], gNum);
                Dh.TabOrderStr = GetEach(14, def[14], gNum);
                Dh.UserSQLStr = GetEach(15, def[15], gNum);
                Dh.NoDispStr = GetEach(16, def[16], gNum);
                Dh.OrderByPrintStr = GetEach(17, def[17], gNum);
                Dh.RequiredFieldStr = GetEach(18, def[18], gNum);
                Dh.GroupByOrgStr = GetEach(19, def[19], gNum);
                Dh.UnionOrgStr = GetEach(20, def[20], gNum);
            }
            finally
            {
                // Without this reset, an exception during a mode 1 or 2 read would leave later
                // GetEach calls returning "" for most keys.
                DisplayMode = 0;
            }
            // Group by and union are stored on Dh but not part of this string. Example: "select
            // c.*", " from XCALE c" and an empty where and order by give "select c.*  from XCALE
            // c", because only the ends are trimmed.
            return (Dh.SelectOrgStr + " " + Dh.FromOrgStr + " " + Dh.WhereOrgStr + " " + Dh.OrderByOrgStr).Trim();
        }

        /// <summary>
        /// The program's own definition of data panel gNum of a screen, by GetEach key (0 title ..
        /// 20 union), for the keys that XEFLD and XCONT don't hold; "" where the program gives none.
        /// The calendar master (MCale) lays out its grid as its code reads it (CaleMakeForm: four
        /// key columns, day d in column d + 3, DAYN after the days; PrepareSQL fills [CALETYPE]).
        /// </summary>
        static string[] ProgramDefault(string FrmName, int gNum)
        {
            // One slot per GetEach key 0 to 20; a slot left "" means no default, so a key with no
            // stored value comes back "" (or only USERNOTE additions do not apply, as they need a
            // non-empty default).
            string[] def = Enumerable.Repeat("", 21).ToArray();
            // The field editor names a screen by its function's name, upper-cased by the catalog
            // (FunctionCatalog.ClearFuncList), as SQL Server's lookups ignore case: so do these.
            FrmName = FuncNames.FirstOrDefault(n => string.Equals(n, FrmName, StringComparison.OrdinalIgnoreCase)) ?? FrmName;
            // Only panel 0 of the calendar master gets this layout; its other panels are left to
            // the hooks below.
            if (FrmName == "MCale" && gNum == 0)
            {
                IEnumerable<int> days = Enumerable.Range(1, 31);
                // Four key widths, 31 day widths and one for DAYN: 36 widths, one for each field
                // of def[3].
                def[2] = "60,40,40,40," + string.Join(",", days.Select(d => "40")) + ",40";
                // The day fields run WDAYNUM1 to WDAYNUM31, matching the width list item for item.
                def[3] = "CALENAME,CALETYPE,CALENO,CALES," + string.Join(",", days.Select(d => "WDAYNUM" + d)) + ",DAYN";
                // Captions: four translated messages for the key columns, "1" to "31" for the days
                // and message 3213 for DAYN, again 36 items.
                def[4] = string.Join(",", new[] { 42801, 44407, 3190, 3212 }.Select(id => MessageTranslator.TransMsg(id))
                    .Concat(days.Select(d => d.ToString())).Concat(new[] { MessageTranslator.TransMsg(3213) }));
                // Sets the select, from, main table and order by (def[5], def[6], def[7], def[9])
                // for the calendar table under alias c.
                TableQuery(def, "XCALE", "c", "CALENAME", "c.CALENAME, c.CALETYPE, c.CALENO, c.CALES");
                def[8] = " where [CALETYPE]";
            }
            // Every hook gets the same def and may overwrite what earlier steps wrote, so a later
            // hook wins; a partial method with no implementation is removed along with its call,
            // leaving def as it was.
            MasterDefaults(FrmName, gNum, def);
            SalesDefaults(FrmName, gNum, def);
            PlanDefaults(FrmName, gNum, def);
            MateDefaults(FrmName, gNum, def);
            InquiryDefaults(FrmName, gNum, def);
            MaintenanceDefaults(FrmName, gNum, def);
            // The field editor lists a screen's panels by their titles, read alone (DisplayMode 1,
            // which only it asks for): a defined panel with none goes by its main table's caption.
            if (DisplayMode == 1 && def[1] == "" && def[7] != "") def[1] = AppStartup.Teigi.GetTable(def[7].Split(' ')[0])?.TableCaption ?? "";
            return def;
        }

        // The program's definitions of the other screens' panels, by menu family, each in its
        // FormFieldConfig.<family>.cs; they fill def as ProgramDefault does.
        static partial void MasterDefaults(string FrmName, int gNum, string[] def);
        static partial void SalesDefaults(string FrmName, int gNum, string[] def);
        static partial void PlanDefaults(string FrmName, int gNum, string[] def);
        static partial void MateDefaults(string FrmName, int gNum, string[] def);
        static partial void InquiryDefaults(string FrmName, int gNum, string[] def);
        static partial void MaintenanceDefaults(string FrmName, int gNum, string[] def);

        /// <summary>A table's query: def[5] and def[6] its rows under alias, def[7] the table, alias
        /// and key field ("TABLE alias,KEY", as DataHouseControl parses it), def[9] the order by
        /// when one is given.</summary>
        static void TableQuery(string[] def, string table, string alias, string key, string order = null)
        {
            // Example: table "XCALE", alias "c", key "CALENAME" gives "select c.*", " from XCALE
            // c" and "XCALE c,CALENAME".
            def[5] = "select " + alias + ".*";
            def[6] = " from " + table + " " + alias;
            def[7] = table + " " + alias + "," + key;
            // With no order given, def[9] is left as it was, so an order by written earlier stays.
            if (order != null) def[9] = " order by " + order;
        }

        /// <summary>Fields (def[3], "F1,F2,..") with their captions (def[4]): each the caption that the
        /// first of the tables defining the field gives it, else the field's name.</summary>
        static void Fields(string[] def, string fields, params string[] tables)
        {
            def[3] = fields;
            // Captions keep the order of the fields, so def[3] and def[4] line up item for item.
            // Example: with tables "XPICK", "XHEAD", a field both define takes XPICK's caption,
            // one only XHEAD defines takes XHEAD's, and a field neither defines keeps its own
            // name.
            def[4] = string.Join(",", fields.Split(',').Select(f => tables.Select(t => AppStartup.Teigi.GetTable(t))
                .Where(t => t.GetFieldNameList.Contains(f)).Select(t => t.GetField(f).Caption).DefaultIfEmpty(f).First()));
        }

        /// <summary>The navigator of the picking results (ActEntryForm, PickActForm) over the picks under
        /// alias: the boxes the forms find by name, with the item's NAME and the stores' names.</summary>
        static void PickNavigator(string[] def, string alias)
        {
            // Appends to def[5] and def[6], so the table's select and from under the same alias
            // must already be there; otherwise the text starts with ", h.NAME".
            def[5] += ", h.NAME, m.BNAME as MOTONAME, k.BNAME as HOKANNAME";
            // Left joins keep every pick row even when the item or a store code has no match;
            // XSECT is joined twice, under m for MOTO and k for HOKAN, so each gets its own name
            // column.
            def[6] += " left join XHEAD h on h.CODE=" + alias + ".CODE left join XSECT m on m.BUMO=" + alias + ".MOTO left join XSECT k on k.BUMO=" + alias + ".HOKAN";
            // XPICK comes before XHEAD, so XPICK's caption wins for a field both define; the
            // aliased MOTONAME and HOKANNAME take their own names as captions unless one of these
            // tables defines them.
            Fields(def, "PORDER,PEDA,CODE,NAME,MOTO,MOTONAME,HOKAN,HOKANNAME,SEIBAN,BEDA,LOTNAME,HID", "XPICK", "XHEAD");
        }

        #region "PgIDBef setText&GetText"
        /// <summary>
        /// Returns the value of key i for panel gNum of CurrentFormName: the stored value when one
        /// is found, otherwise defstr under the fallback rules below. Key 7 never reads stored
        /// data; it sets _MainTbl and returns defstr.
        /// </summary>
        public static string GetEach(int i, string defstr, int gNum, List<string> OrgList = null)
        {
            // When disabled, the default is returned before anything else, so OrgList is not
            // filled and key 7 does not update _MainTbl.
            if (isDisabled) { return defstr; }
            // The mode checks come before any database read; in mode 2, key 7 still sets _MainTbl.
            if (DisplayMode == 1 && i != 1) { return ""; }
            if (DisplayMode == 2 && (i != 1 && i != 7)) { return ""; }

            // With either flag set, only the title and query keys (0, 1, 5 to 9, 19, 20) go on;
            // every other key gives "" without reading anything, not even its default.
            if ((GetDefaultSQLFromEnvField || GetChangedSQLFromEnvField) && (i != 0 && i != 1 && i != 5 && i != 6 && i != 7 && i != 8 && i != 9 && i != 19 && i != 20))
            { return ""; }

            // gx names the setting (for key 2 also the column read from EFLD), gy its scope; a key
            // outside 0 to 20 leaves gx "" and gy pub.
            string gx = "";
            AppGlobals.AttribType gy = AppGlobals.AttribType.pub;
            TContRc gz = new TContRc { };

            // With GetDefaultSQLFromEnvField set, no stored value is read: gz stays as constructed
            // and the fallback below decides the result.
            if (!GetDefaultSQLFromEnvField)
            {
                switch (i)
                {
                    case 0:
                        gx = "FormTitle";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 1:
                        gx = "Title";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 2:
                        gx = "Width";
                        gy = AppGlobals.AttribType.prv;
                        break;
                    case 3:
                        gx = "Field";
                        gy = AppGlobals.AttribType.prv;
                        string fullTxt = defstr;
                        fullTxt = fullTxt.ToUpper();
                        // OrgList receives the default's fields upper-cased, not the stored ones;
                        // with OrgList null the loop does not run.
                        while (!String.IsNullOrEmpty(fullTxt) && OrgList != null)
                        {
                            OrgList.Add(StringHelper.CutStr(ref fullTxt));
                        }
                        break;
                    case 4:
                        gx = "Caption";
                        gy = AppGlobals.AttribType.prv;
                        break;
                    case 5:
                        gx = "select";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 6:
                        gx = "from";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 7:
                        string fullTxt2 = defstr;
                        // The main table always comes from the default or the tab row. _MainTbl
                        // takes what CutStr cuts before the first space, which for the "TABLE
                        // alias,KEY" form is the table.
                        _MainTbl = StringHelper.CutStr(" ", ref fullTxt2);
                        return defstr;
                    case 8:
                        gx = "where";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 9:
                        gx = "Orderby";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 10:
                        gx = "EditSize";
                        gy = AppGlobals.AttribType.pub;
                        // Example: an empty default with edit width 400, height 300 and box left
                        // 100 becomes "400,300,100"; it is only used if no stored value is found.
                        if (TextExtensions.isNull(defstr))
                        {
                            defstr = AppStartup.Network.EditWidth.ToString() + "," + AppStartup.Network.EditHeight.ToString() + "," + AppStartup.Network.EditBxLeft.ToString();
                        }
                        break;
                    case 11:
                        gx = "PullDownList";
                        gy = AppGlobals.AttribType.prv;
                        break;
                    case 12:
                        gx = "DropDownList";
                        gy = AppGlobals.AttribType.pub;
                        if (!AppStartup.Network.CanSetDropDownList)
                        {
                            // Returns the default without a stored lookup, with the marker put
                            // before each comma: "A=1,B=2" becomes "A=1////--<Kugiri>--////,B=2".
                            return defstr.Replace(",", "////--<Kugiri>--////,");
                        }
                        break;
                    case 13:
                        gx = "Zokusei";
                        gy = AppGlobals.AttribType.prv;
                        break;
                    case 14:
                        gx = "TabOrder";
                        gy = AppGlobals.AttribType.prv;
                        break;
                    case 15:
                        gx = "UserSQL";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 16:
                        gx = "NoDisp";
                        gy = AppGlobals.AttribType.prv;
                        break;
                    case 17:
                        gx = "OrderbyPrint";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 18:
                        gx = "RequiredField";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 19:
                        gx = "Groupby";
                        gy = AppGlobals.AttribType.pub;
                        break;
                    case 20:
                        gx = "Union";
                        gy = AppGlobals.AttribType.pub;
                        break;
                }

                // "ALL" makes the shared rows the first tier for pub keys; "" for prv keys is
                // replaced with the current user's ID by GetCommaSeparatedValuesFromEfld and
                // GetZokuseiStr, while GetRc receives it as it is.
                string FrmCnt;
                if (gy == AppGlobals.AttribType.pub)
                {
                    FrmCnt = "ALL";
                }
                else
                {
                    FrmCnt = "";
                }


                // Fields and captions are always read for the current user, whatever their scope
                // says.
                if (TextExtensions.In(i, new int[] { 3 }))
                {
                    gz.TextVal = GetFieldStr(AppGlobals.MyUserID, CurrentFormName, gNum);
                }
                else if (i == 2)
                {
                    // Joins each row's Width column, in SEQ order, into "60,40,...".
                    gz.TextVal = GetCommaSeparatedValuesFromEfld(FrmCnt, CurrentFormName, gNum, gx, gy);
                }
                else if (TextExtensions.In(i, new int[] { 4 }))
                {
                    gz.TextVal = GetTitleStr(AppGlobals.MyUserID, CurrentFormName, gNum);
                }
                else if (i == 11)
                {
                    // Lists the FIELD names whose GRDPULLDOWN passes CJm.IsYes; the "GRDPULLDOWN
                    // != -1" filter narrows only the user's own query, not the group or ALL tiers.
                    gz.TextVal = GetCommaSeparatedValuesFromEfld(FrmCnt, CurrentFormName, gNum, "FIELD", gy, drw => CJm.IsYes(drw["GRDPULLDOWN"]), "GRDPULLDOWN");
                }
                else if (i == 12)
                {
                    // Drop-down lists and user SQL are read from the shared ALL rows only.
                    gz.TextVal = GetDropDownStr(CurrentFormName, gNum);
                }
                else if (i == 13)
                {
                    gz.TextVal = GetZokuseiStr(FrmCnt, CurrentFormName, gNum);
                }
                else if (i == 14)
                {
                    // Takes TABORDER values from rows where it is not null, filtered the same way
                    // on the user's own query.
                    gz.TextVal = GetCommaSeparatedValuesFromEfld(FrmCnt, CurrentFormName, gNum, "TABORDER", gy, drw => !(drw["TABORDER"] is DBNull), "TABORDER");
                }
                else if (i == 15)
                {
                    gz.TextVal = GetUserSqlStr(CurrentFormName, gNum);
                }
                else if (i == 16)
                {
                    gz.TextVal = GetCommaSeparatedValuesFromEfld(FrmCnt, CurrentFormName, gNum, "FIELD", gy, drw => CJm.IsYes(drw["DODISP"]), "DODISP");
                }
                else if (i == 18)
                {
                    // No column filter is passed, so the user's own rows are taken as they are.
                    gz.TextVal = GetCommaSeparatedValuesFromEfld(FrmCnt, CurrentFormName, gNum, "FIELD", gy, drw => CJm.IsYes(drw["REQUIRED"]), "");
                }
                else if (i == 8)
                {
                    // GetWhereStr receives the default where clause along with the user, screen
                    // and panel.
                    gz.TextVal = GetWhereStr(defstr, AppGlobals.MyUserID, CurrentFormName, gNum.ToString());
                }
                else
                {
                    // Keys 0, 1, 5, 6, 9, 10, 17, 19 and 20 are read through ClientDb.GetRc under
                    // the panel name; key 10's computed default serves only as fallback.
                    gz = AppStartup.ClientDb.GetRc(FrmCnt, CurrentFormName, _DhName, gx, gNum.ToString(), 0, 0, "", gy);
                }
            }



            // No stored value: the default decides the result.
            if (TextExtensions.isNull(gz.TextVal))
            {
                // With GetChangedSQLFromEnvField set, only the two title keys fall back to their
                // defaults; every other key gives "".
                if (GetChangedSQLFromEnvField && (i != 0 && i != 1))
                { return ""; }

                // The key 12 default gets the same marker as the CanSetDropDownList branch; a
                // default without a comma is left unchanged.
                if (i == 12 && defstr.Contains(","))
                {
                    defstr = defstr.Replace(",", "////--<Kugiri>--////,");
                }

                // The USERNOTE rule applies only to panel 0, a non-empty default and a session
                // that EachDataHouse has set.
                if ((gNum == 0) && TextExtensions.isNotNull(defstr) && TextExtensions.isNotNull(currentSession))
                {
                    // It applies when the panel has no owner form and its main table is not XCALE,
                    // XSEIK or XDICT, or when the owner form's FrmCnt has UseUserNote set.
                    if (((TextExtensions.isNull(currentSession.OwnerFrm) && TextExtensions.NotIn(_MainTbl, new string[] { "XCALE", "XSEIK", "XDICT" }))
                        || (TextExtensions.isNotNull(currentSession.OwnerFrm) && currentSession.OwnerFrm.FrmCnt.UseUserNote == true)))
                    {
                        // Any key in this branch loses one trailing comma, so a field default
                        // "CODE,NAME," becomes "CODE,NAME,USERNOTE" rather than
                        // "CODE,NAME,,USERNOTE".
                        if (defstr.EndsWith(",") == true)
                        {
                            defstr = defstr.Remove(defstr.Length - 1, 1);
                        }
                        gz.TextVal = defstr;

                        if (i == 3)
                        {
                            gz.TextVal = defstr + ",USERNOTE";
                        }
                        else if (i == 4)
                        {
                            // The caption list gets the added USERNOTE field's caption, message
                            // 30045, after one separator (the message may start with its own).
                            gz.TextVal = defstr + "," + MessageTranslator.TransMsg(30045).TrimStart(',');
                        }
                    }
                    else
                    {
                        gz.TextVal = defstr;
                    }
                }
                else
                {
                    gz.TextVal = defstr;//クラス情報と若干違うがコンバートではクラス情報が取れないので飛び先情報で対応
                }
            }
            else if ((i == 16) && (gNum == 1))
            {
                // With no session, no owner form, or DeliveryForm2.Frm as owner, and XDLVM as main
                // table, "NAME,ADDR" becomes "NAME,ADDR,DCDATE"; a list already holding ",DCDATE"
                // is left unchanged.
                if ((currentSession == null) || (TextExtensions.isNull(currentSession.OwnerFrm)) || (TextExtensions.In(currentSession.OwnerFrm, new Form[] { DeliveryForm2.Frm })))
                {
                    //印刷関数等では取れないため、印刷時で使っている＠＠物件情報マスタ等は必要な項目を強制付加
                    if ((TextExtensions.In(_MainTbl, new string[] { "XDLVM" }))
                        && (TextExtensions.Pos(gz.TextVal, ",DCDATE") <= 0))
                    { gz.TextVal += ",DCDATE"; }
                }
            }
            return gz.TextVal;
        }

        /// <summary>
        /// Reads the same keys as GetEach with the same defaults and fallback, but without the
        /// isDisabled and env-field checks and without the EFLD readers: keys 3, 4 and 12 come from
        /// GetRc_byLang, the rest from GetRc. Key 4 is named "Header", key 21 "FieldType" is added,
        /// and a key 12 default gets no marker.
        /// </summary>
        public static string GetEachVer40(int i, string defstr, int gNum, List<string> OrgList = null)
        {
            if (DisplayMode == 1 && i != 1) { return ""; }
            if (DisplayMode == 2 && (i != 1 && i != 7)) { return ""; }

            string gx = "";
            AppGlobals.AttribType gy = AppGlobals.AttribType.pub;
            TContRc gz = new TContRc { };

            switch (i)
            {
                case 0:
                    gx = "FormTitle";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 1:
                    gx = "Title";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 2:
                    gx = "Width";
                    gy = AppGlobals.AttribType.prv;
                    break;
                case 3:
                    gx = "Field";
                    gy = AppGlobals.AttribType.prv;
                    string fullTxt = defstr;
                    fullTxt = fullTxt.ToUpper();
                    while (!String.IsNullOrEmpty(fullTxt) && OrgList != null)
                    {
                        OrgList.Add(StringHelper.CutStr(ref fullTxt));
                    }
                    break;
                case 4:
                    gx = "Header";
                    gy = AppGlobals.AttribType.prv;
                    break;
                case 5:
                    gx = "select";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 6:
                    gx = "from";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 7:
                    string fullTxt2 = defstr;
                    _MainTbl = StringHelper.CutStr(" ", ref fullTxt2);
                    return defstr;
                case 8:
                    gx = "where";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 9:
                    gx = "Orderby";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 10:
                    gx = "EditSize";
                    gy = AppGlobals.AttribType.pub;
                    if (TextExtensions.isNull(defstr))
                    {
                        defstr = AppStartup.Network.EditWidth.ToString() + "," + AppStartup.Network.EditHeight.ToString() + "," + AppStartup.Network.EditBxLeft.ToString();
                    }
                    break;
                case 11:
                    gx = "PullDownList";
                    gy = AppGlobals.AttribType.prv;
                    break;
                case 12:
                    gx = "DropDownList";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 13:
                    gx = "Zokusei";
                    gy = AppGlobals.AttribType.prv;
                    break;
                case 14:
                    gx = "TabOrder";
                    gy = AppGlobals.AttribType.prv;
                    break;
                case 15:
                    gx = "UserSQL";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 16:
                    gx = "NoDisp";
                    gy = AppGlobals.AttribType.prv;
                    break;
                case 17:
                    gx = "OrderbyPrint";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 18:
                    gx = "RequiredField";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 19:
                    gx = "Groupby";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 20:
                    gx = "Union";
                    gy = AppGlobals.AttribType.pub;
                    break;
                case 21:
                    gx = "FieldType";
                    gy = AppGlobals.AttribType.pub;
                    break;
            }

            string FrmCnt;
            if (gy == AppGlobals.AttribType.pub)
            {
                FrmCnt = "ALL";
            }
            else
            {
                FrmCnt = "";
            }

            // Fields, headers and drop-down lists are read by language; the other keys through
            // GetRc as in GetEach.
            if (TextExtensions.In(i, new int[] { 3, 4, 12 }))
            {
                gz = AppStartup.ClientDb.GetRc_byLang(FrmCnt, CurrentFormName, _DhName, gx, gNum.ToString(), 0, 0, "", gy);
            }
            else
            {
                gz = AppStartup.ClientDb.GetRc(FrmCnt, CurrentFormName, _DhName, gx, gNum.ToString(), 0, 0, "", gy);
            }

            if (TextExtensions.isNull(gz.TextVal))
            {
                if ((gNum == 0) && TextExtensions.isNotNull(defstr) && TextExtensions.isNotNull(currentSession))
                {
                    if (((TextExtensions.isNull(currentSession.OwnerFrm) && TextExtensions.NotIn(_MainTbl, new string[] { "XCALE", "XSEIK", "XDICT" }))
                        || (TextExtensions.isNotNull(currentSession.OwnerFrm) && currentSession.OwnerFrm.FrmCnt.UseUserNote == true)))
                    {
                        if (defstr.EndsWith(",") == true)
                        {
                            defstr = defstr.Remove(defstr.Length - 1, 1);
                        }
                        gz.TextVal = defstr;

                        if (i == 3)
                        {
                            gz.TextVal = defstr + ",USERNOTE";
                        }
                        else if (i == 4)
                        {
                            // Message 30045 is appended as it stands, with no comma added here.
                            gz.TextVal = defstr + MessageTranslator.TransMsg(30045);
                        }
                    }
                    else
                    {
                        gz.TextVal = defstr;
                    }
                }
                else
                {
                    gz.TextVal = defstr;//クラス情報と若干違うがコンバートではクラス情報が取れないので飛び先情報で対応
                }
            }
            else if ((i == 16) && (gNum == 1))
            {
                if ((currentSession == null) || (TextExtensions.isNull(currentSession.OwnerFrm)) || (TextExtensions.In(currentSession.OwnerFrm, new Form[] { DeliveryForm2.Frm })))
                {
                    //印刷関数等では取れないため、常に印刷時で使っている＠＠物件情報マスタ等は必要な項目を強制付加
                    if ((TextExtensions.In(_MainTbl, new string[] { "XDLVM" }))
                        && (TextExtensions.Pos(gz.TextVal, ",DCDATE") <= 0))
                    { gz.TextVal += ",DCDATE"; }
                }
            }
            return gz.TextVal;
        }


        /// <summary>
        /// 未定義のUSER IDとLANG MODEがあるかどうか
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="FormName"></param>
        /// <param name="DataNum"></param>
        /// <returns></returns>
        public static bool ExistUndifinedEfld(string UserId, string FormName, int DataNum)
        {
            //未定義のLANG MODEがあるかどうか
            if (0 < Database.GetInt("select count(*) from " + AppStartup.EfldTbl +
                    " where USERID=" + Database.QuoteValue(UserId) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(MessageTranslator.ReadLanguage.ToUpper()) +
                    " and DATANUM=" + DataNum +
                    " and GROUPLEVEL= -99"))
            {
                //未定義あり
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the items of dte that dtf also holds, in dte's order, then adds dtf's remaining
        /// items in dtf's order. Example: dte "A,B,C" and dtf "C,D,A" give "A,C,D". An empty list
        /// on either side returns the other unchanged.
        /// </summary>
        private static string MergeCommaLists(string dte, string dtf)
        {
            if (TextExtensions.isNull(dtf)) { return dte; }
            if (TextExtensions.isNull(dte)) { return dtf; }
            StringBuilder sb = new StringBuilder();
            List<string> lstProgDef = dte.Split(',').ToList();
            List<string> lstNoProgDef = dtf.Split(',').ToList();

            // Except is copied with ToList before removing, since removing from lstProgDef while
            // the lazy Except still enumerates it would throw; each item Except yields is removed
            // once, at its first occurrence.
            foreach (var item in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Except(lstProgDef, lstNoProgDef)))
            {
                lstProgDef.Remove(item);
            }

            // Items already present are not added again, so dtf's order only matters for the new
            // ones.
            foreach (var item in lstNoProgDef)
            {
                if (!lstProgDef.Contains(item))
                {
                    lstProgDef.Add(item);
                }
            }

            foreach (var item in lstProgDef)
            {
                if (sb.Length == 0) { sb.Append(item); } else { sb.Append(","); sb.Append(item); }
            }

            return sb.ToString();
        }

        /// <summary>
        /// WidthをEFLDから取得 
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="FormName"></param>
        /// <param name="DataNum"></param>
        /// <param name="Field"></param>
        /// <returns></returns>
        public static int GetWidth(string UserId, string FormName, int DataNum, string Field)
        {
            // Stays 0 when no tier has a row for the field.
            int iRetWidth = 0;
            string lang_mode = MessageTranslator.ReadLanguage.ToUpper();
            // The user's group comes from the GROUPS/MYGROUPID entry in MngeTbl; a group of "ALL"
            // skips the group tier.
            string MyGroup = AppStartup.ReportDb.GetStr("select TEXTVAL from " + AppStartup.MngeTbl + " where SECTION=" + Database.QuoteValue("GROUPS") + " and ENTRY=" + Database.QuoteValue("MYGROUPID") + " and USERID=" + Database.QuoteValue(UserId));
            FieldDataAccess dc = new FieldDataAccess();
            // The || stops at the first query that returns rows, so dc holds that tier's rows: the
            // user's own, then the group's, then ALL; Width is read from the first row in SEQ
            // order.
            if ((dc.GetSQL("select WIDTH from " + AppStartup.EfldTbl +//自分
                    " where USERID=" + Database.QuoteValue(UserId) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum +
                    " and FIELD=" + Database.QuoteValue(Field) +
                    "  order by SEQ")) ||
                (MyGroup != "ALL" && dc.GetSQL("select WIDTH from " + AppStartup.EfldTbl +//グループ
                    " where USERID=" + Database.QuoteValue(MyGroup) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum +
                    " and FIELD=" + Database.QuoteValue(Field) + " order by SEQ")) ||
                (dc.GetSQL("select WIDTH from " + AppStartup.EfldTbl +//基本
                    " where USERID=" + Database.QuoteValue("ALL") +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum +
                    " and FIELD=" + Database.QuoteValue(Field) + " order by SEQ")))
            {
                iRetWidth = dc.Width;
            }

            return iRetWidth;
        }

        /// <summary>
        /// Returns the panel's field list for the user, read through the tiers of
        /// GetCommaSeparatedValuesFromEfld.
        /// </summary>
        public static string GetFieldStr(string UserId, string FormName, int DataNum)
        {
            // When the user has rows at GROUPLEVEL -99 for this screen, panel and language, the
            // list is merged with the group or ALL fields: only fields those also hold stay, and
            // their extra fields are added.
            if (ExistUndifinedEfld(UserId, FormName, DataNum))
            {
                string progDefFld = GetCommaSeparatedValuesFromEfld(UserId, FormName, DataNum, "FIELD", AppGlobals.AttribType.prv);
                string allstr = GetParentKeys(UserId, FormName, DataNum);
                return MergeCommaLists(progDefFld, allstr);
            }
            else
            {
                return GetCommaSeparatedValuesFromEfld(UserId, FormName, DataNum, "FIELD", AppGlobals.AttribType.prv);
            }
        }

        /// <summary>
        /// Returns the captions that go with GetFieldStr's list for the same user, screen and
        /// panel.
        /// </summary>
        public static string GetTitleStr(string UserId, string FormName, int DataNum)
        {
            string retstr = "";
            if (ExistUndifinedEfld(UserId, FormName, DataNum))
            {
                // With a non-empty parent list, every merged field is a parent field, so each gets
                // the parent's caption in the merged order; with an empty one, the captions are
                // read as a plain list.
                retstr = GetParentCaptions(UserId, FormName, DataNum, GetFieldStr(UserId, FormName, DataNum));
            }
            else
            {
                retstr = GetCommaSeparatedValuesFromEfld(UserId, FormName, DataNum, "CAPTION", AppGlobals.AttribType.prv);
            }

            return retstr;
        }

        /// <summary>
        /// Joins the FIELD keys of GetParentEfldList with commas.
        /// </summary>
        private static string GetParentKeys(string UserId, string FormName, int DataNum)
        {
            StringBuilder sb = new StringBuilder();
            // An empty dictionary gives "", which MergeCommaLists treats as no parent list.
            foreach (var item in GetParentEfldList(UserId, FormName, DataNum))
            {
                if (sb.Length == 0) { sb.Append(item.Key); } else { sb.Append(","); sb.Append(item.Key);}
            }
            return sb.ToString();
        }

        private static string GetParentCaptions(string UserId, string FormName, int DataNum, string AllStr)
        {
            string sRet = "";
            var dc = GetParentEfldList(UserId, FormName, DataNum);
            // With no parent rows, the captions are read through the usual tiers instead.
            if (dc.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                // The loop runs at least once, even for an empty AllStr; a field the parent list
                // lacks adds no caption, so the result can have fewer items than AllStr.
                do
                {
                    string strkey = StringHelper.CutStr(ref AllStr);
                    if (dc.ContainsKey(strkey))
                    {
                        if (sb.Length == 0) { sb.Append(dc[strkey].Caption); } else { sb.Append(","); sb.Append(dc[strkey].Caption); }
                    }
                } while (TextExtensions.isNotNull(AllStr));

                sRet = sb.ToString();
            }
            else
            {
                sRet = GetCommaSeparatedValuesFromEfld(UserId, FormName, DataNum, "CAPTION", AppGlobals.AttribType.prv);
            }

            return sRet;
        }

        /// <summary>
        /// Reads the group's GROUPLEVEL 1 rows, or when the group is "ALL" or has none, the ALL
        /// rows at GROUPLEVEL 0; neither gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, TEfldRc> GetParentEfldList(string UserId, string FormName, int DataNum)
        {
            Dictionary<string, TEfldRc> Rc = new Dictionary<string, TEfldRc>();

            string lang_mode = MessageTranslator.ReadLanguage.ToUpper();
            string MyGroup = AppStartup.ReportDb.GetStr("select TEXTVAL from " + AppStartup.MngeTbl + " where SECTION=" + Database.QuoteValue("GROUPS") + " and ENTRY=" + Database.QuoteValue("MYGROUPID") + " and USERID=" + Database.QuoteValue(UserId));

            FieldDataAccess dc = new FieldDataAccess();
            if (MyGroup != "ALL"
                && (dc.GetSQL("select * from " + AppStartup.EfldTbl +//グループ
                    " where USERID=" + Database.QuoteValue(MyGroup) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " and GROUPLEVEL=1 order by SEQ")) ||
               (dc.GetSQL("select * from " + AppStartup.EfldTbl +//基本
                    " where USERID=" + Database.QuoteValue("ALL") +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " and GROUPLEVEL=0 order by SEQ")))
            {
                do
                {
                    // Keys are FIELD values, so each field may appear only once in the rows read:
                    // Dictionary.Add throws on a repeated key.
                    Rc.Add(dc.Field, dc.All);
                } while (dc.Next());
            }

            return Rc;
        }


        /// <summary>
        /// データテーブルよりカンマ区切りの文字列を抽出取得
        /// </summary>
        /// <returns></returns>
        public static string GetCommaSeparatedValuesFromEfld(string UserId, string FormName, int DataNum, string tgtColumn, AppGlobals.AttribType atr, Func<DataRow, bool> func = null, string Column = "")
        {
            // Returns "" when no tier has rows, or when func rejects every row.
            string retsql = "";

            //必要項目を抽出
            if (TextExtensions.isNull(UserId)) { UserId = AppGlobals.MyUserID; }

            string lang_mode = MessageTranslator.ReadLanguage.ToUpper();
            string MyGroup = AppStartup.ReportDb.GetStr("select TEXTVAL from " + AppStartup.MngeTbl + " where SECTION=" + Database.QuoteValue("GROUPS") + " and ENTRY=" + Database.QuoteValue("MYGROUPID") + " and USERID=" + Database.QuoteValue(UserId));

            string columnFilter = "";
            // Example: Column "TABORDER" adds " and TABORDER != -1" to the user's own query only.
            if (TextExtensions.isNotNull(Column)) { columnFilter = " and " + Column + " != -1"; }

            FieldDataAccess dc = new FieldDataAccess();
            // The first query with rows wins: own, then group (skipped for "ALL"), then ALL; each
            // is ordered by SEQ.
            if ((dc.GetSQL("select * from " + AppStartup.EfldTbl +//自分
                    " where USERID=" + Database.QuoteValue(UserId) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    columnFilter +
                    " order by SEQ")) ||

                (MyGroup != "ALL" && dc.GetSQL("select * from " + AppStartup.EfldTbl +//グループ
                    " where USERID=" + Database.QuoteValue(MyGroup) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " order by SEQ")) ||
                (dc.GetSQL("select * from " + AppStartup.EfldTbl +//基本
                    " where USERID=" + Database.QuoteValue("ALL") +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " order by SEQ")))
            {
                StringBuilder sb = new StringBuilder();

                if (TextExtensions.isNotNull(func))
                {
                    // With func, the rows of that tier are filtered and tgtColumn of the ones that
                    // pass are joined in their order; example: FIELD rows CODE (yes), NAME (no),
                    // QTY (yes) give "CODE,QTY".
                    var dtls = dc.Table.AsEnumerable().Where(func).ToArray();
                    foreach (var item in dtls)
                    {
                        if (sb.Length == 0) { sb.Append(item[tgtColumn]); } else { sb.Append(","); sb.Append(item[tgtColumn]); }
                        retsql = sb.ToString();
                    }
                }
                else
                {
                    // Without func, tgtColumn of every row is joined; the do-while relies on
                    // GetSQL having left dc on the first row.
                    do
                    {
                        if (sb.Length == 0) { sb.Append(dc.GetStr(tgtColumn)); } else { sb.Append(","); sb.Append(dc.GetStr(tgtColumn)); }
                    } while (dc.Next());

                    retsql = sb.ToString();
                }
            }

            return retsql;
        }


        /// <summary>
        /// Returns one entry per field with its display attributes, read at GROUPLEVEL 99 for the
        /// user, 1 for the group or 0 for ALL, first tier with rows winning.
        /// </summary>
        public static string GetZokuseiStr(string UserId, string FormName, int DataNum)
        {
            string retsql = "";

            //必要項目を抽出
            if (TextExtensions.isNull(UserId)) { UserId = AppGlobals.MyUserID; }

            string lang_mode = MessageTranslator.ReadLanguage.ToUpper();
            string MyGroup = AppStartup.ReportDb.GetStr("select TEXTVAL from " + AppStartup.MngeTbl + " where SECTION=" + Database.QuoteValue("GROUPS") + " and ENTRY=" + Database.QuoteValue("MYGROUPID") + " and USERID=" + Database.QuoteValue(UserId));

            FieldDataAccess dc = new FieldDataAccess();
            if ((dc.GetSQL("select * from " + AppStartup.EfldTbl +//自分
                    " where USERID=" + Database.QuoteValue(UserId) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " and GROUPLEVEL=99 order by SEQ")) ||

                (MyGroup != "ALL" && dc.GetSQL("select * from " + AppStartup.EfldTbl +//グループ
                    " where USERID=" + Database.QuoteValue(MyGroup) +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " and GROUPLEVEL=1 order by SEQ")) ||
                (dc.GetSQL("select * from " + AppStartup.EfldTbl +//基本
                    " where USERID=" + Database.QuoteValue("ALL") +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " and GROUPLEVEL=0 order by SEQ")))
            {
                StringBuilder sb = new StringBuilder();
                do
                {
                    string LineCnt = dc.LineCount.ToString();
                    string Upper = "";
                    if (dc.LabelUpper == 1) { Upper = "U"; }
                    string Half = "";
                    if (dc.HalfSize == 1) { Half = "H"; }
                    string FontSize = dc.FontSize.ToString();
                    string ROnly = "";
                    if (dc.ROnly == 1) { ROnly = "R"; }
                    string BColor = "";
                    if (TextExtensions.isNotNull(dc.BColor)) { BColor = dc.BColor; }
                    string FColor = "";
                    if (TextExtensions.isNotNull(dc.FColor)) { FColor = dc.FColor; }
                    string IMEMode = dc.IMEMode.ToString();
                    // A field's IME mode of 0 or more goes to the session EachDataHouse set, so
                    // currentSession must be set before this runs.
                    if (dc.IMEMode >= 0)
                    {
                        currentSession.MentImeList(null, dc.Field, dc.IMEMode);
                    }

                    // The pattern has slots {0} to {7}, so the IME mode passed last does not
                    // appear in the text. Example: CODE, 1 line, upper label, not half size, font
                    // 9, read-only, no colors gives "CODE=1;U;;9;R;;".
                    string retsqlone = string.Format("{0}={1};{2};{3};{4};{5};{6};{7}", dc.Field, LineCnt, Upper, Half, FontSize, ROnly, BColor, FColor, IMEMode);

                    if (sb.Length == 0) { sb.Append(retsqlone); } else { sb.Append(","); sb.Append(retsqlone); }
                } while (dc.Next());

                retsql = sb.ToString();
            }

            return retsql;
        }

        /// <summary>
        /// Returns "FIELD=list" entries for the shared rows of this screen and language whose
        /// DROPDOWN is set, joined by commas; "" when none.
        /// </summary>
        public static string GetDropDownStr(string FormName, int DataNum)
        {
            string retsql = "";

            string lang_mode = MessageTranslator.ReadLanguage.ToUpper();
            FieldDataAccess dc = new FieldDataAccess();
            if (dc.GetSQL("select FIELD,DROPDOWN from " + AppStartup.EfldTbl +
                    " where USERID=" + Database.QuoteValue("ALL") +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " and " + Database.IsNotNullForTextVal("DROPDOWN")))
            {
                StringBuilder sb = new StringBuilder();
                do
                {
                    // Every entry, the last included, ends with the marker:
                    // "CODE=a////--<Kugiri>--////,NAME=b////--<Kugiri>--////".
                    string retsqlone = string.Format("{0}={1}////--<Kugiri>--////", dc.Field, dc.DropDown);

                    if (sb.Length == 0) { sb.Append(retsqlone); } else { sb.Append(","); sb.Append(retsqlone); }
                } while (dc.Next());

                retsql = sb.ToString();
            }

            return retsql;
        }

        /// <summary>
        /// Returns "FIELD=sql" entries for the shared rows whose USERSQL is set; "" when none.
        /// </summary>
        public static string GetUserSqlStr(string FormName, int DataNum)
        {
            string retsql = "";

            string lang_mode = MessageTranslator.ReadLanguage.ToUpper();
            FieldDataAccess dc = new FieldDataAccess();
            if (dc.GetSQL("select FIELD,USERSQL from " + AppStartup.EfldTbl +
                    " where USERID=" + Database.QuoteValue("ALL") +
                    " and FORM=" + Database.QuoteValue(FormName.ToUpper()) +
                    " and LANG=" + Database.QuoteValue(lang_mode) +
                    " and DATANUM=" + DataNum.ToString() +
                    " and " + Database.IsNotNullForTextVal("USERSQL")))
            {
                StringBuilder sb = new StringBuilder();
                do
                {
                    string retsqlone = string.Format("{0}={1}", dc.Field, dc.UserSql);
                    // Entries are joined with semicolons, unlike the other lists, e.g.
                    // "CODE=select ...;NAME=select ...".
                    if (sb.Length == 0) { sb.Append(retsqlone); } else { sb.Append(";"); sb.Append(retsqlone); }
                } while (dc.Next());

                retsql = sb.ToString();
            }

            return retsql;
        }

        #endregion



    }
}

/*
 * Lists configuration settings in a grid and saves the user's edits. GridInitialize builds eight
 * columns: a frozen title, one editable drop-down value column, and read-only text columns for the
 * current value, default, description, attribute, type and name. WriteGridAll clears the grid and
 * walks a function tree through WriteGrid, and WriteLine adds one row per ConfigItem, keeping the
 * item in the row's Tag. Typed values are checked in DG_CellValidating through CheckInputVal, and
 * a drop-down selection change can mark its row in ChangedFlags, a list kept index for index with
 * the rows. UpdateRows later writes each marked row under a chosen user or group name, and Dispose
 * stores the column widths that GridInitialize reads back.
 */
namespace OrderEntry
{
    public class SettingsGridView : EnhancedGrid
    {
        public AlneNix.FuncPermissionManager Rights;
        public AlneNix.ConfigManager SettingItems;
        public AlneNix.AppSettings Options;
        /// <summary>
        /// FormName, GridName and KeyName are filled by GridInitialize and form the key under which
        /// Dispose saves the column widths and GridInitialize reads them.
        /// </summary>
        string FormName;
        string GridName;
        string KeyName;
        /// <summary>
        /// Holds the type label WriteLine puts into KataCol; it is a field, so each row gets
        /// whatever the last branch of WriteLine assigned.
        /// </summary>
        string TypeText = "";
        /// <summary>
        /// Column indices; GridInitialize assigns the same values again after adding the columns in
        /// this order, so changing the add order there means changing these values too.
        /// </summary>
        public int ValCol = 1;
        public int NowCol = 2;
        public int DefCol = 3;
        public int SetumeiCol = 4;
        public int AtrCol = 5;
        public int KataCol = 6;
        public int NameCol = 7;

        /// <summary>
        /// The drop-down editing control of the cell being edited; DG_EditingControlShowing sets it
        /// and DG_CellEndEdit clears it, so a non-null value means a drop-down edit is in progress.
        /// </summary>
        System.Windows.Forms.DataGridViewComboBoxEditingControl ComboEditor;
        /// <summary>
        /// One entry per data row, added by both WriteLine overloads and cleared with the rows in
        /// ClearRows; UpdateRows and the selection handler use the same index for a flag and for
        /// its row, so the two lists must stay aligned.
        /// </summary>
        System.Collections.Generic.List<bool> ChangedFlags = new System.Collections.Generic.List<bool>();
        /// <summary>
        /// Index of the row WriteLine is filling.
        /// </summary>
        int CurRow;
        System.ComponentModel.IContainer components;

        public AlneNix.ContStore ConfigStore = AlneNix.AppStartup.ClientDb;
        public AlneNix.AppUtilities Utility = AlneNix.AppStartup.Ui;
        public AlneNix.InventoryCalculator Logic = AlneNix.AppStartup.LedgerDb;
        public AlneNix.FunctionCatalog FuncSettings = AlneNix.AppStartup.FileLib;
        /// <summary>
        /// Created in GridInitialize from Options, so CheckInputVal can only run after
        /// GridInitialize.
        /// </summary>
        InputValidator Validator;

        /// <summary>
        /// Holds the function last passed to WriteGridAll.
        /// </summary>
        AlneNix.FuncItem CurrentFunc = new AlneNix.FuncItem();
        /// <summary>
        /// The selection handler sets HenkouAri true and HenkouNasi false when a row changes; while
        /// HenkouMada keeps its initial true value, no selection change marks a row.
        /// </summary>
        public bool HenkouAri = false;
        public bool HenkouNasi = true;
        public bool HenkouMada = true;

        /// <summary>
        /// The base drop-down width: it is set on the value column when that column is created and
        /// is the starting minimum in DG_EditingControlShowing.
        /// </summary>
        public int OrgDDWidth = 200;
        /// <summary>
        /// Setting names whose value cell WriteLine makes read-only whatever the user's rights.
        /// </summary>
        public System.Collections.Generic.List<string> ROSetteiList = new System.Collections.Generic.List<string>() { "LTblDelDate", "RirekiDelDate" };
        /// <summary>
        /// Setting names for which an empty value cell is saved as an empty string in UpdateRows
        /// instead of deleting the stored setting.
        /// </summary>
        public System.Collections.Generic.List<string> CanEmptySetteiList = new System.Collections.Generic.List<string>() { "ChangeCRLF" };

        /// <summary>
        /// InitializeComponent attaches the edit, validation and resize handlers; Rights and
        /// SettingItems come from AppStartup, while the columns are only built later by
        /// GridInitialize, which needs the grid placed on a form.
        /// </summary>
        public SettingsGridView():base()
        {
            InitializeComponent();
            Rights = AlneNix.AppStartup.Sessions;
            SettingItems = AlneNix.AppStartup.Pipeline;
        }

        public void GridInitialize(AlneNix.AppGlobals.AttribType TaishouAtr)
        {
            // A second call does nothing: columns exist only after a first call, so no column is
            // added twice, and Options, Validator and the name keys keep their first values.
            if (ColumnCount > 0)
            {
                return;
            }
            Options = AlneNix.AppStartup.Network;
            // FindForm and Parent must both be non-null here, so the grid has to be placed on a
            // form before this runs; their names form the key for the stored widths.
            FormName = this.FindForm().Name;
            GridName = this.Parent.Name;
            if (GridName == "")
                GridName = "Grid";
            KeyName = "NONE";
            // Eight widths in column order, 970 in total; the list is passed as the fallback to
            // GetTxt and is also used when the stored text comes back null or empty.
            string DefWidth = "200,100,100,50,300,40,60,120";
            string ColWidth = ConfigStore.GetTxt(FormName, GridName, KeyName, DefWidth, AlneNix.AppGlobals.AttribType.prv);
            if (AlneNix.TextExtensions.isNull(ColWidth))
                ColWidth = DefWidth;

            Validator = new InputValidator(Options);

            System.Action<string, int> AddDropDownColumn = NewDropDownColumn;
            System.Action<string, int> AddTextBoxColumn = NewTextBoxColumn;

            // Each CutInt call gets ColWidth by reference and supplies the width for the column
            // being added. The widths are therefore taken in the same left-to-right order in which
            // Dispose writes them: title, value, current, default, description, attribute, type
            // and name.
            AddTextBoxColumn(AlneNix.MessageTranslator.TransMsg(4083), Utility.CutInt(ref ColWidth));
            // Only this column is a drop-down; NewDropDownColumn names it "ComboBox", the name the
            // edit and validation handlers check for.
            AddDropDownColumn(AlneNix.MessageTranslator.TransMsg(29087), Utility.CutInt(ref ColWidth));
            ValCol = 1;
            AddTextBoxColumn(AlneNix.MessageTranslator.TransMsg(29088), Utility.CutInt(ref ColWidth));
            NowCol = 2;
            AddTextBoxColumn(AlneNix.MessageTranslator.TransMsg(21701), Utility.CutInt(ref ColWidth));
            DefCol = 3;
            AddTextBoxColumn(AlneNix.MessageTranslator.TransMsg(5500), Utility.CutInt(ref ColWidth));
            SetumeiCol = 4;
            AddTextBoxColumn(AlneNix.MessageTranslator.TransMsg(29089), Utility.CutInt(ref ColWidth));
            AtrCol = 5;
            AddTextBoxColumn(AlneNix.MessageTranslator.TransMsg(29090), Utility.CutInt(ref ColWidth));
            KataCol = 6;
            AddTextBoxColumn(AlneNix.MessageTranslator.TransMsg(5356), Utility.CutInt(ref ColWidth));
            NameCol = 7;
            // Now that all eight columns exist, WidthSet stretches the description column to fill
            // the rest of the client width.
            WidthSet();
            this.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            System.Windows.Forms.Padding p = new System.Windows.Forms.Padding(1, 2, 1, 2);
            // Mono draws no text in a top-aligned cell of this padding: its row is not made taller for it.
            if (System.Type.GetType("Mono.Runtime") == null) this.DefaultCellStyle.Padding = p;
            // With wrapping on and AllCells row sizing, rows grow to fit multi-line text such as
            // the description WriteLine builds with line breaks.
            this.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            // The alternating row colour depends on the attribute type being listed: light yellow
            // for sys and BGray1 for any other type.
            if (TaishouAtr == AlneNix.AppGlobals.AttribType.sys)
            {
                this.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
            }
            else
            {
                this.AlternatingRowsDefaultCellStyle.BackColor = AlneNix.AppGlobals.BGray1;
            }

            // Freezing column 0 keeps each setting's title in view while the grid scrolls
            // horizontally.
            this.Columns[0].Frozen = true;
            this.Columns[ValCol].ToolTipText = AlneNix.MessageTranslator.TransMsg(29091);
            this.Columns[NowCol].ToolTipText = AlneNix.MessageTranslator.TransMsg(29092);
            this.Columns[DefCol].ToolTipText = "「" + AlneNix.AppGlobals.cMiteigi + AlneNix.MessageTranslator.TransMsg(32369);
        }

        /// <summary>
        /// Maps a bool setting value to display text: null gives cMiteigi, true gives "ON" and
        /// false gives "OFF". Any other non-null object fails the cast, so callers use it only
        /// where DefVal is bool. UpdateRows reads "ON" back as true and any other text except
        /// cMiteigi as false.
        /// </summary>
        string ToOnOffText(object db)
        {
            if (db == null)
                return AlneNix.AppGlobals.cMiteigi;
            else if ((bool)db)
                return "ON";
            else
                return "OFF";
        }

        /// <summary>
        /// Adds one row for a ConfigItem. It fills all eight columns, builds the value cell's
        /// choices and description, and decides whether the cell may be edited; an item with
        /// CanConfig false adds nothing. The item is kept in the row's Tag, which CheckInputVal and
        /// UpdateRows read back.
        /// </summary>
        public void WriteLine(AlneNix.ConfigItem set)
        {
            if (!set.CanConfig) { return; }

            string PubUser = AlneNix.ConfigManager.PubUserName;
            System.Windows.Forms.DataGridViewComboBoxCell DRC;
            string Msg = "";
            int n;

            // With AllowUserToAddRows on, the last row is the new-row placeholder and Rows.Add
            // inserts before it, so RowCount - 1 is the index the new row gets. For example, an
            // empty grid has RowCount 1 (the placeholder), so CurRow is 0 and the added row lands
            // at 0.
            CurRow = this.RowCount - 1;
            if (CurRow < 0)
            {
                // A negative CurRow means the grid had no placeholder row; a message is shown and
                // row 0 is used.
                Utility.MsgS("RowCount ga Zero ni narunoha AllowUserToAddRows no Seigyoga Dekiteinai Baaidesu tanaka ");
                CurRow = 0;
            }
            this.Rows.Add();
            // The flag is added together with the row, keeping one entry per row in ChangedFlags.
            ChangedFlags.Add(false);

            SetGrid(0, CurRow, set.Title);
            // The value column is the only combo column, so every cell in it is a
            // DataGridViewComboBoxCell and the cast holds.
            DRC = (System.Windows.Forms.DataGridViewComboBoxCell)this[ValCol, CurRow];

            Msg = "";
            n = 0;
            // For a list-backed item, each entry becomes a choice. An entry of the form
            // "label:rest" shows only the part CutStr takes before the colon, while Msg, which is
            // appended to the description, lists the full entries.
            if (set.ddList != null)
            {
                string N = "";
                // KeyList12 and KeyListAll are compared by reference; their entries are joined on
                // one line with "/  ", while every other list puts one entry per line.
                if (set.ddList == AlneNix.AppStartup.Network.KeyList12 || set.ddList == AlneNix.AppStartup.Network.KeyListAll)
                {
                    N = "/  ";
                }
                else
                {
                    N = Utility.crlf;
                }
                foreach (string val in set.ddList)
                {
                    string str;
                    string valwk;
                    valwk = val;
                    if (valwk.Contains(":"))
                        str = Utility.CutStr(":", ref valwk, false);
                    else
                        str = val;
                    DRC.Items.Add(str);
                    // Bool items list no choices in the description, and cMiteigi entries are left
                    // out of both the description and the count n.
                    if (!(set.DefVal is bool))
                    {
                        if (val != AlneNix.AppGlobals.cMiteigi)
                        {
                            if (set.DefVal is string)
                            {
                                // The two font settings get their entries as choices but not in
                                // the description.
                                if (AlneNix.TextExtensions.NotIn(set, new AlneNix.ConfigItem[]{SettingItems.FontNameSys, SettingItems.FontNameData}))
                                {
                                    Msg += N + val;
                                }
                            }
                            else
                            {
                                // Non-string list items store an index, so the description numbers
                                // the entries: "A:x" and "B:y" with an int default give a line
                                // break, "0: A:x", a line break and then "1: B:y".
                                Msg += N + n.ToString() + ": " + val;
                            }
                          n += 1;
                        }
                    }
                }
                // With the "/  " separator, entries "F1" and "F2" build "/  F1/  F2". The leading
                // separator is handed to RemoveStart, and a line break goes in front so that the
                // joined list starts on its own line below the comment.
                if (N != Utility.crlf)
                {
                    Msg = Utility.crlf + AlneNix.TextExtensions.RemoveStart(Msg, N);
                }
                // A Standard FlatStyle marks a choose-from-list cell: DG_EditingControlShowing
                // leaves its editor in the default list style and DG_CellValidating skips it,
                // whereas cells left Flat take typed text and are checked.
                DRC.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            }
            else if (set.ddDict != null)
            {
                DRC.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                foreach (System.Collections.Generic.KeyValuePair<object, string> ddDict in set.ddDict)
                {
                    DRC.Items.Add(ddDict.Value);
                    if (!(set.DefVal is bool))
                    {
                        if (ddDict.Value != AlneNix.AppGlobals.cMiteigi)
                        {
                            Msg += Utility.crlf + ddDict.Key.ToString() + " : " + ddDict.Value;
                            n += 1;
                        }
                    }
                }
            }
            else
            {
                // Without a list, the only choice is the user's stored value, or cMiteigi when
                // none is stored; the cell stays Flat, so any other value is typed.
                if (set.GetVal(PubUser) == null)
                {
                    DRC.Items.Add(AlneNix.AppGlobals.cMiteigi);
                }
                else
                {
                    DRC.Items.Add(set.GetVal(PubUser));
                }
            }


            // For bool items, the value, current and default columns all show ON, OFF or cMiteigi
            // text.
            if (set.DefVal is bool)
            {
                SetGrid(ValCol, CurRow, ToOnOffText(set.GetVal(PubUser)));
                SetGrid(NowCol, CurRow, ToOnOffText(set.NowVal));
                SetGrid(DefCol, CurRow, ToOnOffText(set.DefVal));
                TypeText = AlneNix.MessageTranslator.TransMsg(29094);
            }
            else
            {
                // Stored values are shown as text. String list items show the stored text itself,
                // int list items use the stored number as an index into ddList, and dictionary
                // items look the number up as a key. For example, a stored 1 with ddList
                // {"A:x","B:y"} shows "B:y".
                if (set.GetVal(PubUser) != null)
                {
                    if (set.ddList != null)
                    {
                        if (set.DefVal is string)
                        {
                            SetGrid(ValCol, CurRow, set.GetVal(PubUser));
                        }
                        else
                        {
                            SetGrid(ValCol, CurRow, set.ddList[System.Convert.ToInt32(set.GetVal(PubUser))]);
                        }
                    }
                    else if (set.ddDict != null)
                    {
                        SetGrid(ValCol, CurRow, set.ddDict[System.Convert.ToInt32(set.GetVal(PubUser))]);
                    }
                    else 
                    {
                        // A free-entry row with a stored value also gets cMiteigi as a choice, and
                        // UpdateRows turns a cMiteigi value into a delete.
                        DRC.Items.Add(AlneNix.AppGlobals.cMiteigi);
                        SetGrid(ValCol, CurRow, set.GetVal(PubUser));
                    }
                }
                else
                {
                    SetGrid(ValCol, CurRow, AlneNix.AppGlobals.cMiteigi);
                }
                if (set.NowVal != null)
                {
                    SetGrid(NowCol, CurRow, set.NowVal);
                }
                else
                {
                    SetGrid(NowCol, CurRow, AlneNix.AppGlobals.cMiteigi);
                }
                SetGrid(DefCol, CurRow, set.DefVal);
                // The type label follows the default's runtime type: int, decimal or double, or
                // string, with decimal and double sharing one label. An Entry of "Gosa" takes that
                // shared label whatever its type.
                if (set.DefVal is int)
                {
                    TypeText = AlneNix.MessageTranslator.TransMsg(29095);
                }
                else if (set.DefVal is decimal)
                {
                    TypeText = AlneNix.MessageTranslator.TransMsg(29096);
                }
                else if (set.DefVal is string)
                {
                    TypeText = AlneNix.MessageTranslator.TransMsg(29097);
                }
                else if (set.DefVal is double)
                {
                    TypeText = AlneNix.MessageTranslator.TransMsg(29096);
                }
                if (set.Entry == "Gosa")
                {
                    TypeText = AlneNix.MessageTranslator.TransMsg(29096);
                }
            }
            // The description cell joins the item's comment, the choice list built above and the
            // range text from NyuuryokuHaniStr.
            string Hani = Utility.NyuuryokuHaniStr(set);
            SetGrid(SetumeiCol, CurRow, set.Comment + Msg + Hani);
            SetGrid(AtrCol, CurRow, set.Attribute);
            SetGrid(KataCol, CurRow, TypeText);
            // The name column shows the setting name and, on a second line, the parent function's
            // name when there is one.
            SetGrid(NameCol, CurRow, set.Name + Utility.crlf + (set.ParentFnc != null ? set.ParentFnc.Name : ""));
            ChangedFlags[CurRow] = false;
            // CheckInputVal validates only rows whose Tag is a ConfigItem, and UpdateRows writes
            // this item back from the Tag.
            this.Rows[CurRow].Tag = set;
            if (set.ParentFnc != null)
            {
                // The value cell is read-only when any of these holds: the user's right on the
                // parent function is not ReadWrite2; the parent is one of the listed envDB
                // functions and AppGlobals.Iam is "Tx"; the parent is envDesName or envUserButton;
                // or the setting name is in ROSetteiList.
                bool x = AlneNix.AppStartup.Sessions.MyKengen(set.ParentFnc) != AlneNix.TKengen.ReadWrite2
                    || (AlneNix.TextExtensions.In(set.ParentFnc, new AlneNix.FuncItem[] { FuncSettings.envDB_KetaCale, FuncSettings.envDB_MojiKeta, FuncSettings.envDB_DecimalPoint, FuncSettings.envDB_View, FuncSettings.envDB_ViewGenka, FuncSettings.envDB_ViewKaik, FuncSettings.envDB_ViewUrik, FuncSettings.envDB_ViewChart , FuncSettings.envDB_Hais }) && AlneNix.AppGlobals.Iam == "Tx")
                    || AlneNix.TextExtensions.In(set.ParentFnc, new AlneNix.FuncItem[] { FuncSettings.envDesName, FuncSettings.envUserButton })
                    || ROSetteiList.Contains(set.Name);

                DRC.ReadOnly = x;
                if (x)
                    DRC.Style.BackColor = AlneNix.AppGlobals.ReadOnlyColor;
                else
                    DRC.Style.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                // Items without a parent function get a yellow value cell, and this method does
                // not set their ReadOnly. CheckInputVal resets a yellow cell to
                // NoFixReadWriteColor once a value passes.
                DRC.Style.BackColor = System.Drawing.Color.Yellow;
            }
            // Turning AllowUserToAddRows off and on again removes and re-creates the placeholder
            // row, so it sits at RowCount - 1 for the next call, and clearing CurrentCell leaves
            // no cell selected.
            this.AllowUserToAddRows = false;
            this.CurrentCell = null;
            this.AllowUserToAddRows = true;
        }

        /// <summary>
        /// Adds a row for a named OPRO parameter instead of a ConfigItem. The Tag is the name
        /// string, which UpdateRows recognises and saves as text in the "OPROprm" table;
        /// CheckInputVal only adjusts this row's colours.
        /// </summary>
        public void WriteLine(string Txt, string nm)
        {
            string PubUser = AlneNix.ConfigManager.PubUserName;
            CurRow = this.RowCount - 1;
            if (CurRow < 0)
            {
                CurRow = 0;
            }
            this.Rows.Add();
            ChangedFlags.Add(false);
            SetGrid(0, CurRow, Txt);
            System.Windows.Forms.DataGridViewComboBoxCell DRC = (System.Windows.Forms.DataGridViewComboBoxCell)this[ValCol, CurRow];

            string Table = "OPROprm";
            string set,pset;
            // The default column shows the ParamsStr of a fresh OproSession whose ServerPrint.TP
            // is the name plus "_0"; the same text is the fallback for the public value shown in
            // the current column.
            string ParamsStr = new AlneNix.OproSession() { ServerPrint = { TP = nm + "_" + 0.ToString() } }.ServerPrint.ParamsStr;
            pset = ConfigStore.GetVal(AlneNix.TContDataType.TEXT, "", Table, nm, "NONE", ParamsStr, AlneNix.AppGlobals.AttribType.pub).ToString();
            // The value column shows PubUser's own stored text, or cMiteigi if there is none. That
            // value is the only choice, and the cell keeps the column's Flat style, so other text
            // can be typed.
            set = ConfigStore._GetTxtPP(PubUser, Table, nm, "NONE",null, AlneNix.AppGlobals.AttribType.pub);
            if (AlneNix.TextExtensions.isNull(set))
                set = AlneNix.AppGlobals.cMiteigi;
            DRC.Items.Add(set);
            SetGrid(ValCol, CurRow, set);
            SetGrid(NowCol, CurRow, pset);
            SetGrid(DefCol, CurRow, ParamsStr);
            SetGrid(SetumeiCol, CurRow, AlneNix.MessageTranslator.TransMsg(29098));
            SetGrid(AtrCol, CurRow, "pub");
            SetGrid(KataCol, CurRow, AlneNix.MessageTranslator.TransMsg(29097));
            SetGrid(NameCol, CurRow, nm);
            ChangedFlags[CurRow] = false;
            this.Rows[CurRow].Tag = nm;
            this.AllowUserToAddRows = false;
            this.CurrentCell = null;
            this.AllowUserToAddRows = true;
        }


        /// <summary>
        /// Runs extra checks on settings named, in any case, CALENDARRANGE, PGNTCRTRANGE,
        /// MAILFOLDER, BACKUPMAILFOLDER or MAXNOUKIB, using the flags Validator.Validate has
        /// already set. It only sets flags to true and returns at the first failure, so it can add
        /// an error but does not clear one. Its own messages go into ErrStrArray[0].
        /// </summary>
        public void CheckInputValOther(AlneNix.ConfigItem set, object dVal, ref bool ErrMin, ref bool ErrMax, ref bool ErrType,ref string[] ErrStrArray)
        {
            if(set.Name.ToUpper() == "CALENDARRANGE")
            {
                int Temp;
                string wk = Utility.ConvS(dVal);
                // The value must be two numbers separated by exactly one comma; no comma, or more
                // than one, is a type error.
                if (AlneNix.TextExtensions.Pos(wk, ",") == -1 || Utility.GetCommaCount(wk) != 1)
                {
                    ErrType = true;
                    return;
                }
                // Two CutStr calls on wk give the two parts, each trimmed before parsing.
                string P1 = Utility.CutStr(ref wk).Trim();
                string P2 = Utility.CutStr(ref wk).Trim();
                if (int.TryParse(Utility.ConvS(P1), out Temp))
                {
                    // A first part below 62 is a minimum error, and a second part below
                    // Options.Maxb is a maximum error. With Maxb 365, "90,400" passes, "30,400"
                    // fails on the first part and "90,300" fails on the second.
                    if (62 > Utility.ConvI(P1))
                    {
                        ErrMin = true;
                        return;
                    }
                }
                else
                {
                    ErrType = true;
                    return;
                }
                if (int.TryParse(Utility.ConvS(P2), out Temp))
                {
                    if (Options.Maxb > Utility.ConvI(P2))
                    {
                        ErrMax = true;
                        return;
                    }
                }
                else
                {
                    ErrType = true;
                    return;
                }
            }

            if (set.Name.ToUpper() == "PGNTCRTRANGE")
            {
                int Temp;
                string wk = Utility.ConvS(dVal);
                if (AlneNix.TextExtensions.Pos(wk, ",") == -1 || Utility.GetCommaCount(wk) != 1)
                {
                    ErrType = true;
                    return;
                }
                string P1 = Utility.CutStr(ref wk).Trim();
                string P2 = Utility.CutStr(ref wk).Trim();
                // Here the first part must lie from 0 to CalendarRangePastDays and the second from
                // 31 to CalendarRangeFutureDays. With those at 90 and 400, "10,60" passes,
                // "100,60" is a minimum error and "10,20" is a maximum error.
                if (int.TryParse(Utility.ConvS(P1), out Temp))
                {
                    if ((0 > Utility.ConvI(P1)) ||
                        (Utility.ConvI(P1) > Utility.ConvI(Options.CalendarRangePastDays)))
                    {
                        ErrMin = true;
                        return;
                    }
                }
                else
                {
                    ErrType = true;
                    return;
                }
                if (int.TryParse(Utility.ConvS(P2), out Temp))
                {
                    if ((31 > Utility.ConvI(P2)) ||
                        Utility.ConvI(P2) > Utility.ConvI(Options.CalendarRangeFutureDays))
                    {
                        ErrMax = true;
                        return;
                    }
                }
                else
                {
                    ErrType = true;
                    return;
                }
            }

            // A mail folder name containing an underscore is a type error with its own message,
            // which CheckInputVal keeps instead of its generic text.
            if (set.Name.ToUpper() == "MAILFOLDER" && Utility.ConvS(dVal, false).Contains("_"))
            {
                ErrStrArray[0] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(38987) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(38988);
                ErrType = true;
                return;
            }
            if (set.Name.ToUpper() == "BACKUPMAILFOLDER" && Utility.ConvS(dVal, false).Contains("_"))
            {
                ErrStrArray[0] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(38987) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(38989);
                ErrType = true;
                return;
            }
            // A MAXNOUKIB value above Options.Maxb is a maximum error, and the message includes
            // the current Maxb.
            if (set.Name.ToUpper() == "MAXNOUKIB" && Utility.ConvI(dVal) > Options.Maxb)
            {
                ErrStrArray[0] = Utility.crlf + string.Format(AlneNix.MessageTranslator.TransMsg(41894),Options.Maxb.ToString());
                ErrMax = true;
                return;
            }
        }

        /// <summary>
        /// Checks a typed or chosen value for row dRowIndex, colours its value cell, fills
        /// ErrStrArray and returns false on any error. Slot 0 holds the type message and slot 1 the
        /// range message. Generic text only goes into an empty slot, so when UpdateRows passes one
        /// array for every row, the first message of each kind is kept; the per-setting limit
        /// checks below overwrite slot 1.
        /// </summary>
        public bool CheckInputVal(object dVal, int dRowIndex,ref string[] ErrStrArray)
        {
            bool ret = true;
            bool ErrMin = false;
            bool ErrMax = false;
            bool ErrType = false;
            // cMiteigi passes unchecked, as do rows whose Tag is not a ConfigItem, such as OPRO
            // rows; both still pass through the colour resets at the end.
            if (dVal.ToString() != AlneNix.AppGlobals.cMiteigi)
            {
                if(this.Rows[dRowIndex].Tag is AlneNix.ConfigItem)
                {
                    AlneNix.ConfigItem set = (AlneNix.ConfigItem)this.Rows[dRowIndex].Tag;
                    if (set == null)
                    {
                        return true;
                    }
                    else
                    {
                        Validator.Validate(set, dVal, out ErrMin, out ErrMax, out ErrType, ref ErrStrArray);
                        // Validator sets the three flags through out parameters, and
                        // CheckInputValOther may then add to them.
                        CheckInputValOther(set,dVal, ref ErrMin,ref ErrMax,ref ErrType, ref ErrStrArray);
                    }
                    // The cross-setting limits run only when the value had no type error. Each
                    // failure turns the cell red and returns at once, skipping the colour logic at
                    // the end. DSyougaku must not exceed DApproveLimit1, and DApproveLimit1 must
                    // not exceed DApproveLimit2. For example, with limits of 1000 and 5000,
                    // entering 6000 for DApproveLimit1 fails.
                    if (ErrType == false)
                    {
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.DSyougaku }))
                        {
                            if (Utility.ConvI(dVal) > Options.DApproveLimit1)
                            {
                                ret = false;
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(37539);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.DApproveLimit1 }))
                        {
                            if (Utility.ConvI(dVal) > Options.DApproveLimit2)
                            {
                                ret = false;
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(37511);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        // DApproveLimit2 must be at least DApproveLimit1 and no more than
                        // DApproveLimit3; the upper bound is not applied while DApproveLimit3 is
                        // 99999.
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.DApproveLimit2 }))
                        {
                            if (Utility.ConvI(dVal) < Options.DApproveLimit1 || (Options.DApproveLimit3 != 99999 && Utility.ConvI(dVal) > Options.DApproveLimit3))
                            {
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(37512);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        // DApproveLimit3 must not be below DApproveLimit2 unless it is 99999.
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.DApproveLimit3 }))
                        {
                            if (Utility.ConvI(dVal) != 99999 && Utility.ConvI(dVal) < Options.DApproveLimit2)
                            {
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(37513);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        // This setting and the three calendar-number settings after it must not
                        // exceed CaleCnt.
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.OffdayCaleNo }))
                        {
                            if (Utility.ConvI(dVal) > AlneNix.AppStartup.Network.CaleCnt)
                            {
                                ret = false;
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(46421);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.PickSakuseiCaleN }))
                        {
                            if (Utility.ConvI(dVal) > AlneNix.AppStartup.Network.CaleCnt)
                            {
                                ret = false;
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(46422);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.PickSakuseiCaleNJPick }))
                        {
                            if (Utility.ConvI(dVal) > AlneNix.AppStartup.Network.CaleCnt)
                            {
                                ret = false;
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(46423);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.ShukkaDenpCaleN }))
                        {
                            if (Utility.ConvI(dVal) > AlneNix.AppStartup.Network.CaleCnt)
                            {
                                ret = false;
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(46424);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                        // Maxtempfilesize must not be negative.
                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[] { SettingItems.Maxtempfilesize }))
                        {
                            if (Utility.ConvD(dVal) < 0)
                            {
                                ret = false;
                                ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(43649);
                                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                                return false;
                            }
                        }
                    }
                }
            }

            // A type error turns the cell yellow. When there is no type error, a yellow left by an
            // earlier failure goes back to NoFixReadWriteColor.
            if (ErrType == true)
            {
                if (AlneNix.TextExtensions.isNull(ErrStrArray[0]))
                    ErrStrArray[0] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29099) + Utility.crlf + "   " + AlneNix.MessageTranslator.TransMsg(29100) + Utility.crlf + "   " + AlneNix.MessageTranslator.TransMsg(33975);
                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Yellow;
                ret = false;
            }
            else
            {
                if (this.Rows[dRowIndex].Cells[ValCol].Style.BackColor == System.Drawing.Color.Yellow)
                {
                    this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = AlneNix.AppGlobals.NoFixReadWriteColor;
                }
            }

            // Range errors turn the cell red; this runs after the type check, so a value with both
            // kinds of error ends up red. A red cell is reset once the range checks pass.
            if (ErrMin == true || ErrMax == true)
            {
                if (AlneNix.TextExtensions.isNull(ErrStrArray[1]))
                {
                    ErrStrArray[1] = Utility.crlf + Utility.crlf + "●" + AlneNix.MessageTranslator.TransMsg(29102) + Utility.crlf + "   " + AlneNix.MessageTranslator.TransMsg(29103) + Utility.crlf + "   " + AlneNix.MessageTranslator.TransMsg(33975) + Utility.crlf + "   (" + AlneNix.MessageTranslator.TransMsg(29105) + ")";
                }
                this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = System.Drawing.Color.Red;
                ret = false;
            }
            else
            {
                if (this.Rows[dRowIndex].Cells[ValCol].Style.BackColor == System.Drawing.Color.Red)
                {
                    this.Rows[dRowIndex].Cells[ValCol].Style.BackColor = AlneNix.AppGlobals.NoFixReadWriteColor;
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes every flagged row under PubName, applies any follow-up a setting needs, then
        /// shows all collected errors in one message. ConfigManager.PubUserName is switched to
        /// PubName for the run and restored in finally. An exception is reported, not thrown. A
        /// flag is cleared only once its row has been handled, so rows skipped by No or by a failed
        /// check, and rows not reached after Cancel, keep their flag and are tried again by a later
        /// call.
        /// </summary>
        public void UpdateRows(string PubName)
        {
            string PubUser = AlneNix.ConfigManager.PubUserName;
            string[] ErrStrArray = new string[2];
            bool DateCanged_CloseAll = false;
            bool ReadTeigi = false;
            try
            {
                if (ChangedFlags.Count <= 0)
                {
                    return;
                }
                AlneNix.ConfigManager.PubUserName = PubName;

                object val = null;
                for (int i = 0; i < ChangedFlags.Count; i++)
                {
                    if (ChangedFlags[i] == true && this.Rows[i].Tag != null)
                    {
                        // OPRO rows from the string overload are saved directly as text, without
                        // validation.
                        if (this.Rows[i].Tag is string)
                        {
                            string Name = this.Rows[i].Tag.ToString();
                            ConfigStore.SetTxt(PubName, "OPROprm", Name, "NONE", GetGridStr(ValCol, i), AlneNix.AppGlobals.AttribType.pub);
                        }
                        else
                        {
                            AlneNix.ConfigItem set = (AlneNix.ConfigItem)this.Rows[i].Tag;
                            AlneNix.DialogButton res = AlneNix.DialogButton.Yes;
                            // For non-sys settings saved under a group, a SQL existence query
                            // looks for the user's own entry under the same key. A group save here
                            // means PubName is MyGroupID, or there is no group and PubName is not
                            // the user's ID. If that entry exists, the user picks a button. Jikkou
                            // also writes or deletes the user's own entry, Yes acts only under
                            // PubName, No skips this row and Cancel stops the loop.
                            if (set.Attribute != AlneNix.AppGlobals.AttribType.sys)
                            {
                                if (PubName == AlneNix.AppGlobals.MyGroupID || (AlneNix.TextExtensions.isNull(AlneNix.AppGlobals.MyGroupID) && PubName != AlneNix.AppGlobals.MyUserID))
                                {
                                    bool based = Logic.ExistsSQL("select * from " + AlneNix.AppStartup.ContTbl + " where  " + ConfigStore.MakeGetWhere(AlneNix.AppGlobals.MyUserID,set.Section,set.Entry,set.CKey,set.Attribute,false));
                                    if (based)
                                    {
                                        res = Utility.MsgBtns(AlneNix.MessageTranslator.TransMsg(35657) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(35658) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(35659), new AlneNix.DialogButton[] { AlneNix.DialogButton.Jikkou, AlneNix.DialogButton.Yes, AlneNix.DialogButton.No, AlneNix.DialogButton.Cancel });
                                        if (res == AlneNix.DialogButton.Cancel)
                                        {
                                            break;
                                        }
                                        else if (res == AlneNix.DialogButton.No)
                                        {
                                            continue;
                                        }
                                    }
                                }
                            }
                            val = GetGridVal(ValCol, i);

                            // For names in CanEmptySetteiList, a null cell becomes "", so the row
                            // goes to the save branch instead of being deleted.
                            if (val == null && CanEmptySetteiList.Contains(set.Name))
                            {
                                val = "";
                            }

                            // A null or cMiteigi value deletes the stored setting for PubName, and
                            // also for the user when Jikkou was chosen. TriggerSettei then gets
                            // the default text for string settings and "" otherwise.
                            // OracleFecthSize is also set to 0 in the globals and saved to the
                            // startup config.
                            if (val == null || (val.ToString() == AlneNix.AppGlobals.cMiteigi))
                            {
                                if(set.Name == SettingItems.OracleFecthSize.Name)
                                {
                                    AlneNix.AppGlobals.OracleFecthSize = 0;
                                    AlneNix.AppStartup.Config.OracleFecthSize = AlneNix.AppGlobals.OracleFecthSize;
                                    AlneNix.AppStartup.Config.Save();
                                }
                                set.Delete(PubName);
                                if (res == AlneNix.DialogButton.Jikkou)
                                {
                                    set.Delete(AlneNix.AppGlobals.MyUserID);
                                }
                                string DefTxt = "";
                                if (set.DefVal is string)
                                {
                                    DefTxt = Utility.ConvS(set.DefVal);
                                }
                                Logic.TriggerSettei(set.Title, false, DefTxt);
                            }
                            else if (val != null)
                            {
                                // String settings are checked first; a failure skips the row and
                                // keeps its flag.
                                if (set.DefVal is string)
                                {
                                    if (CheckInputVal(this[ValCol, i].FormattedValue, i, ref ErrStrArray) == false)
                                    {
                                        continue;
                                    }
                                    if (res == AlneNix.DialogButton.Jikkou)
                                    {
                                        set.SetVal(AlneNix.AppGlobals.MyUserID, GetGridStr(ValCol, i));
                                    }
                                    set.SetVal(PubName, GetGridStr(ValCol, i));
                                    Logic.TriggerSettei(set.Title, false, set.TxtVal);
                                    // A CalendarRange change goes ahead only if ExistAnotherUser
                                    // returns false and CloseAllFormEx returns true. If either
                                    // blocks it, the cell and Options.CalendarRange go back to
                                    // AppGlobals.CalendarRange. Otherwise the global takes the new
                                    // value and Cale2SeikRead is reset.
                                    if (set.Name == SettingItems.CalendarRange.Name)
                                    {
                                        DateCanged_CloseAll = Utility.ExistAnotherUser(true, "[" + set.Title + "] " + AlneNix.MessageTranslator.TransMsg(12506));
                                        if (!DateCanged_CloseAll)
                                        {
                                            DateCanged_CloseAll = !SharedState.Vocabulary.CloseAllFormEx((SettingsEditForm)this.FindForm(), true, true, true);
                                        }
                                        if (DateCanged_CloseAll)
                                        {
                                            System.Windows.Forms.DataGridViewComboBoxCell Cell = (System.Windows.Forms.DataGridViewComboBoxCell)this[ValCol, i];
                                            Cell.Items.Insert(0, AlneNix.AppGlobals.CalendarRange);
                                            Cell.Value = AlneNix.AppGlobals.CalendarRange;
                                            Options.CalendarRange = AlneNix.AppGlobals.CalendarRange;
                                        }
                                        else
                                        {
                                            AlneNix.AppGlobals.CalendarRange = Options.CalendarRange;
                                            AlneNix.AppGlobals.Cale2SeikRead = false;
                                        }
                                    }
                                    // PGntCrtRange follows the same pattern but only checks for
                                    // other users.
                                    if (set.Name == SettingItems.PGntCrtRange.Name)
                                    {
                                        DateCanged_CloseAll = Utility.ExistAnotherUser(true, "[" + set.Title + "] " + AlneNix.MessageTranslator.TransMsg(12506));
                                        if (DateCanged_CloseAll)
                                        {
                                            System.Windows.Forms.DataGridViewComboBoxCell Cell = (System.Windows.Forms.DataGridViewComboBoxCell)this[ValCol, i];
                                            Cell.Items.Insert(0, AlneNix.AppGlobals.PGntCrtRange);
                                            Cell.Value = AlneNix.AppGlobals.PGntCrtRange;
                                            Options.PGntCrtRange = AlneNix.AppGlobals.PGntCrtRange;
                                        }
                                        else
                                        {
                                            AlneNix.AppGlobals.PGntCrtRange = Options.PGntCrtRange;
                                            AlneNix.AppGlobals.Cale2SeikRead = false;
                                        }
                                    }
                                    // A different language is written to ServiceConfig and saved
                                    // only after the user confirms the dialog.
                                    if (set.Name == SettingItems.MyLanguage.Name && AlneNix.ServiceConfig.MyLanguage != set._TxtVal(PubName))
                                    {
                                        if (AlneNix.AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(36184) + Utility.crlf + AlneNix.MessageTranslator.TransMsg(36185) + AlneNix.ServiceConfig.MyLanguage + AlneNix.MessageTranslator.TransMsg(36186) + AlneNix.ServiceConfig.GetConfigPath() + " )") == true)
                                        {
                                            AlneNix.ServiceConfig.MyLanguage = set._TxtVal(PubName);
                                            AlneNix.AppStartup.Config.Save();
                                        }
                                    }
                                    // When DefaultAllBumo's new value differs from the current
                                    // column, the user is shown a message.
                                    if(set.Name == SettingItems.DefaultAllBumo.Name && GetGridStr(ValCol, i) != GetGridStr(NowCol, i))
                                    {
                                        Utility.MsgS(AlneNix.MessageTranslator.TransMsg(41968));
                                    }

                                    // DefaultBumo and DefProjBumo are copied from Options into
                                    // their AppGlobals copies.
                                    if(set.Name == SettingItems.DefaultBumo.Name)
                                    {
                                        AlneNix.AppGlobals.cDefBumo = Options.DefaultBumo;
                                    }
                                    if(set.Name == SettingItems.DefProjBumo.Name)
                                    {
                                        AlneNix.AppGlobals.cProjBumo = Options.DefProjBumo;
                                    }
                                }
                                else if (set.DefVal is int)
                                {
                                    // Int list items are stored as the index of the entry matching
                                    // the cell text, either the whole entry or its label before
                                    // ":". For example, cell "B" with ddList {"A:x","B:y"} stores
                                    // 1; if nothing matches, nothing is written.
                                    if (set.ddList != null)
                                    {
                                        for (int j = 0; j < set.ddList.Count; j++)
                                        {
                                            string ddwk = set.ddList[j];
                                            string ddLabel = ddwk.Contains(":") ? Utility.CutStr(":", ref ddwk, false) : ddwk;
                                            if (set.ddList[j] == GetGridStr(ValCol, i) || ddLabel == GetGridStr(ValCol, i))
                                            {
                                                if (res == AlneNix.DialogButton.Jikkou)
                                                {
                                                    set.SetVal(AlneNix.AppGlobals.MyUserID, j);
                                                }
                                                set.SetVal(PubName, j);
                                                break;
                                            }
                                        }
                                    }
                                    else if (set.ddDict != null)
                                    {
                                        // Dictionary items store the key whose value equals the
                                        // cell text.
                                        foreach (System.Collections.Generic.KeyValuePair<object,string> kvp in set.ddDict)
                                        {
                                            if (kvp.Value == GetGridStr(ValCol, i))
                                            {
                                                if (res == AlneNix.DialogButton.Jikkou)
                                                {
                                                    set.SetVal(AlneNix.AppGlobals.MyUserID, kvp.Key);
                                                }
                                                set.SetVal(PubName, kvp.Key);
                                                break;
                                            }
                                        }

                                        // For these log settings, TriggerSettei is told whether
                                        // the setting's int value is now 2.
                                        if (AlneNix.TextExtensions.In(set, new AlneNix.ConfigItem[]{SettingItems.DoLogWriteSlip, SettingItems.DoLogWriteHiki, SettingItems.DoLogWriteHAct, SettingItems.DoLogWriteSAct, SettingItems.DoLogWriteRece,
                                                                                 SettingItems.DoLogWriteRAct, SettingItems.DoLogWritePAct, SettingItems.DoLogWriteHead, SettingItems.DoLogWriteItem, SettingItems.DoLogWriteJika, 
                                                                                 SettingItems.DoLogWriteSect, SettingItems.DoLogWriteWMan, SettingItems.DoLogWritePrts, SettingItems.DoLogWriteCurr, SettingItems.DoLogWriteTank,
                                                                                 SettingItems.DoLogWriteBunk, SettingItems.DoLogWriteDivi, SettingItems.DoLogWriteChng, SettingItems.DoLogWriteKout, SettingItems.DoLogWriteCale,
                                                                                 SettingItems.DoLogWriteCust, SettingItems.DoLogWriteBaik, SettingItems.DoLogWriteTeik, SettingItems.DoLogWriteWork, SettingItems.DoLogWriteZaik}))
                                        {
                                            Logic.TriggerSettei(set.Title, set.IntVal == 2, "");
                                        }

                                    }
                                    else
                                    {
                                        // Other int settings are checked and stored as numbers;
                                        // several of them then update globals.
                                        if (CheckInputVal(this[ValCol, i].FormattedValue, i, ref ErrStrArray) == false)
                                        {
                                            continue;
                                        }
                                        if (res == AlneNix.DialogButton.Jikkou)
                                        {
                                            set.SetVal(AlneNix.AppGlobals.MyUserID, GetGridInt(ValCol, i));
                                        }
                                        set.SetVal(PubName, GetGridInt(ValCol, i));
                                        // For Maxb, Cale2SeikRead is reset and
                                        // Options.CalendarRange is rebuilt in the "past, future"
                                        // form. The future part is CalendarRangeFutureDays
                                        // combined with the new value minus AppGlobals.Maxb. This
                                        // happens before MaxB_Changed returns its result.
                                        if (set.Name == SettingItems.Maxb.Name)
                                        {
                                            AlneNix.AppGlobals.Cale2SeikRead = false;
                                            Options.CalendarRange = Utility.ConvS(Options.CalendarRangePastDays) + ", " +
                                                Utility.ConvS(Options.CalendarRangeFutureDays +
                                                (Utility.ConvI(this[ValCol, i].FormattedValue) - AlneNix.AppGlobals.Maxb));
                                            int MBRet = SharedState.Vocabulary.MaxB_Changed(this[ValCol, i].FormattedValue, true);
                                            // A result of -1 puts the cell, Options.Maxb and
                                            // Options.CalendarRange back to the global values. A
                                            // result of 0 takes the new Maxb into AppGlobals, and
                                            // any other result copies Options.Maxb and
                                            // Options.CalendarRange into AppGlobals.
                                            if (MBRet == -1)
                                            {
                                                System.Windows.Forms.DataGridViewComboBoxCell Cell = (System.Windows.Forms.DataGridViewComboBoxCell)this[ValCol, i];
                                                Cell.Items.Insert(0, AlneNix.AppGlobals.Maxb);
                                                Cell.Value = AlneNix.AppGlobals.Maxb;
                                                Options.Maxb = AlneNix.AppGlobals.Maxb;
                                                Options.CalendarRange = AlneNix.AppGlobals.CalendarRange;
                                            }
                                            else if (MBRet == 0)
                                            {
                                                AlneNix.AppGlobals.Maxb = Utility.ConvI(this[ValCol, i].FormattedValue);
                                            }
                                            else
                                            {
                                                AlneNix.AppGlobals.Maxb = Options.Maxb;
                                                AlneNix.AppGlobals.CalendarRange = Options.CalendarRange;
                                            }
                                        }
                                        else if (set.Name == SettingItems.CommandTimeout.Name)
                                        {
                                            // The timeouts and fetch size are read back from
                                            // set.Value into AppGlobals. The connection timeout
                                            // and fetch size are also copied into the startup
                                            // config, which is saved only when its value differs.
                                            AlneNix.AppGlobals.CommandTimeout = Utility.ConvI(set.Value);
                                        }
                                        else if (set.Name == SettingItems.ConnectionTimeout.Name)
                                        {
                                            AlneNix.AppGlobals.ConnectionTimeout = Utility.ConvI(set.Value);
                                            if(AlneNix.AppStartup.Config.DataConn.ConnectionTimeout != AlneNix.AppGlobals.ConnectionTimeout)
                                            {
                                                AlneNix.AppStartup.Config.DataConn.ConnectionTimeout = AlneNix.AppGlobals.ConnectionTimeout;
                                                AlneNix.AppStartup.Config.MngeConn.ConnectionTimeout = AlneNix.AppGlobals.ConnectionTimeout;
                                                AlneNix.AppStartup.Config.Save();
                                            }
                                        }
                                        else if (set.Name == SettingItems.OracleFecthSize.Name)
                                        {
                                            AlneNix.AppGlobals.OracleFecthSize = Utility.ConvI(set.Value);
                                            if (AlneNix.AppStartup.Config.OracleFecthSize != AlneNix.AppGlobals.OracleFecthSize)
                                            {
                                                AlneNix.AppStartup.Config.OracleFecthSize = AlneNix.AppGlobals.OracleFecthSize;
                                                AlneNix.AppStartup.Config.Save();
                                            }
                                        }
                                    }
                                }
                                else if (set.DefVal is decimal)
                                {
                                    // Decimal settings are checked, then stored.
                                    if (CheckInputVal( this[ValCol, i].FormattedValue, i,ref ErrStrArray) == false)
                                    {
                                        continue;
                                    }
                                    if (res == AlneNix.DialogButton.Jikkou)
                                    {
                                        set.SetVal(AlneNix.AppGlobals.MyUserID, GetGridDcm(ValCol, i));
                                    }
                                    set.SetVal(PubName, GetGridDcm(ValCol, i));
                                }
                                else if (set.DefVal is bool)
                                {
                                    // For bool settings, "ON" is stored as true and any other text
                                    // as false; cMiteigi has already been handled by the delete
                                    // branch.
                                    if (GetGridStr(ValCol, i) == "ON")
                                    {
                                        set.SetVal(PubName, true);
                                        if (res == AlneNix.DialogButton.Jikkou)
                                        {
                                            set.SetVal(AlneNix.AppGlobals.MyUserID, true);
                                        }
                                        // Turning SetSameItemSamePriceOnReCalc on while JituTankaH
                                        // is 2 or 3 switches SokoHanei off, if it was on, and
                                        // tells the user.
                                        if (set.Name == SettingItems.SetSameItemSamePriceOnReCalc.Name)
                                        {
                                            if (AlneNix.TextExtensions.In(Options.JituTankaH, new int[] { 2, 3 }))
                                            {
                                                if (Options.SokoHanei == true)
                                                {
                                                    Options.SokoHanei = false;
                                                    Utility.MsgS(Utility.MakeSetteiMsg(AlneNix.MessageTranslator.TransMsg(36936), SettingItems.SokoHanei, true, true));
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        set.SetVal(PubName, false);
                                        if (res == AlneNix.DialogButton.Jikkou)
                                        {
                                            set.SetVal(AlneNix.AppGlobals.MyUserID, false);
                                        }
                                    }
                                }
                                else
                                {
                                    // Settings with any other default type are stored as a double.
                                    if (CheckInputVal(this[ValCol, i].FormattedValue, i,ref ErrStrArray) == false)
                                    {
                                        continue;
                                    }
                                    if (res == AlneNix.DialogButton.Jikkou)
                                    {
                                        set.SetVal(AlneNix.AppGlobals.MyUserID, GetGridDbl(ValCol, i));
                                    }
                                    set.SetVal(PubName, GetGridDbl(ValCol, i));
                                    // DefDate follows the CalendarRange pattern; when the change
                                    // is accepted, TodaySet("") is called and DefDate_Org takes
                                    // the new date.
                                    if (set.Name == SettingItems.DefDate.Name)
                                    {
                                        DateCanged_CloseAll = Utility.ExistAnotherUser(true, "[" + set.Title + "] " + AlneNix.MessageTranslator.TransMsg(12506));
                                        if (!DateCanged_CloseAll)
                                        {
                                            DateCanged_CloseAll = !SharedState.Vocabulary.CloseAllFormEx((SettingsEditForm)this.FindForm(), true, true, true);
                                        }
                                        if (DateCanged_CloseAll)
                                        {
                                            System.Windows.Forms.DataGridViewComboBoxCell Cell = (System.Windows.Forms.DataGridViewComboBoxCell)this[ValCol, i];
                                            Cell.Items.Insert(0, AlneNix.AppGlobals.DefDate_Org);
                                            Cell.Value = AlneNix.AppGlobals.DefDate_Org;
                                            Options.DefDate = AlneNix.AppGlobals.DefDate_Org;
                                        }
                                        else
                                        {                                           
                                            AlneNix.AppStartup.LedgerDb.TodaySet("");
                                            AlneNix.AppGlobals.DefDate_Org = Options.DefDate;   
                                            AlneNix.AppGlobals.Cale2SeikRead = false;
                                        }
                                    }
                                }
                            }
                            // A handled setting whose name contains "def" in any case causes one
                            // reload with InitTables(true) after the loop.
                            if (AlneNix.TextExtensions.Pos(set.Name.ToLower(), "def") >= 0)
                            {
                                ReadTeigi = true;
                            }
                        }
                        ChangedFlags[i] = false;
                    }
                }
                if (ReadTeigi)
                {
                    AlneNix.AppStartup.Teigi.InitTables(true);
                }
                // Errors collected from every row are shown together in a single message.
                if (AlneNix.TextExtensions.isNotNull(ErrStrArray[0]) || AlneNix.TextExtensions.isNotNull(ErrStrArray[1]))
                {
                    Utility.MsgS(AlneNix.MessageTranslator.TransMsg(29106) + ErrStrArray[0] + ErrStrArray[1], System.Drawing.SystemIcons.Exclamation);
                }
            }
            catch (System.Exception ex)
            {
                AlneNix.AppStartup.Err.Show("●", ex, 0);
            }
            finally
            {
                AlneNix.ConfigManager.PubUserName = PubUser;
            }
        }

        /// <summary>
        /// The rows and their flags are cleared together, so both lists keep the same length.
        /// </summary>
        public void ClearRows()
        {
            this.Rows.Clear();
            ChangedFlags.Clear();
        }

        /// <summary>
        /// Saves pending changes under PubUser when DoUpdate is set, then empties the grid.
        /// </summary>
        public void Update_Clear(string PubUser, bool DoUpdate)
        {
            if (DoUpdate)
            {
                
                UpdateRows(PubUser);
            }
            ClearRows();
        }


        /// <summary>
        /// Lists the settings of pf and, if it has children, recurses into each child on which the
        /// user has any right and which HyoujiFuncByAtr accepts; a parent's own settings come
        /// before its children's. TranIntfSenyou is listed only for the sys attribute, and
        /// HyoujiSetByAtr decides every other setting.
        /// </summary>
        public void WriteGrid(AlneNix.FuncItem pf, string PubUser, AlneNix.AppGlobals.AttribType atr)
        {
            // The placeholder row must exist while rows are added, since WriteLine takes RowCount
            // - 1 as the new row's index. Each call, recursive ones too, turns it on, and it is
            // off once the outermost call returns.
            AllowUserToAddRows = true;
            if (pf.ChildFuncs.Count > 0)
            {
                AlneNix.FuncGroup sets = SettingItems.GetFunc_Sets(pf);
                if (sets != null)
                {
                    foreach (AlneNix.ConfigItem set in sets.Items)
                    {
                        if (atr != AlneNix.AppGlobals.AttribType.sys && set == SettingItems.TranIntfSenyou)
                        {
                            continue;
                        }
                        if (FuncSettings.HyoujiSetByAtr(set, PubUser, atr))
                            WriteLine(set);
                    }
                }
                foreach (AlneNix.FuncItem childpf in pf.ChildFuncs)
                {
                    if (AlneNix.AppStartup.Sessions.MyKengen(childpf) != AlneNix.TKengen.None && FuncSettings.HyoujiFuncByAtr(childpf, atr))
                    {
                        WriteGrid(childpf, PubUser, atr);
                    }
                }
            }
            else
            {
                AlneNix.FuncGroup sets = SettingItems.GetFunc_Sets(pf);
                if (sets != null)
                {
                    foreach (AlneNix.ConfigItem set in sets.Items)
                    {
                        if (atr != AlneNix.AppGlobals.AttribType.sys && set == SettingItems.TranIntfSenyou)
                        {
                            continue;
                        }
                        if (FuncSettings.HyoujiSetByAtr(set, PubUser, atr))
                            WriteLine(set);
                    }
                }
            }
            AllowUserToAddRows = false;
            this.CurrentCell = null;
        }

        /// <summary>
        /// Saves and clears the current rows when DoUpdate is set, remembers fc in CurrentFunc and
        /// lists its settings. SettingItems is fetched from AppStartup again if null, and errors
        /// are reported, not thrown.
        /// </summary>
        public void WriteGridAll(AlneNix.FuncItem fc, string PubUser, AlneNix.AppGlobals.AttribType atr, bool DoUpdate)
        {
            try
            {
                if (SettingItems == null)
                {
                    SettingItems = AlneNix.AppStartup.Pipeline;
                }
                Update_Clear(PubUser, DoUpdate);
                CurrentFunc = fc;
                WriteGrid(fc, PubUser, atr);
            }
            catch (System.Exception E)
            {
                AlneNix.AppStartup.Err.Show("●", E, 0);
            }
        }
        /// <summary>
        /// This form always saves pending changes before listing.
        /// </summary>
        public void WriteGridAll(AlneNix.FuncItem fc, string PubUser, AlneNix.AppGlobals.AttribType atr)
        {
            WriteGridAll(fc, PubUser, atr, true);
        }

        /// <summary>
        /// Handles the value column when an editing control appears: the drop-down is widened to
        /// its widest item and the selection handler is attached. Text box editors, used by every
        /// other column, are made read-only.
        /// </summary>
        private void DG_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is System.Windows.Forms.DataGridViewComboBoxEditingControl)
            {
                if (CurrentCell.OwningColumn.Name == "ComboBox")
                {
                    System.Windows.Forms.DataGridViewComboBoxEditingControl dgComboBox =
                        (System.Windows.Forms.DataGridViewComboBoxEditingControl)e.Control;
                    // Only free-entry cells get the DropDown style that accepts typing; Standard
                    // cells, set for list-backed items, keep the editor's list style.
                    if (((System.Windows.Forms.DataGridViewComboBoxCell)CurrentCell).FlatStyle != System.Windows.Forms.FlatStyle.Standard)
                    {
                        dgComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
                        // Mono readies the list for typing before this handler, so under the new style a typed value went in front of the old text.
                        if (System.Type.GetType("Mono.Runtime") != null) dgComboBox.SelectAll();
                    }
                    ComboEditor = (System.Windows.Forms.DataGridViewComboBoxEditingControl)e.Control;
                    System.Windows.Forms.Label olabel = new System.Windows.Forms.Label();
                    int NewWidth;
                    // The width starts at OrgDDWidth and becomes an item's text width plus 5
                    // whenever an item is wider. With item widths 150 and 260, MaxWidth becomes
                    // 265, and a later item of 262 leaves it there. Each edit starts again from
                    // OrgDDWidth, and the result is set on the whole column.
                    int MaxWidth = OrgDDWidth;
                    foreach (object it in dgComboBox.Items)
                    {
                        olabel.Text = Utility.ConvS(it);
                        NewWidth = Utility.TextWidth(olabel);
                        if (NewWidth > MaxWidth)
                        {
                            MaxWidth = NewWidth + 5;
                        }
                    }
                    ((System.Windows.Forms.DataGridViewComboBoxColumn)this.Columns["ComboBox"]).DropDownWidth = MaxWidth;

                    // Removing the handler before adding it leaves at most one subscription on the
                    // editing control.
                    ComboEditor.SelectedIndexChanged -= new System.EventHandler(On_dataGridViewComboBox_SelectedIndexChanged);
                    ComboEditor.SelectedIndexChanged += new System.EventHandler(On_dataGridViewComboBox_SelectedIndexChanged);
                    // The editor uses the default background instead of the red or yellow error
                    // colour of the cell.
                    e.CellStyle.BackColor = this.DefaultCellStyle.BackColor;
                }
            }
            else if (e.Control is System.Windows.Forms.DataGridViewTextBoxEditingControl)
            {
                ((System.Windows.Forms.TextBoxBase)e.Control).ReadOnly = true;
            }
        }

        /// <summary>
        /// For free-entry value cells, checks the typed value and then makes it the cell's only
        /// choice besides cMiteigi. A failed check shows a message and colours the cell, and the
        /// value is still taken.
        /// </summary>
        private void DG_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
        {
            if (this.Columns[e.ColumnIndex].Name == "ComboBox")
            {
                if (this.Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewComboBoxColumn)
                {
                    System.Windows.Forms.DataGridViewComboBoxCell item = (System.Windows.Forms.DataGridViewComboBoxCell)this[e.ColumnIndex, e.RowIndex];
                    // Standard cells hold a fixed list and are not checked here.
                    if (item.FlatStyle != System.Windows.Forms.FlatStyle.Standard)
                    {
                        string[] ErrStrArray = new string[2];
                        if (CheckInputVal(e.FormattedValue, e.RowIndex, ref ErrStrArray) == false)
                        {
                            Utility.MsgS(AlneNix.MessageTranslator.TransMsg(29107) + ErrStrArray[0] + ErrStrArray[1], System.Drawing.SystemIcons.Exclamation);
                        }

                        // .NET re-texts the open list when the items change, which counts a typed value as a change; Mono's list does not follow.
                        if (System.Type.GetType("Mono.Runtime") != null && ComboEditor != null && !Equals(item.FormattedValue, e.FormattedValue)) On_dataGridViewComboBox_SelectedIndexChanged(sender, e);
                        // A combo cell's value must be one of its items, so the value is inserted
                        // at index 0. Items {"5", cMiteigi} with "7" typed become
                        // {"7","5",cMiteigi}; the loop trims them to {"7"}, and cMiteigi is added
                        // back to give {"7", cMiteigi}.
                        item.Items.Insert(0, e.FormattedValue);
                        item.Value = e.FormattedValue;
                        while (item.Items.Count >= 2)
                        {
                            item.Items.RemoveAt(1);
                        }
                        if (!item.Items.Contains(AlneNix.AppGlobals.cMiteigi))
                        {
                            item.Items.Add(AlneNix.AppGlobals.cMiteigi);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gives the description column the client width left after the row header and all columns,
        /// minus 2, but never less than column 0's width. With the default widths (970 in total), a
        /// 41-pixel row header and a client width of 1200, it grows from 300 to 300 + 189 - 2 =
        /// 487. At a client width of 800 the sum would give 87, so the column takes column 0's
        /// width of 200.
        /// </summary>
        public void WidthSet()
        {
            try
            {
                if (ColumnCount > 0)
                {
                    int RH = RowHeadersWidth;
                    for (int i = 0; i < ColumnCount; i++)
                    {
                        RH += this.Columns[i].Width;
                    }
                    this.Columns[SetumeiCol].Width = this.Columns[SetumeiCol].Width + (this.ClientSize.Width - RH) - 2;
                    if (this.Columns[SetumeiCol].Width < this.Columns[0].Width)
                    {
                        this.Columns[SetumeiCol].Width = this.Columns[0].Width;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AlneNix.AppStartup.Err.Show( AlneNix.MessageTranslator.TransMsg(29108), ex, 0);
            }
        }
        /// <summary>
        /// Each resize runs WidthSet again.
        /// </summary>
        private void TPPGrid_SizeChanged(object sender, System.EventArgs e)
        {
            WidthSet();
        }
        /// <summary>
        /// Detaches the selection handler and clears ComboEditor when an edit ends. Selection
        /// changes outside an edit therefore mark nothing, and the check on ComboEditor in
        /// DG_CellValidating only passes while a drop-down is being edited.
        /// </summary>
        private void DG_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (ComboEditor != null)
            {
                ComboEditor.SelectedIndexChanged -= new System.EventHandler(On_dataGridViewComboBox_SelectedIndexChanged);
                ComboEditor = null;
            }
        }
        /// <summary>
        /// Unless HenkouMada is true, marks the current row as changed and sets HenkouAri and
        /// HenkouNasi. Changes to ViewStyle and NaijiStatus also set flags on SettingsEditForm, so
        /// for those rows the grid must sit on that form type.
        /// </summary>
        public void On_dataGridViewComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!HenkouMada)
            {
                // CurrentRow.Index is used directly as the flag index, which relies on
                // ChangedFlags matching the rows.
                ChangedFlags[this.CurrentRow.Index] = true;
                HenkouAri = true;
                HenkouNasi = false;
                if (this.CurrentRow.Tag is AlneNix.ConfigItem && (AlneNix.ConfigItem)this.CurrentRow.Tag == SettingItems.ViewStyle)
                {
                    ((SettingsEditForm)this.FindForm()).ViewStyleHenkouAri = true;
                }
                if (this.CurrentRow.Tag is AlneNix.ConfigItem && (AlneNix.ConfigItem)this.CurrentRow.Tag == SettingItems.NaijiStatus)
                {
                    ((SettingsEditForm)this.FindForm()).NaijiStatusHenkouAri = true;
                }
            }
        }
        /// <summary>
        /// Before disposing, saves the widths as comma-separated text in column order, such as
        /// "200,100,100,50,487,40,60,120". They are stored under the user's ID and the FormName,
        /// GridName and KeyName that GridInitialize reads from. The save is skipped when Iam is
        /// cDbTool and Teigi.Cont is not created. EndTrans with "TPPGrid" and the disposal of
        /// components follow.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ColumnCount > 0)
            {
                string ColWidth = "";

                for (int i = 0; i < ColumnCount; i++)
                {
                    ColWidth += "," + this.Columns[i].Width.ToString();
                }
                // The loop puts a comma before every width, so the first character is dropped.
                ColWidth = ColWidth.Remove(0, 1);
                if (AlneNix.AppGlobals.Iam != AlneNix.AppGlobals.cDbTool || AlneNix.AppStartup.Teigi.Cont.IsCreated)
                {
                    ConfigStore.SetTxt(AlneNix.AppGlobals.MyUserID, FormName, GridName, KeyName, ColWidth, AlneNix.AppGlobals.AttribType.prv);
                }
            }
            ConfigStore.EndTrans("TPPGrid");
            if (disposing && (components != null))
            {              
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets the row template height and attaches the four event handlers; the columns are built
        /// later, in GridInitialize.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // SettingsGridView
            // 
            this.RowTemplate.Height = 21;
            this.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DG_CellEndEdit);
            this.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.DG_CellValidating);
            this.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DG_EditingControlShowing);
            this.SizeChanged += new System.EventHandler(this.TPPGrid_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the value column. Its name "ComboBox" is what DG_EditingControlShowing and
        /// DG_CellValidating look for and what Columns["ComboBox"] finds, so only this column may
        /// carry it. Cells start Flat and take typed text until WriteLine switches a list-backed
        /// row's cell to Standard. TopLeft, set after MiddleLeft, is the alignment that takes
        /// effect.
        /// </summary>
        private void NewDropDownColumn(string DispName, int Width)
        {
            System.Windows.Forms.DataGridViewComboBoxColumn newColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            newColumn.Name = "ComboBox";
            newColumn.HeaderText = DispName;
            newColumn.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            newColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // Mono's column does not pass this style to the template its cells are made from: set there, a
            // row not built from a fixed list takes typed text (the rows from a list set Standard).
            ((System.Windows.Forms.DataGridViewComboBoxCell)newColumn.CellTemplate).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            newColumn.Width = Width;
            newColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            newColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            newColumn.DropDownWidth = OrgDDWidth;
            newColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;

            this.Columns.Add(newColumn);
        }
        /// <summary>
        /// Builds an unsorted text column; DG_EditingControlShowing makes its editor read-only.
        /// </summary>
        private void NewTextBoxColumn(string DispName, int Width)
        {
            System.Windows.Forms.DataGridViewTextBoxColumn newColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            newColumn.HeaderText = DispName;
            newColumn.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            newColumn.Width = Width;
            newColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            newColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            newColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;

            this.Columns.Add(newColumn);
        }
    }
}

/*
 * Records user actions as macro text and manages how the application's forms are created, shown,
 * hidden and restarted. Each recorder builds a command key from the control's container path plus
 * a suffix for its kind, and a value from the control's current state. All of them pass the pair
 * to _WriteMacro, which adds it to the text of ETeikForm.Current.REdit, either on a new line or
 * joined to the last one. FormCreate makes or reuses the single instance held in a static field of
 * a form type. FormShow calls it, then shows, titles and activates the form according to its base
 * type and the view style.
 */
using System;
using System.Linq;
using AlneNix;
using System.Collections.Generic;
using System.Drawing;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Net.Mail;
using System.IO.Compression;
using System.Net.Sockets;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Data.OracleClient;
using System.Data.OleDb;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public partial class FormManager
    {
        TSectRc clipRange;
        TItemMemoryRc itemMemory;
        TMailBuffRc mailBuffer;
        FormWindowState lastFormWindowState;
        /// <summary>
        /// FormShow sets this to true before it creates and shows a form and back to false after
        /// its branches finish; it is public so other handlers can read it.
        /// </summary>
        public bool SkipFormSizeChanged = false;

        public ReceOrderForm JReceFrm;

        bool savedAutoScroll;
        TabPage currentTab;

        public static int FrmWidth = 0;
        public static int FrmHeight = 0;

        const int ButtonGap = 20;
        const int ButtonWidth = 50;
        int SavedLeft;
        int SavedTop;

        /// <summary>
        /// LikeOperator carries spaces on both sides so it can be concatenated straight between a
        /// field name and a value; the comparison operators carry none.
        /// </summary>
        public const string OpEqual = "=";
        public const string LikeOperator = " Like ";
        public const string OpGreaterEqual = ">=";
        public const string OpLessEqual = "<=";

        /// <summary>
        /// Each call appends a one-letter marker and a space to both strings, so each grows by two
        /// characters per call.
        /// </summary>
        public void AppendScratchMarks(){
            scratchText += "a ";
            emptyValue += "x ";
        }

        string scratchText = "";

        /// <summary>
        /// Entries are lower case because every recorder compares them with the control or item
        /// name passed through ToLower; a control named "BtnMacro" therefore matches "btnmacro".
        /// </summary>
        private List<string> skipControlNames = new List<string> { "btnmacro", "btnstart", "btneteikread", "btneteikwrite", "btnfolderteik", "btnzoomin", "btnzoomout", "btneteikhelp", "btncrlf", "btnkaigyou" };

        public bool FormClosingChk = true;

        string keyColumnName = "ParamName";
        string valueColumnName = "Val";
        ContStore clipHelper = AppStartup.ClientDb;
        public int LeftPosMenuBtn = 4;

        string lastPanelName = "Mishori";

        InventoryCalculator sqlHelper = AppStartup.LedgerDb;
        AppUtilities appHelper = AppStartup.Ui;

        /// <summary>
        /// Subscribing here means every InputQueryForm that AppUtilities reports as closed is
        /// recorded through WriteMacroIQ, joined to the last macro line.
        /// </summary>
        public FormManager()
        {
            appHelper.CloseInputQuery += new AppUtilities.InputQueryCloseEvent(OnInputQueryClosed);
        }

        void OnInputQueryClosed(InputQueryForm inq)
        {
            WriteMacroIQ(inq, true);
        }

        #region ●マクロ記録

        /// <summary>
        /// Writes one "cmnd=Naiyou" entry into the macro editor. It does nothing unless recording
        /// is on and not suspended, the command is non-null and the editor form has appeared. With
        /// Append it joins the entry to the last line after a comma, otherwise it adds a new line.
        /// </summary>
        public void _WriteMacro(string cmnd, string Naiyou, bool Append)
        {
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;

            if (TextExtensions.isNull(cmnd)) return;
            if (!Appeared(ETeikForm.Current)) return;

            var WM = new List<string>();

            // The editor lines are copied into a list so the last one can be replaced or a new one
            // added; the whole list is then written back as the editor text.
            foreach (var R in ETeikForm.Current.REdit.Lines)
            {
                WM.Add(R);
            }

            string t = cmnd + "=" + Naiyou;
            // Example: lines ["Tab=Main"] with Append and "Code_WEdt=12" give
            // ["Tab=Main,Code_WEdt=12"]. With an empty editor the entry becomes the first line
            // even when Append is requested.
            if (Append && WM.Count > 0)
            {
                WM[WM.Count - 1] = WM[WM.Count - 1] + "," + t;
            }
            else
            {
                WM.Add(t);
            }

            ETeikForm.Current.REdit.Text = TextExtensions.Text(WM);
        }

        /// <summary>
        /// Wraps a value in double quotes when it is null or contains a comma, colon or semicolon,
        /// because those characters separate entries and fields in the macro text. "a,b" becomes
        /// "\"a,b\"", "abc" is returned unchanged, and a null value becomes two quotes.
        /// </summary>
        string QuoteValue(string cej)
        {

            if (TextExtensions.isNull(cej) || cej.Contains(",") || cej.Contains(":") || cej.Contains(";") || cej.Contains(","))
            {
                return "\"" + cej + "\"";
            }
            return cej;
        }


        /// <summary>
        /// Builds a dotted path from the outermost container to the control, stopping at the first
        /// parent that is a Form or a TabControl. Example: btnOk on panel pnlMain, which sits
        /// directly on a form. The inner call returns "pnlMain", then ".pnlMain.btnOk" loses its
        /// leading dot to give "pnlMain.btnOk".
        /// </summary>
        string BuildControlPath(Control cek)
        {
            var R = "";
            if (!(cek.Parent is Form) && !(cek.Parent is TabControl) && cek.Parent != null)
                R += "." + BuildControlPath(cek.Parent);
            R += "." + QuoteValue(cek.Name);

            // Every segment is added with a leading dot, so exactly one leading dot is removed
            // here.
            if (R.StartsWith("."))
            {
                R = TextExtensions.RemoveStart(R, 1);
            }

            return R;
        }

        /// <summary>
        /// Records a control's current value under a key formed from its path and a suffix for its
        /// kind (_WBtn, _EdtDb, _WEdt, _SEdt, _WRdo, _WCbx, _WCmb), or under "Tab" for a
        /// TabControl. A control of any other kind leaves the key empty before _WriteMacro is
        /// called.
        /// </summary>
        public void WriteMacro(Control cnt, bool Append = true)
        {
            //マクロ記録
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;

            //「/マクロ/」などを記録しないために
            if (skipControlNames.Contains(cnt.Name.ToLower())) return;

            string KeyStr = "";
            string Value = "";

            // The type tests run in order and only the first match is used, so a control that fits
            // several tests is recorded by the earliest branch.
            if (cnt is MacroButton2)
            {
                MacroButton2 d = (MacroButton2)cnt;
                if (d.Name == "EditDbBtn0" && TextExtensions.In(((EditDbControl)d.Parent)._SearchBtnType,
                    new object[] { AppGlobals.SearchBtnType.Calendar, AppGlobals.SearchBtnType.TenKey }))
                {
                    //中身を編集した時に二重に記録されるから。カレンダーや、10キーボタンの時は記録しない。
                    return;
                }
                var Name = BuildControlPath(d);

                // A button whose path begins with the container tabMy is recorded as "/MyBtn" with
                // its raw caption. Append is forced off so the entry starts its own line.
                if (Name.StartsWith("tabMy."))
                {
                    KeyStr = "/MyBtn";
                    Value = d.Text;
                    Append = false;
                }
                else
                {
                    KeyStr = Name + "_WBtn";
                    Value = QuoteValue(d.Text);
                }


            }
            else if (cnt is EditDbControl)
            {
                EditDbControl d = (EditDbControl)cnt;
                KeyStr = BuildControlPath(d) + "_EdtDb";
                Value = QuoteValue(d._StrVal);
            }
            else if (cnt is TextBoxWithButton)
            {
                TextBoxWithButton d = (TextBoxWithButton)cnt;
                KeyStr = BuildControlPath(d) + "_WEdt";
                Value = QuoteValue(d._StrVal);
            }
            else if (cnt is TextBoxWithLabel)
            {
                TextBoxWithLabel d = (TextBoxWithLabel)cnt;
                KeyStr = BuildControlPath(d) + "_WEdt";
                Value = QuoteValue(d._TextVal);
            }
            else if (cnt is TTextBox)
            {
                TTextBox d = (TTextBox)cnt;
                // A plain text box inside an EditDbControl is skipped, because the EditDbControl
                // branch records the same value under its own key.
                if (cnt.Parent is EditDbControl) return;
                KeyStr = BuildControlPath(d) + "_SEdt";
                Value = QuoteValue(d.Text);
            }
            else if (cnt is RadioButtonGroup)
            {
                RadioButtonGroup d = (RadioButtonGroup)cnt;
                KeyStr = BuildControlPath(d) + "_WRdo";
                // Example: a group captioned "Type" with the third item chosen gives "Type:2".
                Value = d._Caption + ":" + d._ItemIndex.ToString();
            }
            else if (cnt is BindingCheckBox)
            {
                BindingCheckBox d = (BindingCheckBox)cnt;
                KeyStr = BuildControlPath(d) + "_WCbx";
                Value = d.Text + ":" + appHelper.OnOff(d.Checked);
            }
            else if (cnt is LabeledComboBox)
            {
                LabeledComboBox d = (LabeledComboBox)cnt;
                KeyStr = BuildControlPath(d) + "_WCmb";
                Value = QuoteValue(d._StrVal);
            }
            else if (cnt is TabControl)
            {
                TabControl d = (TabControl)cnt;
                KeyStr = "Tab";
                Value = QuoteValue(d.SelectedTab.Text);
            }

            _WriteMacro(KeyStr, Value, Append);
        }

        /// <summary>
        /// Records a grid cell as "&lt;grid&gt;_Click" or "&lt;grid&gt;_Grid". The cell is
        /// addressed by primary-key values when the grid's table has a primary index, otherwise by
        /// row and column numbers. Only the _Grid form also carries the cell value.
        /// </summary>
        public void WriteMacroGrid(EnhancedGrid g, bool click, bool Append = true)
        {
            //マクロ記録
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;

            //「/マクロ/」などを記録しないために
            if (skipControlNames.Contains(g.Name.ToLower())) return;

            // Grids on a SearchForm are not recorded here; row choices there go through
            // WriteMacroSelectRows.
            if (g.FindForm() is SearchForm) return;

            string KeyStr = "";
            string Value = "";

            if (click)
                KeyStr = g.Name + "_Click";
            else
                KeyStr = g.Name + "_Grid";

            // Key fields absent from the grid are left out, so the row key holds only the key
            // columns the grid actually shows.
            if (g.OwnerDh != null && TextExtensions.isNotNull(AppStartup.Teigi.GetTable(g.OwnerDh.Database.tName).PrimaryIndex))
            {
                List<string> KeyIndexs = AppStartup.Teigi.GetTable(g.OwnerDh.Database.tName).PrimaryIndex.FieldStrs;
                string str = "";
                foreach (string El in KeyIndexs)
                {
                    if (g.GridExist(El))
                    {
                        str += "&" + El + ":" + g.GetGridStr(El, g.CurrentRow.Index, true);
                    }
                }

                // Example: key fields Code and Branch with values 001 and 2 build
                // "&Code:001&Branch:2". This becomes ":Code:001&Branch:2", so Value reads
                // "RowKey:Code:001&Branch:2;ColKey:Qty".
                str = ":" + TextExtensions.RemoveStart(str, 1);

                // The column is identified by its DataPropertyName, the bound field, rather than
                // by its position, so column reordering does not change the key.
                string ColKey = g.Columns[g.CurrentCell.ColumnIndex].DataPropertyName;
                Value = "RowKey" + str + ";ColKey:" + ColKey;

                // String fields go through MojiIns in GetGridCellValue; other types are written as
                // formatted.
                if (!click)
                    Value += ";Val=" + GetGridCellValue(g.OwnerDh, ColKey, g.CurrentRow.Index);
            }
            else
            {
                // Without a key the position is numeric, e.g. "Row:3;Col:5;Val=10"; the value is
                // the edited formatted text, not the stored value.
                Value = "Row:" + g.CurrentRow.Index.ToString() + ";Col:" + g.CurrentCell.ColumnIndex.ToString();
                if (!click)
                    Value += ";Val=" + g.CurrentCell.EditedFormattedValue;
            }

            _WriteMacro(KeyStr, Value, Append);
        }

        public void WriteMacroTreeView(MacroTreeView TrVw, string nd, string move, bool Append = true)
        {
            //マクロ記録
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;

            //「/マクロ/」などを記録しないために
            if (skipControlNames.Contains(TrVw.Name.ToLower())) return;

            string KeyStr = TrVw.Name + "_" + move;
            string Value = nd;

            _WriteMacro(KeyStr, Value, Append);
        }

        /// <summary>
        /// Records the selected rows of the form's active grid as one "SelectRows" entry, always
        /// joined to the last macro line. Rows are written by their primary-key values, joined by
        /// "|" and wrapped in parentheses.
        /// </summary>
        public void WriteMacroSelectRows(DataEntryForm frm, object btn)
        {

            //マクロ記録
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;

            string KeyStr;
            // On a SearchForm the key is the bare "SelectRows"; elsewhere the grid name and an
            // underscore come first.
            if (frm is SearchForm)
                KeyStr = "";
            else
                KeyStr = frm.ActiveDh.Grid.Name + "_";

            if (frm.ActiveDh.Grid.SelectedRows.Count >= 1)
            {
                string str = "";
                string strs = "";
                List<string> KeyIndexs = AppStartup.Teigi.GetTable(frm.ActiveDh.Database.tName).PrimaryIndex.FieldStrs;


                foreach (DataGridViewRow El in frm.ActiveDh.Grid.SelectedRows)
                {
                    str = "";

                    foreach (string El2 in KeyIndexs)
                    {
                        if (frm.ActiveDh.Grid.GridExist(El2))
                        {
                            str += "&" + El2 + ":" + frm.ActiveDh.Grid.GetGridStr(El2, El.Index, true);
                        }
                    }
                    // Example: two selected rows with Code 001 and 002 build "|Code:001|Code:002".
                    // The leading bar is cut next and the result becomes "(Code:001|Code:002)".
                    strs += "|" + TextExtensions.RemoveStart(str, 1);

                }

                strs = TextExtensions.RemoveStart(strs, 1);
                strs = "(" + strs + ")";
                _WriteMacro(KeyStr + "SelectRows", strs, true);
                return;
            }

            // With no selected rows, only the search form's BtnTekiyou01 records anything, and
            // then only the current row, in the same "(...)" form. If there is no current row,
            // nothing is written.
            if (frm is SearchForm && btn == ((SearchForm)frm).BtnTekiyou01)
            {
                if (frm.ActiveDh.Grid.CurrentRow == null) return;

                string str = "";

                foreach (string El2 in AppStartup.Teigi.GetTable(frm.ActiveDh.Database.tName).PrimaryIndex.FieldStrs)
                { 
                    if (frm.ActiveDh.Grid.GridExist(El2))
                    {
                        str += "&" + El2 + ":" + frm.ActiveDh.Grid.GetGridStr(El2, frm.ActiveDh.Grid.CurrentRow.Index, true);
                    }
                }
                str = "(" + TextExtensions.RemoveStart(str, 1) + ")";
                _WriteMacro(KeyStr + "SelectRows", str, true);
            }


        }

        /// <summary>
        /// Records an input dialog as "Inq=&lt;title&gt;" followed by one ";Kind:value" part per
        /// result of a text, memo, check or radio item, and finally ";Btn:&lt;pressed button&gt;".
        /// </summary>
        public void WriteMacroIQ(InputQueryForm inq, bool Append = true)
        {

            //マクロ記録
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;


            string KeyStr = "";
            string Value = "";

            // The loop indexes QueryItems with the count of ResultAry, so the dialog needs at
            // least as many query items as results. Results of other item kinds, such as labels,
            // add nothing.
            int res = inq.ResultAry.Length;
            //戻り値無しの単独OKボタンの時は記録しない
            if (res != 1 || inq.QueryItems[0].IQType != AlneNix.TIQType.Lbl || inq.Buttons.Length != 1) {

                KeyStr = "Inq";

                Value = inq.Text;

                for (int i = 0; i < res; i++)
                {
                    if (inq.QueryItems[i].IQType == AlneNix.TIQType.Txt)
                        Value += ";Txt:" + inq.ResultAry[i].ResultStr;
                    if (inq.QueryItems[i].IQType == AlneNix.TIQType.Memo)
                        Value += ";Mem:" + inq.ResultAry[i].ResultStr;
                    if (inq.QueryItems[i].IQType == AlneNix.TIQType.Cbx)
                        Value += ";Cbx:" + appHelper.OnOff(inq.ResultAry[i].Checked);
                    if (inq.QueryItems[i].IQType == AlneNix.TIQType.RBtn)
                        Value += ";Rdo:" + inq.ResultAry[i].SelectedIndex.ToString();
                }

                Value += ";Btn:" + inq.ResultBtn.ToString();
            }
                // When the condition is false, KeyStr is still empty here, and _WriteMacro's null
                // check on the command decides whether anything is written.
                _WriteMacro(KeyStr, Value, Append);
            
        }

        /// <summary>
        /// Returns a field of the first row as text, passing string columns through MojiIns and
        /// other types unchanged. The table must have at least one row and the column must exist.
        /// </summary>
        string GetFirstRowValue(DataTable dtx, string Field)
        {
            string R = dtx.Rows[0][Field].ToString();
            if (TextExtensions.In(dtx.Columns[Field].DataType, new Type[] { typeof(string) }))
            {
                return sqlHelper.MojiIns(R);
            }
            return R;
        }

        /// <summary>
        /// Same treatment as GetFirstRowValue, but for the edited display value of a grid cell; the
        /// column type is taken from the bound DataTable, not from the grid.
        /// </summary>
        string GetGridCellValue(DataHouseControl lrh, string Field, int row)
        {
            string R = lrh.Grid[Field, row].EditedFormattedValue.ToString();
            if (TextExtensions.In(lrh.Database.Table.Columns[Field].DataType, new Type[] { typeof(string) }))
            {
                return sqlHelper.MojiIns(R);
            }
            return R;
        }

        /// <summary>
        /// Builds the dotted path of a tool strip item. It follows OwnerItem up through parent menu
        /// items, then ends with GetControlPath of the owning strip, so the outermost part comes
        /// first and the item's quoted name comes last.
        /// </summary>
        string BuildToolStripPath(ToolStripItem cer)
        {
            Func<Control, string> us = GetControlPath;


            string R = "";

            if (cer.OwnerItem != null)
                R += "." + BuildToolStripPath(cer.OwnerItem);
            else if (cer.Owner != null)
            {
                R += "." + us(cer.Owner);
            }

            R += "." + QuoteValue(cer.Name);

            if (R.StartsWith("."))
            {
                R = TextExtensions.RemoveStart(R, 1);
            }

            return R;
        }


        /// <summary>
        /// Like BuildToolStripPath, but a top-level item's owner is named with GetControlKey. The
        /// gathered prefix then goes through CutStrEnd on "." before the item name is added. A
        /// parent menu item still goes through the full BuildToolStripPath.
        /// </summary>
        string BuildToolStripPathShort(ToolStripItem cer)
        {
            Func<Control, string> us = GetControlKey;

            string R = "";

            if (cer.OwnerItem != null)
                R += "." + BuildToolStripPath(cer.OwnerItem);
            else if (cer.Owner != null)
            {
                R += "." + us(cer.Owner);
            }

            var tt = R;
            R = appHelper.CutStrEnd(".", ref tt);
            R += "." + QuoteValue(cer.Name);


            if (R.StartsWith("."))
            {
                R = TextExtensions.RemoveStart(R, 1);
            }

            return R;
        }


        /// <summary>
        /// Walks up the OwnerItem chain until an item whose owner is a ContextMenuStrip is found.
        /// It returns null when the chain ends without one, e.g. for an item on a toolbar.
        /// </summary>
        ContextMenuStrip GetOwnerContextMenu(ToolStripItem ces)
        {
            if (ces == null)
                return null;

            if (ces.Owner is ContextMenuStrip)
                return (ContextMenuStrip)ces.Owner;

            return GetOwnerContextMenu(ces.OwnerItem);
        }

        /// <summary>
        /// Records a tool strip item as _TBtn, _TEdt, _TCmb or _TPuM under its path. Menu items
        /// under the main text-area context menu are recorded as "/PuM" on a new line.
        /// </summary>
        public void WriteMacro(ToolStripItem item, bool Append = true)
        {
            //マクロ記録
            if (!AppGlobals.WriteingMacro || AppGlobals.SkipWriteingMacro) return;

            //「/マクロ/」などを記録しないために
            if (skipControlNames.Contains(item.Name.ToLower())) return;

            string KeyStr = "";
            string Value = "";

            if (item is MacroButton)
            {
                MacroButton tsmi = (MacroButton)item;
                // A CheckOnClick button that is still unchecked is skipped. Recording runs once
                // the item's checked state reads true.
                if (tsmi.CheckOnClick && tsmi.Checked == false)
                    return;//チェックボックスを今から押そうとする状態は、記録しない

                KeyStr = BuildToolStripPath(tsmi) + "_TBtn";
                Value = QuoteValue(tsmi.Text);

                // The ")" added to this button's caption pairs with the "(SG" entry that FormShow
                // writes when a search form opens, so the search appears as one bracketed group.
                if (item.Name == "BtnTekiyou01")
                    Value += ")";
            }
            else if (item is TToolStripTextBox)
            {
                ToolStripTextBox tsmi = (ToolStripTextBox)item;
                KeyStr = BuildToolStripPath(tsmi) + "_TEdt";
                Value = QuoteValue(tsmi.Text);
            }
            else if (item is TToolStripComboBox)
            {
                ToolStripComboBox tsmi = (ToolStripComboBox)item;
                KeyStr = BuildToolStripPath(tsmi) + "_TCmb";
                Value = QuoteValue(tsmi.Text);
            }
            else if (item is MacroMenuItem)
            {
                MacroMenuItem tsmi = (MacroMenuItem)item;
                // Only leaf menu items are recorded; an item with its own drop-down only opens a
                // submenu.
                if (tsmi.DropDownItems.Count > 0) return;

                // Items of a drop-down button use the shorter path and the unquoted caption.
                if (item.OwnerItem is MacroDropDownButton)
                {
                    KeyStr = BuildToolStripPathShort(tsmi) + "_TBtn";
                    Value = tsmi.Text;
                }
                else
                {
                    if (GetOwnerContextMenu(tsmi) == MainForm6.Instance.TxMenuFrm)
                    {
                        KeyStr = "/PuM";
                        Append = false;
                    }
                    else
                    {
                        KeyStr = BuildToolStripPath(tsmi) + "_TPuM";
                    }
                    Value = tsmi.Text;
                }
            }

            _WriteMacro(KeyStr, Value, Append);
        }

        #endregion


        /// <summary>
        /// In float style, while the main form instance is set, the main window is minimized
        /// instead of frm and frm is left as it is. Otherwise frm alone is minimized.
        /// </summary>
        public void FrmHide(Form frm)
        {
            if ((AppGlobals.TViewStyle)AppStartup.Network.ViewStyle == AppGlobals.TViewStyle.FloatStyle && TextExtensions.isNotNull(MainForm2.Instance))
            {
                MainForm2.Instance.WindowState = FormWindowState.Minimized;
                return;
            }

            frm.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// WindowState is reset to Normal before Show so a form minimized by FrmHide comes back at
        /// normal size.
        /// </summary>
        public void FrmShow(Form frm)
        {
            frm.WindowState = FormWindowState.Normal;
            frm.Show();
        }

        #region ●フォーム

        /// <summary>
        /// Restarts the application with its current arguments plus msg. It stops if
        /// CheckShuuchuuReading reports true or if closing the forms through CloseAllFormEx fails.
        /// </summary>
        public void Saikidou(string msg = "")
        {
            if (CheckShuuchuuReading(MessageTranslator.TransMsg(39220)))
                return;

            if (!SharedState.Vocabulary.CloseAllFormEx(MainForm6.Instance, true, false, false))
                return;

            string cmdLine = String.Empty;

            string[] arg = Environment.GetCommandLineArgs();
            // Index 0 of GetCommandLineArgs is the program path, so the loop starts at 1. Example:
            // ["app.exe", "-a", "b"] with msg "x" gives "-a b x".
            for (int i = 1; i < arg.Length; i++)
            {
                cmdLine += arg[i] + " ";

            }
            cmdLine += msg;

            // The running instance is shut down through SystemClose before the new process is
            // started from the same executable path.
            SharedState.Vocabulary.SystemClose();

            System.Diagnostics.Process.Start(Application.ExecutablePath, cmdLine);
        }

        #region ●ウィンドウアクティブ

        /// <summary>
        /// Activation is only done in dock style; in float style the form is left as Show and
        /// BringToFront left it.
        /// </summary>
        public void FormActivate(WeifenLuo.WinFormsUI.Docking.DockContent Frm)
        {
            if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle)
            {
                Frm.Activate();//タイトルバーを青くする
            }
        }

        #endregion

        #region ●サブフォームを開く
        /// <summary>
        /// Creates the form class t when needed, then shows, titles and activates it. The form
        /// instance is held in the static field of t that FrmField finds, read here with GetValue. The
        /// base type chooses the branch: data-entry forms, two kinds of dock forms, or a plain
        /// form. A null func ends through Err.Exit. Errors are reported and give a null result.
        /// </summary>
        public Form FormShow(Type t, object obj, string _LinkSQL, FuncItem func, Form MDIParentForm = null)
        {
            Form Frm = null;


            // The null check comes first because func.Text and the permission check below both
            // dereference func.
            if (func == null)
            {
                AppStartup.Err.Exit("FormShow de func ga null desu");
            }

            try
            {
                SkipFormSizeChanged = true;

                FormCreate(t, obj, func, false);

                FieldInfo Field = FrmField(t);

                // Fonts are rescaled only when a size factor exceeds 1.0 or a system font name is
                // set, so the default setup skips the walk over every control.
                if (AppStartup.Network.FontSizeSys > 1.0 || AppStartup.Network.FontSizeData > 1.0 || TextExtensions.isNotNull(AppGlobals.FontNameSys))
                {
                    Form Obj2 = ((Form)(Field.GetValue(Field.Name)));
                    SetFontSizeAll(Obj2, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);
                }

                if (IsKeishouMoto(X00KeishouMotoList, t))
                {
                    // Opening a search form requires some permission on func. With none,
                    // CancelProc is called with the function's name in brackets.
                    if (t.BaseType == typeof(SearchForm))
                    {
                        if (AppStartup.Sessions.MyKengen(func) == TKengen.None)
                        {
                            AppStartup.Err.CancelProc(String.Format(MessageTranslator.TransMsg(46516),"[" + func.Text + "]"));
                        }
                    }
                    var FrmL = ((DataEntryForm)(Field.GetValue(Field.Name)));

                    // Showing, titling and hiding are done only when the form is not yet visible;
                    // an open form is only refreshed, restored and brought forward below.
                    if (!FrmL.Visible)
                    {
                        string T = AppStartup.Network.NetMsg;
                        if (TextExtensions.isNotNull(T))
                        {
                            appHelper.MsgS(T, null, null);
                        }

                        FrmL.BarTitle.Visible = true;

                        switch (AppGlobals.ViewStyle)
                        {
                            case AppGlobals.TViewStyle.FloatStyle:
                                FrmL.Show();
                                break;
                            case AppGlobals.TViewStyle.DockStyle:
                                // In dock style the form is docked as a document in the main dock
                                // panel only when the parent is the main form, or when a LoadForm
                                // is opened from the delivery form. Any other parent, or none,
                                // shows it floating.
                                if (MDIParentForm == null)
                                {
                                    FrmL.Show();
                                }
                                else if (MainForm2.Instance == MDIParentForm || (LoadForm.FormType == t && DeliveryForm.Instance == MDIParentForm))
                                {
                                    FrmL.Show(MainForm2.Instance.dockPanel1, DockState.Document);
                                }
                                else
                                {
                                    FrmL.Show();
                                }
                                break;
                        }

                        // This test reads the view style from AppStartup.Network, not AppGlobals,
                        // so it follows the network setting.
                        if ((AppGlobals.TViewStyle)AppStartup.Network.ViewStyle == AppGlobals.TViewStyle.FloatStyle && AppGlobals.HideOnAutoTask)
                            FrmL.SetDh_g();

                        if (func != AppStartup.FileLib.fcRoot)
                        {
                            FrmL.BtnTitle00.Text = func.Text;
                        }

                        // The caption combines NotNandokukaStr, the function text and the form
                        // name, e.g. "Orders(X101)" when NotNandokukaStr is empty.
                        FrmL.Text = AppGlobals.NotNandokukaStr + func.Text + "(" + FrmL.Name + ")";


                        // Forms opened by an automatic task with HideOnAutoTask are shown first,
                        // so they are created and placed, and then hidden.
                        if (AppGlobals.HideOnAutoTask && AppGlobals.FromAutoTask)
                            FrmL.Hide();
                    }

                    // Showing a search form opens a "(SG" group joined to the last macro line;
                    // BtnTekiyou01 closes it with ")".
                    if (FrmL is SearchForm)
                    {
                        _WriteMacro("(SG", ((Control)FrmL).Name, true);
                    }

                    // Any non-null _LinkSQL resets the LinkSQL button state and reloads the data.
                    // Only a value that is not blank after Trim replaces MainDh.LinkSQL, so an
                    // all-blank value reloads with the existing one.
                    if (TextExtensions.isNotNull(_LinkSQL))
                    {
                        FrmL.MentBtnsChecked("LinkSQL", false, false, null);

                        if (TextExtensions.isNotNull(_LinkSQL.Trim()))
                        {
                            FrmL.MainDh.LinkSQL = _LinkSQL;
                        }

                        // ItemMasterForm2 gives the link to every data house it holds and reloads
                        // each, before the main one is reloaded again below.
                        if (t == typeof(ItemMasterForm2))
                        {
                            foreach (DataHouseControl Dh in FrmL.DhList)
                            {
                                Dh.LinkSQL = _LinkSQL;

                                Dh.GetSiboriData(true, null);
                            }
                        }

                        FrmL.MainDh.GetSiboriData(true, null);
                    }

                    if (FrmL is SearchForm)
                    {
                        ((SearchForm)FrmL).ResetCanDrag();
                    }

                    // In float style a maximized LastWindowState is turned into Normal; every
                    // other case takes LastWindowState as it is.
                    if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.FloatStyle && LastWindowState == FormWindowState.Maximized)
                    {
                        FrmL.WindowState = FormWindowState.Normal;
                    }
                    else
                    {
                        FrmL.WindowState = LastWindowState;
                    }

                    FrmL.BringToFront();
                    FormActivate(FrmL);
                    Frm = FrmL;
                }
                else if (IsKeishouMoto(M00KeishouMotoList, t))
                {
                    var FrmR = ((BaseDockForm2)(Field.GetValue(Field.Name)));
                    if (!FrmR.Visible)
                    {
                        switch (AppGlobals.ViewStyle)
                        {
                            case AppGlobals.TViewStyle.FloatStyle:
                                FrmR.Show();
                                break;
                            case AppGlobals.TViewStyle.DockStyle:
                                if (MDIParentForm == null)
                                {
                                    FrmR.Show();
                                }
                                else if (MainForm2.Instance == MDIParentForm || (LoadForm.FormType == t && DeliveryForm.Instance == MDIParentForm))
                                {
                                    // The tree navigator is the one dock form that opens floating
                                    // inside the dock panel instead of as a document.
                                    if (t == TreeNavigatorForm.FormType)
                                    {
                                        FrmR.Show(MainForm2.Instance.dockPanel1, DockState.Float);
                                    }
                                    else
                                    {
                                        FrmR.Show(MainForm2.Instance.dockPanel1, DockState.Document);
                                    }
                                }
                                else
                                {
                                    FrmR.Show();
                                }
                                break;
                        }

                        FrmR.Text = func.Text + "(" + ((Control)FrmR).Name + ")";

                        if (AppGlobals.HideOnAutoTask && AppGlobals.FromAutoTask)
                            FrmR.Hide();
                    }

                    if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.FloatStyle && LastWindowState == FormWindowState.Maximized)
                    {
                        FrmR.WindowState = FormWindowState.Normal;
                    }
                    else
                    {
                        FrmR.WindowState = LastWindowState;
                    }
                    FrmR.BringToFront();
                    FormActivate(FrmR);
                    Frm = FrmR;
                }
                else if (IsKeishouMoto(E00KeishouMotoList, t))
                {
                    var FrmN = ((BaseDockForm)(Field.GetValue(Field.Name)));
                    if (!FrmN.Visible)
                    {
                        switch (AppGlobals.ViewStyle)
                        {
                            case AppGlobals.TViewStyle.FloatStyle:
                                FrmN.Show();
                                break;
                            case AppGlobals.TViewStyle.DockStyle:
                                if (MDIParentForm == null)
                                {
                                    FrmN.Show();
                                }
                                else if (MainForm2.Instance == MDIParentForm || (LoadForm.FormType == t && DeliveryForm.Instance == MDIParentForm))
                                {
                                    FrmN.Show(MainForm2.Instance.dockPanel1, DockState.Document);
                                }
                                else
                                {
                                    FrmN.Show();
                                }
                                break;
                        }

                        FrmN.Text = func.Text + "(" + ((Control)FrmN).Name + ")";

                        if (AppGlobals.HideOnAutoTask && AppGlobals.FromAutoTask)
                            FrmN.Hide();
                    }
                    // Forms on the BaseDockForm base always come back as Normal and ignore
                    // LastWindowState.
                    FrmN.WindowState = FormWindowState.Normal;
                    FrmN.BringToFront();
                    FormActivate(FrmN);
                    Frm = FrmN;
                }
                else
                {
                    // A form on none of the listed bases only needs to be shown, titled and
                    // brought forward; it is never docked and never hidden for automatic tasks.
                    var FrmN = ((Form)(Field.GetValue(Field.Name)));
                    if (!FrmN.Visible)
                    {
                        FrmN.Show();
                    }

                    FrmN.Text = func.Text + "(" + FrmN.Name + ")";

                    FrmN.WindowState = FormWindowState.Normal;


                    FrmN.BringToFront();
                    Frm = FrmN;

                }


                SkipFormSizeChanged = false;
            }
            catch (Exception Exc)
            {
                // Errors are reported with message 30373, and Frm keeps the value assigned before
                // the failure, usually null.
                AppStartup.Err.Show(MessageTranslator.TransMsg(30373), Exc, 0);
            }


            return Frm;
        }
        #endregion

        /// <summary>
        /// The public static field of t that holds its open instance. A form names it "Frm" or its
        /// own way ("Instance", "Current", ...); that is the field t declares with its own type.
        /// </summary>
        static FieldInfo FrmField(Type t)
        {
            // DeclaredOnly with FieldType == t keeps only the public static fields t declares with
            // its own type. Example: t declares static Instance and Other of type t but no Frm, so
            // Instance is returned.
            FieldInfo[] own = t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(f => f.FieldType == t).ToArray();
            return t.GetField("Frm") ?? own.FirstOrDefault(f => f.Name == "Instance") ?? own.FirstOrDefault();
        }

        /// <summary>
        /// True when t is built on one of the form bases that list names. The lists hold the
        /// original class names of the bases (TX00 = DataEntryForm, TM00 = BaseDockForm2,
        /// TE00 = BaseDockForm, the others their subclasses), which the classes here no longer
        /// carry, so a base also matches by the root class of its list.
        /// </summary>
        static bool IsKeishouMoto(List<string> list, Type t)
        {
            // The root is chosen by reference equality with the static lists, so any list other
            // than the X00 and M00 lists maps to BaseDockForm.
            Type root = list == X00KeishouMotoList ? typeof(DataEntryForm) : list == M00KeishouMotoList ? typeof(BaseDockForm2) : typeof(BaseDockForm);
            // The name test looks only at the direct base type, while IsAssignableFrom also
            // accepts a base derived from the root at any depth.
            return list.Contains(t.BaseType.Name) || root.IsAssignableFrom(t.BaseType);
        }

        /// <summary>
        /// Returns the static instance of type t (in the field FrmField finds), creating it with its
        /// parameterless constructor if it is missing or was not created. The new instance is stored back into
        /// the static field, so later calls reuse it. The menu control that opened the form is
        /// colored as opened and kept on the form. An existing form gets it only if it has none
        /// yet.
        /// </summary>
        public Form FormCreate(Type t, object Obj, FuncItem func, bool DoLoad = false)
        {
            Form Frm = null;
            try
            {

                // The opening menu control is colored as opened on every call, whether or not the
                // form already exists.
                if (Obj != null)
                {
                    if (Obj is Control || Obj is MacroButton)
                    {
                        SetMenuControlOpendColor(Obj);
                    }
                }


                FieldInfo Field = FrmField(t);
                if (IsKeishouMoto(X00KeishouMotoList, t))
                {
                    var FrmL = ((DataEntryForm)(Field.GetValue(Field.Name)));

                    // An existing form with no menu control adopts Obj here. Any object is
                    // accepted in this case, while a newly created form only takes a Control or
                    // MacroButton.
                    if (Created(FrmL) && TextExtensions.isNull(FrmL.MenuControl))
                    {
                        if (Obj != null)
                            FrmL.MenuControl = Obj;
                    }

                    if (!Created(FrmL))
                    {

                        FrmL = (DataEntryForm)Activator.CreateInstance(t);

                        // For a static field the target argument is ignored, so this stores the
                        // new instance where later FrmField lookups find it.
                        Field.SetValue(t, FrmL);
                        if (Obj != null)
                        {
                            if (Obj is Control || Obj is MacroButton)
                            {
                                FrmL.MenuControl = Obj;
                            }
                        }

                        if (func != null)
                        {
                            FrmL.ThisFunc = func;
                        }

                        // Only a newly created DataEntryForm is loaded early with DoLoad, and only
                        // if it is not loaded yet; FormShow passes false.
                        if (DoLoad && !FrmL.isLoaded)
                        {
                            FrmL.TX00_Load(null, null);
                        }

                    }

                    // ThisType is set on every call, for new and reused DataEntryForms alike; the
                    // other branches do not set it.
                    FrmL.ThisType = t;
                    Frm = FrmL;
                }
                else if (IsKeishouMoto(M00KeishouMotoList, t))
                {
                    var FrmR = ((BaseDockForm2)(Field.GetValue(Field.Name)));

                    if (Created(FrmR) && TextExtensions.isNull(FrmR.MenuControl))
                    {
                        if (Obj != null)
                            FrmR.MenuControl = Obj;
                    }

                    if (!Created(FrmR))
                    {

                        FrmR = (BaseDockForm2)Activator.CreateInstance(t);


                        Field.SetValue(t, FrmR);
                        if (Obj != null)
                        {
                            if (Obj is Control || Obj is MacroButton)
                            {
                                FrmR.MenuControl = Obj;
                            }
                        }

                        if (func != null)
                        {
                            FrmR.ThisFunc = func;
                        }
                    }

                    Frm = FrmR;
                }
                else if (IsKeishouMoto(E00KeishouMotoList, t))
                {
                    var FrmN = ((BaseDockForm)(Field.GetValue(Field.Name)));

                    if (Created(FrmN) && TextExtensions.isNull(FrmN.MenuControl))
                    {
                        if (Obj != null)
                            FrmN.MenuControl = Obj;
                    }

                    if (!Created(FrmN))
                    {

                        FrmN = (BaseDockForm)Activator.CreateInstance(t);


                        Field.SetValue(t, FrmN);
                        if (Obj != null)
                        {
                            if (Obj is Control || Obj is MacroButton)
                            {
                                FrmN.MenuControl = Obj;
                            }
                        }

                        if (func != null)
                        {
                            FrmN.ThisFunc = func;
                        }
                    }
                    Frm = FrmN;
                }
                else
                {
                    // Plain forms are only created and stored; they never receive the menu control
                    // or the function.
                    var FrmN = ((Form)(Field.GetValue(Field.Name)));
                    if (!Created(FrmN))
                    {

                        FrmN = (Form)Activator.CreateInstance(t);
                        Field.SetValue(t, FrmN);
                    }

                    Frm = FrmN;
                }

            }
            catch (Exception Exc)
            {
                // Errors are reported with message 30374, and the result is then whatever Frm
                // held, usually null.
                AppStartup.Err.Show(MessageTranslator.TransMsg(30374), Exc, 0);
            }
            return Frm;
        }

        #endregion

        #region ●パネルを自フォームに追加して表示

        /// <summary>
        /// Shows a panel filling its own form. The form is first checked against the user's
        /// permission for the form's function when it is a BaseDockForm. The result is the form, or
        /// null when permission is missing or an error occurs.
        /// </summary>
        public Form EnvPnlShow(Control pnl, Form MDIParentForm, bool Modal = false)
        {
            Form R = null;

            try
            {
                Form Frm = pnl.FindForm();

                if (Frm is BaseDockForm)
                {
                    FuncItem thisFunc = ((BaseDockForm)Frm).ThisFunc;

                    // With no permission, a message naming the function is shown, the menu
                    // control's opened color is reset to closed, and the panel is not shown.
                    if (TextExtensions.isNotNull(thisFunc) && AppStartup.Sessions.MyKengen(thisFunc) == TKengen.None)
                    {
                        appHelper.MsgS(MessageTranslator.TransMsg(34022) + " = ｢" + thisFunc.Text + "｣\r\n\r\n" + MessageTranslator.TransMsg(31224), null, null);
                        SetMenuControlClosedColor(((BaseDockForm)(Frm)).MenuControl);
                        return R;
                    }

                    //権限が「R」の時には、全部ロックしてしまう
                    if (TextExtensions.isNotNull(thisFunc) && AppStartup.Sessions.MyKengen(thisFunc) == TKengen.ReadOnly2)
                    {
                        // For read-only permission the controls directly on the panel are
                        // disabled. For tab pages, the page's own children are disabled instead so
                        // the tabs can still be switched, and header strips stay enabled.
                        foreach (Control El in pnl.Controls)
                        {
                            if (El is TabPage)
                            {
                                foreach (Control El2 in El.Controls)
                                {
                                    El2.Enabled = false;
                                }
                                continue;
                            }
                            if (!(El is HeaderStrip))
                            {
                                El.Enabled = false;
                            }
                        }

                    }
                }

                // The form is restored before ClientSize is set so the size is applied to the
                // normal window. It is sized to the panel before the panel is docked to fill it,
                // which keeps the panel's designed size.
                Frm.WindowState = FormWindowState.Normal;
                pnl.Visible = true;
                pnl.BringToFront();
                Frm.ClientSize = new Size(pnl.Width, pnl.Height);
                pnl.Location = new Point(0, 0);
                pnl.Dock = DockStyle.Fill;

                // A transaction panel's own close button is hidden, so the panel is closed through
                // its form.
                if (pnl is TransactionPanel)
                {
                    ((TransactionPanel)pnl).BtnClose.Visible = false;
                }

                Frm.TopMost = false;

                if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle && !Modal)
                {
                    // In dock style a non-modal form is placed as a child control of the main window,
                    // which requires TopLevel to be false.
                    Frm.TopLevel = false;

                    MainForm2.Instance.Controls.Add(Frm);

                }

                // ShowDialog blocks until the form closes, so in modal mode R is assigned only
                // after the dialog ends.
                if (Modal)
                {
                    Frm.ShowDialog();
                }
                else
                {
                    Frm.Show();
                    Frm.BringToFront();
                }

                R = Frm;
            }
            catch (Exception Exc)
            {
                // Errors are reported with message 30375, and null is returned.
                AppStartup.Err.Show(MessageTranslator.TransMsg(30375), Exc, 0);
            }
            return R;
        }
        #endregion
    }
}

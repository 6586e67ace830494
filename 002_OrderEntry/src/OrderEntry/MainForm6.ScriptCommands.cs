/*
 * Replays automation script steps against WinForms screens by driving controls through formManager
 * and the controls' own call helpers. ParseCommand splits one script line into parent id, control
 * id, command type and value, upper-casing all but the value. ExecuteCommand applies one command
 * to an already resolved target control and logs each action through autoLog. RunTask walks a
 * control tree or a context menu with an AutoTaskRunner, climbs to FocusedControl's parent when
 * nothing was assigned, and recurses to take the next step cut from AppGlobals.AutoTask.Nokori.
 * UserName, UserCode, FocusedControl, IsDirty, IsInitialized and ActionCounts are fields shared
 * across these recursive calls.
 */
using AlneNix;

namespace OrderEntry
{
    public partial class MainForm6 : WeifenLuo.WinFormsUI.Docking.DockContent
    {

        /// <summary>
        /// Dispatches on the upper-cased command. The target must already be of the control type
        /// that the chosen branch casts to, otherwise the cast throws.
        /// </summary>
        private void ExecuteCommand(System.Windows.Forms.Form form, object target, string command, string value)
        {
            // A single leading underscore is dropped, so "_wedt" and "WEDT" select the same
            // branch.
            if (command.StartsWith("_"))
            {
                command = TextExtensions.RemoveStart(command);
            }
            command = command.ToUpper();
            if (command == "WBTN")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(28998) + value);
                // Mouse down, click and mouse up are sent in that order, as a real press would, so
                // handlers bound to any of the three run.
                formManager.CallMouseDown((System.Windows.Forms.Control)target);
                formManager.Click((System.Windows.Forms.Button)target, true);
                formManager.CallMouseUp((System.Windows.Forms.Control)target);
            }
            else if (command == "SHORTCUTKEY")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(42409) + value);
                // Here value is the key description handed to the form, not text for a control.
                formManager.CallKeyDown(form, value);
            }
            else if (command == "EDTDB")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(42410) + value);
                ((EditDbControl)target).SetFocus();
                ((EditDbControl)target)._StrVal = value;
                // The control is focused before its value is set, then Enter is simulated so the
                // control's own commit-on-Enter handling runs.
                formManager.CallKeyDown(typeof(EditDbControl), (EditDbControl)target, "Enter");
            }
            else if (command == "WEDT")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(28997) + value);
                ((TextBoxWithLabel)target)._StrVal = value;
                formManager.CallKeyDown(typeof(TextBoxWithLabel), (TextBoxWithLabel)target, "Enter");
            }
            else if (command == "SEDT")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(28997) + value);
                // TextComboEditor takes the value through _StrVal; any other target must be a
                // TTextBox.
                if (target is TextComboEditor)
                {
                    ((TextComboEditor)target)._StrVal = value;
                    formManager.CallKeyDown(typeof(TextComboEditor), (TextComboEditor)target, "Enter");
                }
                else
                {
                    TTextBox textBox = (TTextBox)target;
                    // For the box named EDITKOUMOKU00, the form must be a DataEntryForm. Value is
                    // resolved to a field through the active grid, and when a field comes back the
                    // box is bound to it and ECValue is set for that grid column before the text
                    // is written.
                    if (textBox.Name.ToUpper() == "EDITKOUMOKU00")
                    {
                        DataEntryForm entryForm = (DataEntryForm)form;
                        var field = entryForm.ActiveDh.GetFieldFromGrid(value);
                        if (TextExtensions.isNotNull(field))
                        {
                            textBox.DataPropertyName = field;
                            entryForm.ECValue.SetEdt(entryForm.ActiveDh.Grid.Columns[field]);
                        }
                    }
                    textBox.Text = value;
                    formManager.CallKeyDown(typeof(TTextBox), (TTextBox)target, "Enter");
                }
            }
            else if (command == "WRDO")
            {
                // The text up to ':' is cut away, so for "Sel:1" the rest "1" is logged and
                // converted to the item index.
                messageService.CutStr(":", ref value);
                autoLog.AddAutoLog(MessageTranslator.TransMsg(28999) + value);
                ((RadioButtonGroup)target)._ItemIndex = messageService.ConvI(value);
            }
            else if (command == "WCBX")
            {
                // Same cut as WRDO; the remaining text goes through OnOff to become the Checked
                // state.
                messageService.CutStr(":", ref value);
                autoLog.AddAutoLog(MessageTranslator.TransMsg(29000) + value);
                ((BindingCheckBox)target).Checked = messageService.OnOff(value);
            }
            else if (command == "WCMB")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(42411) + value);
                ((LabeledComboBox)target)._StrVal = value;
            }
            else if (command == "TBTN")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(28998) + value);
                if (target is MacroMenuItem)
                {
                    MacroMenuItem menuItem = (MacroMenuItem)target;
                    formManager.CallMouseDown(menuItem);
                    formManager.Click(menuItem, true);
                    formManager.CallMouseUp(menuItem);
                }
                else
                {
                    MacroButton button = (MacroButton)target;
                    // A MacroButton that is already checked is left alone, so replaying a toggle
                    // step does not uncheck it.
                    if (!button.Checked)
                    {
                        // A button named btnall is swapped for the active handler's BtnAll, so the
                        // form must be a DataEntryForm in that case.
                        if (button.Name.ToLower() == "btnall")
                        {
                            button = ((DataEntryForm)form).ActiveDh.BtnAll;
                        }
                        formManager.CallMouseDown(button);
                        formManager.Click(button, true);
                        formManager.CallMouseUp(button);
                    }
                }
            }
            else if (command == "TEDT")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(28997) + value);
                TToolStripTextBox toolTextBox = (TToolStripTextBox)target;
                toolTextBox.Text = value;
                // EDITFIELD text is also pushed to its owner: a ConditionRow gets it as
                // _FieldText, otherwise a hosted box gets it through the host's EditVal after the
                // toolbar's BtnV is turned on.
                if (toolTextBox.Name.ToUpper() == "EDITFIELD")
                {
                    if (toolTextBox.Owner is ConditionRow)
                    {
                        ((ConditionRow)toolTextBox.Owner)._FieldText = value;
                    }
                    else if (toolTextBox.Host != null)
                    {
                        SingleButtonToolBar toolBar = (SingleButtonToolBar)toolTextBox.Owner;
                        // BtnV is clicked only while unchecked, so it ends up checked rather than
                        // toggled back off.
                        if (!toolBar.BtnV.Checked)
                        {
                            formManager.Click(toolBar.BtnV, true);
                        }
                        toolTextBox.Host.EditVal.SetEdt(toolTextBox.Host, value);
                    }
                }
                // Enter is sent for every TEDT target, EDITFIELD or not.
                formManager.CallKeyDown(typeof(TToolStripTextBox), (TToolStripTextBox)target, "Enter");
            }
            else if (command == "TCMB")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(42411) + value);
                // ValueEditBox takes the text through _Text; any other target must be a
                // ToolStripComboBox.
                if (target is ValueEditBox)
                {
                    ((ValueEditBox)target)._Text = value;
                }
                else
                {
                    ((System.Windows.Forms.ToolStripComboBox)target).Text = value;
                }
            }
            else if (command == "TPUM")
            {
                autoLog.AddAutoLog(MessageTranslator.TransMsg(42411) + value);
                // The menu item is clicked without the mouse down and up that TBTN sends.
                formManager.Click((MacroMenuItem)target, true);
            }
            else if (TextExtensions.In(command, "CLICK", "GRID"))
            {
                // CLICK and GRID share the row and column resolution below; CLICK then fires the
                // grid's click events, while GRID writes the text after '=' into the cell.
                bool isClick = command == "CLICK";
                EnhancedGrid grid = (EnhancedGrid)target;
                // ActionCounts is created on first use and keeps, per grid, the row index reached
                // by the last locate step; -1 means none yet.
                if (ActionCounts == null) { ActionCounts = new System.Collections.Generic.Dictionary<EnhancedGrid, int>(); };
                int lastRow;
                if (ActionCounts.ContainsKey(grid))
                {
                    lastRow = ActionCounts[grid];
                }
                else
                {
                    ActionCounts.Add(grid, -1);
                    lastRow = -1;
                }
                int row = -1;
                int col = -1;
                // Position form, e.g. "ROW:3;COL:2;=abc": "ROW:" is removed, CutInt reads 3 up to
                // ';', "COL:" is removed, CutInt reads 2, leaving "=abc". This form does not
                // update ActionCounts.
                if (value.ToUpper().StartsWith("ROW:"))
                {
                    value = value.Remove(0, "ROW:".Length);
                    row = messageService.CutInt(";", ref value);
                    int colPos = value.ToUpper().IndexOf("COL:");
                    if (colPos >= 0) value = value.Remove(colPos, "COL:".Length);
                    col = messageService.CutInt(";", ref value);
                }
                else
                {
                    // Locate form, e.g. "K:CODE:10&NAME:AB;C:PRICE;=5": the first segment loses
                    // its "K" prefix, the loop collects fields ",CODE,NAME" and values "10" and
                    // "AB" until condition is empty, and Locate looks for the row matching them.
                    string condition = messageService.CutStr(";", ref value);
                    string fields = "";
                    System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
                    messageService.CutStr(":", ref condition);
                    string conditionText = condition;
                    do
                    {
                        fields += "," + messageService.CutStr(":", ref condition);
                        values.Add(messageService.CutStr("&", ref condition));
                    } while (TextExtensions.isNotNull(condition));
                    // Drops the leading comma the loop puts before the first field, giving
                    // "CODE,NAME".
                    fields = TextExtensions.RemoveStart(fields);
                    if (grid.Locate(fields, values.ToArray()))
                    {
                        row = grid.CurrentRow.Index;
                    }
                    else
                    {
                        // A row that cannot be located is reported through Err.Exit together with
                        // the condition text.
                        AppStartup.Err.Exit(MessageTranslator.TransMsg(42385) + "\r\n" + MessageTranslator.TransMsg(42380) + conditionText);
                    }
                    // The next segment, e.g. "C:PRICE", names the column by grid column name; the
                    // prefix before ':' is ignored.
                    messageService.CutStr(":", ref value);
                    var columnName = messageService.CutStr(";", ref value);
                    col = grid.Columns[columnName].Index;
                    // When the grid has an OwnerDh and the located row differs from the recorded
                    // one, the current cell moves back to the old row, DataKoushin runs there, and
                    // the cell returns to the located row. A failed move back is shown, and the
                    // steps still continue.
                    if (grid.OwnerDh != null && lastRow != grid.CurrentRow.Index && lastRow >= 0)
                    {
                        int currentRow = grid.CurrentRow.Index;
                        try
                        {
                            grid.CurrentCell = grid[col, lastRow];
                        }
                        catch (System.Exception e)
                        {
                            AppStartup.Err.Show(MessageTranslator.TransMsg(42534), e);
                        }
                        grid.OwnerDh.DataKoushin();
                        grid.CurrentCell = grid[col, currentRow];
                    }
                    // Recorded so the next locate step on this grid can detect a row change.
                    ActionCounts[grid] = grid.CurrentRow.Index;
                }
                // Both indexes must be non-negative; otherwise Err.Exit gets the c and r values.
                if (col >= 0 && row >= 0)
                {
                    grid.Focus();
                    // Setting CurrentCell selects the target before events are fired or a value is
                    // written.
                    grid.CurrentCell = grid[col, row];
                    if (isClick)
                    {
                        autoLog.AddAutoLog(MessageTranslator.TransMsg(42412) + col.ToString() + " Row=" + row.ToString());
                        // Cell click, click, then row enter, in the order a user click raises
                        // them.
                        grid.CallCellClick(col, row);
                        grid.CallClick(col, row);
                        grid.CallRowEnter(row);
                    }
                    else
                    {
                        // With the remaining "=5", the value written is "5"; Enter is sent and the
                        // cell refreshed so the edit goes through the grid's handlers.
                        messageService.CutStr("=", ref value);
                        grid[col, row].Value = value;
                        grid.CallKeyDown("Enter");
                        grid.UpdateCellValue(col, row);
                        autoLog.AddAutoLog(MessageTranslator.TransMsg(42413) + col.ToString() + " Row=" + row.ToString() + MessageTranslator.TransMsg(21286) + value);
                    }
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42386) + col.ToString() + " r=" + row.ToString());
                }
            }
            else if (command == "DRAGNODE")
            {
                ((MacroTreeView)target).CallDragNode(value);
            }
            else if (command == "DROPTONODE")
            {
                ((MacroTreeView)target).CallDropTo(value);
            }
            else if (command == "CLICKNODE")
            {
                ((MacroTreeView)target).CallClickNode(value);
            }
            else if (command == "SELECTROWS")
            {
                // The row list must be wrapped in parentheses; the outer characters are removed
                // and the inner text goes to SelectGridRows, any other shape goes to Err.Exit.
                if (value.StartsWith("(") && value.EndsWith(")"))
                {
                    value = TextExtensions.RemoveLast(TextExtensions.RemoveStart(value));
                    EnhancedGrid grid = (EnhancedGrid)target;
                    SelectGridRows(grid, value);
                    autoLog.AddAutoLog(MessageTranslator.TransMsg(42414) + value);
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(42381));
                }
            }
            else if (command == "(SG" || command == "DLG")
            {
                //識別用。無視する。
            }
            else
            {
                // Any other command is reported through Err.Exit with the command text.
                AppStartup.Err.Exit(MessageTranslator.TransMsg(42342) + command);
            }
            // Pending window messages are processed after every command, so events raised by the
            // simulated input finish before the next step.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// _を除いた文字列を返す。戻り値は成功したらTrueが返る
        /// </summary>
        private bool ParseCommand(string line, out string parentId, out string controlId, out string commandType, out string value)
        {
            parentId = "";
            controlId = "";
            commandType = "";
            value = "";
            //[IdParent].[Id]_WEDT_担当部署名=である
            int eqPos = line.IndexOf("=");
            // The underscore is searched only before the first '=', so underscores inside the
            // value do not split the line. For "FRM.EDIT1_WEDT=a_b", pos is 9, head is "FRM.EDIT1"
            // and line becomes "WEDT=a_b".
            int pos = eqPos >= 0 ? line.LastIndexOf("_", eqPos) : line.LastIndexOf("_");
            string head = TextExtensions.Substr(line, 0, pos);
            line = TextExtensions.Substr(line, pos + 1, line.Length);
            pos = head.LastIndexOf(".");
            // No dot, or a dot at index 0, leaves parentId empty and the whole head as controlId;
            // "FRM.EDIT1" gives "FRM" and "EDIT1".
            if (pos > 0)
            {
                parentId = TextExtensions.Substr(head, 0, pos);
                controlId = TextExtensions.Substr(head, pos + 1, head.Length);
            }
            else
            {
                parentId = "";
                controlId = head;
            }
            // The text before '=' becomes commandType; what is left, "a_b" in the example, is the
            // value, kept in its original case.
            commandType = messageService.CutStr("=", ref line);
            value = line;
            parentId = parentId.ToUpper();
            controlId = controlId.ToUpper();
            commandType = commandType.ToUpper();
            return true;
        }
        /// <summary>
        /// 引数種別が正しいかの確認をする　種別
        /// </summary>
        private bool IsKnownCommand(string command)
        {
            command = command.ToUpper();
            // Case-insensitive check against the fourteen listed names.
            return TextExtensions.In(command, "WBTN", "EDTDB", "WEDT", "SEDT", "WRDO", "WCBX", "WCMB", "CLICK", "TBTN", "TEDT", "TCMB", "TPUM", "SELECTROWS", "SHORTCUTKEY");
        }

        /// <summary>
        /// Runs step lineNo by driving an AutoTaskRunner from target, then carries on with later
        /// steps by recursion. UserName and UserCode hold the current step and must be set before
        /// the call.
        /// </summary>
        private void RunTask(System.Windows.Forms.Form form, int lineNo, object target)
        {
            AutoTaskRunner runner = new AutoTaskRunner();
            runner.stepIndex = lineNo;
            runner.TargetForm = form;
            runner.Owner = this;
            runner.dropDownMenu = null;
            System.Windows.Forms.Control container = null;
            runner.isDone = false;
            runner.valueAssigned = false;
            runner.currentText = "";

            // Step name CLS closes the target form and returns without reading further steps.
            if (UserName == "CLS")
            {
                runner.TargetForm.Close();
                return;
            }
            // PUM walks a context menu: a DataEntryForm supplies MenuMain when no target is given,
            // and a target that is not a ContextMenuStrip stops with a message.
            if (UserName == "PUM")
            {
                if (target == null && runner.TargetForm is DataEntryForm)
                { target = ((DataEntryForm)runner.TargetForm).MenuMain; }
                if (target is System.Windows.Forms.ContextMenuStrip)
                { runner.dropDownMenu = (System.Windows.Forms.ContextMenuStrip)target; }
                else
                {
                    messageService.MsgS("Err obj is not ContextMenuStrip");
                    return;
                }
            }
            else
            {
                // Without a target, a DataEntryForm starts from its PnlHeader and other forms from
                // the form itself.
                if (target == null)
                {
                    if (runner.TargetForm is DataEntryForm)
                    {
                        target = ((DataEntryForm)runner.TargetForm).PnlHeader;
                    }
                    else
                    {
                        target = runner.TargetForm;
                    }
                }
                if (target is System.Windows.Forms.Control)
                {
                    container = (System.Windows.Forms.Control)target;
                }
                else
                {
                    messageService.MsgS("Err obj is not Control");
                    return;
                }
            }

            // The runner's callbacks point at the runner's own methods, so the walk reports back
            // through them.
            runner.onDisabledItem = new System.Action<string>(runner.ExitWithError);
            runner.onCompleted = new System.Action<string>(runner.SetValue);
            runner.onStop = new System.Action(runner.ClearValue);
            System.Action<string> runMenu = new System.Action<string>(runner.RunMenuPath);
            runner.onToolStrip = new System.Action<System.Windows.Forms.ToolStrip, string>(runner.RunToolStripPath);
            runner.onControl = new System.Action<System.Windows.Forms.Control, string>(runner.RunControlPath);

            // Menu steps start RunMenuPath with UserCode; all others walk the container's controls
            // with UserCode.
            if (UserName == "PUM" && runner.dropDownMenu != null)
            {
                runMenu(UserCode);
            }
            else
            {
                runner.onControl(container, UserCode);
            }

            // When no value was assigned, the step is retried one level up: FocusedControl moves
            // to its parent, or to the form when null, until it equals the form, where Err.Exit
            // gets the step number, the step and the remaining text.
            if (!runner.valueAssigned)
            {
                // PUM steps are never retried this way.
                if (FocusedControl != runner.TargetForm && UserName != "PUM")
                {
                    if (FocusedControl != null)
                    {
                        FocusedControl = FocusedControl.Parent;
                    }
                    else
                    {
                        FocusedControl = runner.TargetForm;
                    }
                    RunTask(runner.TargetForm, runner.stepIndex, FocusedControl);
                }
                else
                {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(29002) + "\r\n" + MessageTranslator.TransMsg(29003) + "\r\n" + runner.stepIndex.ToString() + MessageTranslator.TransMsg(387) + UserName + "=" + UserCode + "," + AppGlobals.AutoTask.Nokori);
                }
            }

            // A non-empty UserCode after the walk reruns the same step index against
            // FocusedControl.
            if (TextExtensions.isNotNull(UserCode))
            {
                RunTask(runner.TargetForm, runner.stepIndex, FocusedControl);
            }
            if (TextExtensions.isNotNull(AppGlobals.AutoTask.Nokori))
            {
                // Kiridasi_AutoTask fills UserName and UserCode with the next step taken from
                // Nokori.
                messageService.Kiridasi_AutoTask(out UserName, out UserCode, ref AppGlobals.AutoTask.Nokori);
                // For owner forms PSEIK and QCOST, certain steps switch the target form:
                // particular PNL steps move to MakeSlipForm.Instance or
                // CostSiboriForm.CurrentForm, and particular BTN steps move back to OwnerForm. For
                // PSEIK, IsDirty and IsInitialized gate the switch back.
                if (OwnerForm.Name.ToUpper() == "PSEIK")
                {
                    if (UserName == "PNL" && UserCode == MessageTranslator.TransMsg(30819) && TextExtensions.isNotNull(MakeSlipForm.Instance))
                    {
                        runner.TargetForm = MakeSlipForm.Instance;
                        IsDirty = true;
                    }
                    else if (IsDirty && UserName == "BTN" && UserCode == MessageTranslator.TransMsg(3988))
                    {
                        IsInitialized = true;
                    }
                    else if (IsInitialized && runner.TargetForm != OwnerForm)
                    {
                        runner.TargetForm = OwnerForm;
                    }
                }
                else if (OwnerForm.Name.ToUpper() == "QCOST")
                {
                    if (UserName == "PNL" && UserCode == MessageTranslator.TransMsg(30978) && TextExtensions.isNotNull(BRABERIO.CostForms.CostSiboriForm.CurrentForm))
                    {
                        runner.TargetForm = BRABERIO.CostForms.CostSiboriForm.CurrentForm;
                    }
                    else if (UserName == "BTN" && UserCode == MessageTranslator.TransMsg(9710) && runner.TargetForm != OwnerForm)
                    {
                        runner.TargetForm = OwnerForm;
                    }
                }
                // Each remaining step adds one recursion level, so call depth grows with script
                // length.
                RunTask(runner.TargetForm, runner.stepIndex, FocusedControl);
            }
        }

    }
}

/*
 * Gives a docking form its menu-tab button handling and a step-driven automation runner. On the
 * button side it wires click and drag handlers, switches tab buttons between system colors and
 * menu colors, and saves or deletes each button's stored color. AutoTaskRunner matches one path
 * segment at a time against dropdown menu items, tool strip items or child controls, then clicks,
 * types into or selects the match. A DropDownWalker made per menu run handles submenus through its
 * own delegate, and both classes share the runner's currentName, currentText and isDone fields.
 * Owner.UserName holds the kind of step being run and is compared against strings such as EDT,
 * BTN, RDO, CBX, PNL and SELECT.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
using System.Reflection;
namespace OrderEntry
{
	public partial class MainForm6 : DockContent
	{
		public static System.Type PanelType = typeof (MainForm6);
		private static bool isDispatching = false;
		private static bool autoTaskRunning = false;
		/// <summary>
		/// Sequential layout keeps the fields in declared order for native interop, and the UIntPtr
		/// fields take the process pointer width.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct tagMEMORYSTATUS
		{
			public int dwLength;
			public int dwMemoryLoad;
			public UIntPtr dwTotalPhys;
			public UIntPtr dwAvailPhys;
			public UIntPtr dwTotalPageFile;
			public UIntPtr dwAvailPageFile;
			public UIntPtr dwTotalVirtual;
			public UIntPtr dwAvailVirtual;
		}

		/// <summary>
		/// On every page except tabMy, each control gets btn_Click. On tabMy only controls tagged
		/// with a FuncItem get it. Calling this twice on one page attaches the handler twice.
		/// </summary>
		private void AttachClickHandlers(System.Windows.Forms.TabPage page)
		{
			foreach (Control control in page.Controls)
			{
				if (
					page != tabMy   //共通はClick無し
					|| control.Tag is FuncItem
			        )   //マイメニュならメニュBtnのみ
				{
					control.Click += new EventHandler(btn_Click);
				}
			}
		}

		/// <summary>
		/// Puts a tab into its editing style and sets page.Tag to -1, where ResetTabColors sets it
		/// to 0. Each call adds the drag handlers again, and on tabMy it moves the buttons down by
		/// another 40 pixels.
		/// </summary>
		private void StyleTabButtons(System.Windows.Forms.TabPage page)
		{
			page.Tag = -1;
			int offset = 40;
			foreach (Control control in page.Controls)
			{
				if (control is MacroButton2) //マイメニュ色付けの解除
				{
					MacroButton2 button = (MacroButton2)control;
					button.MouseDown += new MouseEventHandler(this.BeginDragButton);
					button.MouseMove += new MouseEventHandler(this.DragButton);
					// Only buttons still showing the standard menu color go back to ButtonFace, so
					// a button with a custom color keeps it while being edited.
					if (button.BackColor == AlneNix.AppGlobals.MenuBtnColor) {
						button.BackColor = System.Drawing.SystemColors.ButtonFace;
					}
					button.ForeColor = System.Drawing.SystemColors.ControlText;
					button.ContextMenuStrip = ItemContextStrip;
					if (page == tabMy)
					{
						button.Top = button.Top + offset;
					}
				}
				else if (control is MenuButton) //ワンプッシュの色
				{
					// A MenuButton wraps an inner Btn, so the colors are set on that inner button
					// and not on the wrapper.
					MenuButton menuButton = (MenuButton)control;
					menuButton.Btn.BackColor = System.Drawing.SystemColors.ButtonFace;
					menuButton.Btn.ForeColor = System.Drawing.SystemColors.ControlText;
				}
			}
		}

		private void ShowHelpMessage(string prefix)
		{
			// The prefix comes first, followed by four translated lines joined with CRLF.
			messageService.MsgS(prefix + MessageTranslator.TransMsg(32364) + "\r\n" + MessageTranslator.TransMsg(25111) + "\r\n" + MessageTranslator.TransMsg(25112) + "\r\n" + MessageTranslator.TransMsg(28981), null, null);
		}
		[Serializable]
		private sealed class LaunchHelper //匿名delegate
		{
			/// <summary>
			/// Created once in the static constructor, so every user of the class shares this one
			/// instance.
			/// </summary>
			public static readonly MainForm6.LaunchHelper Instance;

			public static Func<System.Windows.Forms.TabPage, TContRc, MacroButton2> ButtonFinder;

			public static Action<string, string> ProcessLauncher;
			static LaunchHelper()
			{
				MainForm6.LaunchHelper.Instance = new MainForm6.LaunchHelper();
			}

			public LaunchHelper()
			{
			}

			/// <summary>
			/// Returns the first MacroButton2 whose upper-cased Name equals record.Entry, or null
			/// if there is none. Entry must already be upper case to match.
			/// </summary>
			internal MacroButton2 FindButton(System.Windows.Forms.TabPage page, TContRc record)
			{
				foreach (Control control in page.Controls)
				{
					if (control is MacroButton2 && control.Name.ToUpper() == record.Entry)
					{
						return (MacroButton2)control;
					}
				}
				return null;
			}

			internal void StartProcess(string fileName, string arguments)
			{
				// The process starts only when TextExtensions.isNotNull accepts the file name.
				// Otherwise the call does nothing.
				if (AlneNix.TextExtensions.isNotNull(fileName))
				{
					Process.Start(fileName, arguments);
				}
			}
		}

		/// <summary>
		/// owner must be set before ResetTabColors runs. lastColor holds the Win32 color of the
		/// last button handled. taggedNames collects FuncItem names, each with a leading comma:
		/// starting from null, items A and B give ",A,B".
		/// </summary>
		private sealed class ColorResetter
		{
			public MainForm6 owner;

			public string lastColor;

			public string taggedNames;

			public ColorResetter()
			{
			}

			/// <summary>
			/// Undoes StyleTabButtons: sets page.Tag to 0, removes the drag handlers and the
			/// context menu, and applies the menu colors. Removing a freshly built delegate works
			/// because delegate equality compares the target and the method.
			/// </summary>
			internal void ResetTabColors(System.Windows.Forms.TabPage page)
			{
				page.Tag = 0;
				foreach (Control control in page.Controls)
				{
					if (control is MacroButton2)
					{
						control.MouseDown -= new MouseEventHandler(this.owner.BeginDragButton);
						control.MouseMove -= new MouseEventHandler(this.owner.DragButton);
						control.ContextMenuStrip = null;
						// ToWin32 packs the color as 0x00BBGGRR, so pure red is stored as "255".
						this.lastColor = ColorTranslator.ToWin32(control.BackColor).ToString();
						// A button on tabMy whose color differs from ButtonFace has its color
						// saved as a private TXMENU record keyed "COLOR" plus the button name.
						// Every other button gets the menu color, and the public record with that
						// key is deleted.
						if (page == this.owner.tabMy && control.BackColor != SystemColors.ButtonFace)
						{
							// CurrentContainer is shared and overwritten for each button, so its
							// fields must be filled right before each WriteCntRc call.
							this.owner.CurrentContainer.UserID = AppGlobals.MyUserID.ToUpper();
							this.owner.CurrentContainer.Section = "TXMENU";
							this.owner.CurrentContainer.Entry = "COLOR" + control.Name;
							this.owner.CurrentContainer.TextVal = control.Name;
							this.owner.CurrentContainer.StrVal = this.lastColor;
							this.owner.boardStore.WriteCntRc(this.owner.CurrentContainer, AlneNix.AppGlobals.AttribType.prv);
						}
						else
						{
							control.BackColor = AlneNix.AppGlobals.MenuBtnColor;
							this.owner.boardStore.DelCnt(AppGlobals.MyUserID, "TXMENU", "COLOR" + control.Name, "", AlneNix.AppGlobals.AttribType.pub);
						}
						control.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
						control.ContextMenuStrip = null;
						if (control.Tag is AlneNix.FuncItem){
							AlneNix.FuncItem funcItem = (AlneNix.FuncItem)control.Tag;
							this.taggedNames = this.taggedNames + "," + funcItem.Name;
						}
					}
					else if (control is MenuButton)
					{
						MenuButton menuButton = (MenuButton)control;
						menuButton.Btn.BackColor = AppGlobals.MenuBtnColor;
						menuButton.Btn.ForeColor = AppGlobals.MenuBtnFontColor;
					}
				}
			}
		}

		/// <summary>
		/// Its callbacks (onDisabledItem, onStop, onCompleted, onToolStrip, onControl) and Owner
		/// must be set before any Run method is called. isDone lets nested searches stop the outer
		/// loops once a step has finished.
		/// </summary>
		private sealed class AutoTaskRunner//関数郡
		{
			public MainForm6 Owner;

			public int stepIndex;

			public bool valueAssigned;

			public string currentName;

			public string currentText;

			public System.Windows.Forms.Form TargetForm;

			public Action<string> onDisabledItem;

			public Action onStop;

			public Action<string> onCompleted;

			public ContextMenuStrip dropDownMenu;

			public Action<ToolStrip, string> onToolStrip;

			public Action<Control, string> onControl;

			public bool isDone;

			public AutoTaskRunner()
			{
			}

			internal void ExitWithError(string detail)
			{
				// Needs both TargetForm and Owner to be set. stepIndex names the failing step in
				// the message.
				string message = 
					MessageTranslator.TransMsg(28992) + "\r\n" 
	                + stepIndex.ToString() 
	                + MessageTranslator.TransMsg(28993) + TargetForm.Name 
	                + MessageTranslator.TransMsg(28994) + Owner.UserName 
	                + MessageTranslator.TransMsg(28995) + detail;
				string clients;
				// The list of clients is added only when more than one client is counted.
				if (Owner.messageService.GetUsingClientCount(out clients, false, false) > 1)
				{
					message += "\r\n\r\n" + MessageTranslator.TransMsg(38532) + "\r\n" + MessageTranslator.TransMsg(38533) + clients;
		        }
				AlneNix.AppStartup.Err.Exit(message);
			}

			/// <summary>
			/// Turns the Config.ChangeComma substitute back into real commas.
			/// </summary>
			internal string RestoreCommas(string text)
			{
				return text.Replace(Owner.Config.ChangeComma, ",");
			}

			/// <summary>
			/// SetValue and ClearValue both end the search through isDone. Only SetValue marks
			/// valueAssigned, and ClearValue leaves that flag unchanged.
			/// </summary>
			internal void SetValue(string value)
			{
				Owner.UserCode = value;
				valueAssigned = true;
				isDone = true;
			}

			internal void ClearValue()
			{
				Owner.UserCode = "";
				isDone = true;
			}

			/// <summary>
			/// Runs one menu step. The first ";" segment names the item, with an optional ":"
			/// sub-path for nested items. The rest of the path is kept as the next dialog and
			/// handed on when the click is made.
			/// </summary>
			internal void RunMenuPath(string path)
			{
				MainForm6.DropDownWalker walker = new MainForm6.DropDownWalker();
				walker.owner = this;
				walker.nextDialog = path;
				walker.accumulatedPath = "";
				walker.onItemMatch = new Action<MacroMenuItem, string>(walker.WalkDropDown);
				string subPath = "";
				string itemName;
				string head = Owner.messageService.CutStr(";", ref walker.nextDialog);
				// Here a colon at position 0 already counts as a separator. WalkDropDown needs it
				// at position 1 or later.
				if (TextExtensions.Pos(head, ":") >= 0)
				{
					subPath = head;
					itemName = Owner.messageService.CutStr(":", ref subPath);
				}
				else
				{
					itemName = head;
				}
				itemName = Owner.messageService.ReExchangeSigns(itemName);
				subPath = Owner.messageService.ReExchangeSigns(subPath);
				// The menu stays shown after any early return. It is hidden only when no item
				// finished the step.
				dropDownMenu.Show();
				foreach (MacroMenuItem item in dropDownMenu.Items)
				{
					// A trailing "+" asks for a prefix match. "SAVE+" matches "Save As" because
					// the first four characters, upper-cased, are "SAVE". Only the item text is
					// upper-cased here, so the path must give names in upper case.
					if (itemName.EndsWith("+"))
					{
						currentName = TextExtensions.RemoveLast(itemName, "+");
						currentText = TextExtensions.Substr(item.Text, 0, currentName.Length).ToUpper();
					}
					else
					{
						currentName = itemName;
						currentText = item.Text.ToUpper();
					}
					if (currentText.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)) == currentName.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)))
					{
						// A match that is disabled, unavailable or not selectable reports the
						// remaining path and stops the whole run.
						if (!item.Enabled || !item.Available || !item.CanSelect)
						{
							onDisabledItem(walker.nextDialog);
							onStop();
							return;
						}
						item.Visible = true;
						// A leaf item with no sub-path left is the target. The next dialog is
						// registered before Click is issued, and then the completion callback
						// receives it.
						if (!item.HasDropDownItems && TextExtensions.isNull(subPath))
						{
							walker.accumulatedPath = Owner.messageService.BetweenAddStr(":", walker.accumulatedPath, item.Text);
							Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(39588) + walker.accumulatedPath);
							this.Owner.messageService.SetNextDlg(walker.nextDialog);
							this.Owner.formManager.Click(item, true);
							this.Owner.ReservedHook();
							this.onCompleted(walker.nextDialog);
							return;
						}
						walker.accumulatedPath = this.Owner.messageService.BetweenAddStr(":", walker.accumulatedPath, item.Text);
						walker.onItemMatch(item, subPath);
						if (this.isDone)
						{
							return;
						}
					}
					else
					{
						// An item that does not match is still searched, using the full head, so a
						// name can be found anywhere in its submenus.
						walker.onItemMatch(item, head);
						if (this.isDone)
						{
							return;
						}
					}
				}
				this.dropDownMenu.Hide();
			}

			/// <summary>
			/// Runs one tool strip step. If no item matches, it returns without calling any
			/// callback, so the caller's isDone stays as it was.
			/// </summary>
			internal void RunToolStripPath(System.Windows.Forms.ToolStrip toolStrip, string path)
			{
				string name = Owner.messageService.CutStr(";", ref path);
				name = Owner.messageService.ReExchangeSigns(name);
				foreach (ToolStripItem item in toolStrip.Items)
				{
					if (name.EndsWith("+"))
					{
						currentName = TextExtensions.RemoveLast(name, "+");
						currentText = TextExtensions.Substr(item.Text, 0, currentName.Length).ToUpper();
					}
					else
					{
						currentName = name;
						currentText = item.Text.ToUpper();
					}
					// In EDT mode the first text or combo item whose integer Tag equals the
					// current CmNum receives the whole segment as its text. Items named DebEdit,
					// items tagged -999 and items with a non-integer Tag are skipped.
					if (Owner.UserName == "EDT")
					{
						if (item is ToolStripTextBox || item is ToolStripComboBox)
						{
							if (item.Name == "DebEdit" || (item.Tag != null && int.TryParse(Owner.messageService.ConvS(item.Tag), out int tagValue) && -999 == Owner.messageService.ConvI(item.Tag)) || (!int.TryParse(Owner.messageService.ConvS(item.Tag), out tagValue) || Owner.messageService.ConvI(item.Tag) != AppGlobals.AutoTask.CmNum))
							{
								continue;
							}
							if (!item.Enabled)
							{
								onDisabledItem(name);
								onStop();
								return;
							}
							if (item is ToolStripTextBox)
							{
								(item as ToolStripTextBox).Text = name;
							}
							else if (item is ToolStripComboBox)
							{
								(item as ToolStripComboBox).Text = name;
							}
							Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(28997) + name);
							onCompleted(path);
							return;
						}
					}
					// Unlike the menu match, both sides are upper-cased here, and CRLF is removed
					// from the item text, so captions that wrap on two lines still match.
					if (currentText.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)).Replace("\r\n", "").ToUpper() == currentName.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)).ToUpper())
					{
						if (!item.Enabled)
						{
							onDisabledItem(name);
							onStop();
							return;
						}
						// Only MacroButton items are acted on. Other matching items fall through,
						// and the loop keeps searching.
						if (item is MacroButton)
						{
							Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(28998) + item.Text);
							Owner.messageService.SetNextDlg(path);
							// A hidden item on a SingleButtonToolBar is revealed first by clicking
							// its BtnV toggle, if that toggle is not checked.
							if (!item.Visible && toolStrip is SingleButtonToolBar && !((SingleButtonToolBar)toolStrip).BtnV.Checked)
							{
								Owner.formManager.Click(((SingleButtonToolBar)toolStrip).BtnV, true);
							}
							// On a DataEntryForm, an item tagged with DataHouseControl is looked
							// up by name as a public field of ActiveDh, and the button stored in
							// that field is clicked in its place.
							if (TargetForm is DataEntryForm && item.Tag is DataHouseControl)
							{
								FieldInfo field = ((DataEntryForm) TargetForm).ActiveDh.GetType().GetField(item.Name);
								if (AlneNix.TextExtensions.isNotNull(field)){
									field.GetValue(((DataEntryForm) TargetForm).ActiveDh);
									Owner.formManager.Click(field.GetValue(((DataEntryForm) TargetForm).ActiveDh) as MacroButton, true);
								}else{
									Owner.formManager.Click(item as MacroButton, true);
								}
							}else{
								Owner.formManager.Click(item as MacroButton, true);
							}
							Owner.ReservedHook();
							onCompleted(path);
							return;
						}
					}
				}
			}

			/// <summary>
			/// Parses the path again for each child. With "Mode:2;Next", name is "Mode", value is
			/// "2" and rest is "Next". The caption compared is the header title for a
			/// TransactionPanel, _Caption for a RadioButtonGroup and Text for anything else.
			/// </summary>
			internal void RunControlPath(System.Windows.Forms.Control parent, string path)
			{
				foreach (Control control in parent.Controls)
				{
					string name;
					string rest;
					string value = "";
					rest = path;
					value = Owner.messageService.CutStr(";", ref rest);
					name = Owner.messageService.CutStr(":", ref value);
					value = Owner.messageService.ReExchangeSigns(value);
					name = Owner.messageService.ReExchangeSigns(name);
					string caption;
					if (control is TransactionPanel)
					{
						caption = (control as TransactionPanel).Header.BtnTitle.Text;
					}
					else if (control is RadioButtonGroup)
					{
						caption = (control as RadioButtonGroup)._Caption;
					}
					else
					{
						caption = control.Text;
					}
					if (name.EndsWith("+"))
					{
						currentName = TextExtensions.RemoveLast(name, "+");
						currentText = TextExtensions.Substr(caption, 0, currentName.Length).ToUpper();
					}
					else
					{
						currentName = name;
						currentText = caption.ToUpper();
					}
					// For the matching ConditionRow, the saved AutoTask.Nokori is swapped out for
					// the whole path. Each sub-step is split off by Kiridasi_AutoTask, which
					// writes the step kind into Owner.UserName, and is passed to onToolStrip.
					// Nokori is restored afterwards.
					if (Owner.UserName == "SELECT" && control is ConditionRow)
					{
						if (Owner.messageService.ConvI(control.Tag) != AppGlobals.AutoTask.CmNum)
						{
							continue;
						}
						Owner.pendingText = AlneNix.AppGlobals.AutoTask.Nokori;
						AlneNix.AppGlobals.AutoTask.Nokori = path;
						while (TextExtensions.isNotNull(AlneNix.AppGlobals.AutoTask.Nokori))
						{
							string step;
							Owner.messageService.Kiridasi_AutoTask(out Owner.UserName, out step, ref AlneNix.AppGlobals.AutoTask.Nokori);
							onToolStrip(control as ToolStrip, step);
						}
						AlneNix.AppGlobals.AutoTask.Nokori = Owner.pendingText;
						onCompleted(rest);
						return;
					}
					else if (Owner.UserName == "EDT")
					{
						// The CmNum check uses the parent's Tag when the editor sits inside an
						// EditDbControl, and the control's own Tag otherwise.
						if (control is System.Windows.Forms.TextBox || control is System.Windows.Forms.ComboBox || control is TextComboEditor || control is TextBoxWithLabel || control is TextBoxWithButton)
						{
							if (control.Name == "DebEdit" || (control.Tag != null && -999 == Owner.messageService.ConvI(control.Tag)))
							{
								continue;
							}
							if (TextExtensions.isNotNull(control.Parent) && control.Parent is EditDbControl)
							{
								if (Owner.messageService.ConvI(control.Parent.Tag) != AppGlobals.AutoTask.CmNum)
								{
									continue;
								}
							}
							else if (Owner.messageService.ConvI(control.Tag) != AppGlobals.AutoTask.CmNum)
							{
								continue;
							}
							if (!control.Enabled)
							{
								onDisabledItem(name);
								onStop();
								return;
							}
							if (control is System.Windows.Forms.TextBox)
							{
								#region 値変換+値取得で、開発用エディットボックス(EditKoumoku00)を系にする
								// The development edit box does not take typed text. The grid's
								// current cell is moved to the field that name resolves to, in the
								// same row, and the convert-and-load handler runs.
								if (TargetForm is DataEntryForm && ((DataEntryForm)TargetForm).EditKoumoku00 == control) 
								{
									//開発用エディットボックス(EditKoumoku00)
									string fieldName = ((DataEntryForm)TargetForm).ActiveDh.GetFieldFromGrid(name);
									#region IndexError対策
									//▼下記。Index was outside the bounds of the array.と出る対策
									((DataEntryForm)TargetForm).ActiveDh.Grid.CurrentCell = ((DataEntryForm)TargetForm).ActiveDh.Grid[fieldName, ((DataEntryForm)TargetForm).ActiveDh.Grid.CurrentCell.RowIndex];
									#endregion
									((DataEntryForm)TargetForm).BtnHenkanTorikomi_Click(null, null);
								}
								else
								#endregion
								{
									(control as System.Windows.Forms.TextBox).Focus();
									(control as System.Windows.Forms.TextBox).Text = name;
								}
							}
							else if (control is System.Windows.Forms.ComboBox)
							{
								(control as System.Windows.Forms.ComboBox).Text = name;
							}
							else if (control is TextComboEditor)
							{
								(control as TextComboEditor).Focus();
								(control as TextComboEditor)._StrVal = name;
							}
							else
							{
								#region MSTを利用し、コンボボックスに入力した文字にピンポイントで飛ぶよう改造した。
								// Selects the first entry whose second column, upper-cased,
								// contains name. If nothing matches, the selection stays as it
								// was.
								if (TargetForm is DataEntryForm && ((DataEntryForm)TargetForm).ECValue == control && ((DataEntryForm)TargetForm).ECValue.EdtiEdCb0._isCombo)
								{
									for (int index = 0; index < ((DataEntryForm)TargetForm).ECValue.EdtiEdCb0.EdCbCmb0.Items.Count; index++)
									{
										if (((DataEntryForm)TargetForm).ECValue.EdtiEdCb0.EdCbCmb0.Items[index] is DataRowView && ((DataRowView)((DataEntryForm)TargetForm).ECValue.EdtiEdCb0.EdCbCmb0.Items[index]).Row.ItemArray[1].ToString().ToUpper().Contains(name))
										{
											((DataEntryForm)TargetForm).ECValue.EdtiEdCb0.EdCbCmb0.SelectedIndex = index;
											break;
										}
									}
								}
								else
								#endregion
								{
									(control as TextBoxWithLabel).Focus();
									(control as TextBoxWithLabel)._StrVal = name;
									(control as TextBoxWithLabel).On_KeyDown(null, new KeyEventArgs(Keys.Return));
								}
							}
							// Focus goes back to the main form, and when ViewStyle is 1 it also
							// goes to the editor's parent.
							MainForm6.Instance.Focus();
							if (Owner.Config.ViewStyle == 1 && TextExtensions.isNotNull(control.Parent))
							{
								control.Parent.Focus();
							}
							Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(28997) + name);
							onCompleted(rest);
							return;
						}
					}
					if (currentText.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)).ToUpper() == currentName.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)).ToUpper())
					{
						if (!control.Enabled)
						{
							onDisabledItem(name);
							onStop();
							return;
						}
						// BTN accepts a Button, or a CheckBox drawn as a button, whose Tag equals
						// CmNum. A CheckBox is only ever set to checked, never cleared.
						if (Owner.UserName == "BTN")
						{
							if (control is System.Windows.Forms.Button || (control is System.Windows.Forms.CheckBox && (control as System.Windows.Forms.CheckBox).Appearance == System.Windows.Forms.Appearance.Button))
							{
								if (Owner.messageService.ConvI(control.Tag) != AppGlobals.AutoTask.CmNum)
								{
									continue;
								}
								Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(28998) + caption);
								if (control is System.Windows.Forms.Button)
								{
									Owner.messageService.SetNextDlg(rest);
									Owner.formManager.Click(control as System.Windows.Forms.Button, true);
									Owner.ReservedHook();
								}
								else if (control is System.Windows.Forms.CheckBox)
								{
									(control as System.Windows.Forms.CheckBox).Checked = true;
								}
								onCompleted(rest);
								return;
							}
						}
						// The value becomes the item index, so "Mode:2" selects index 2.
						if (Owner.UserName == "RDO" && control is RadioButtonGroup)
						{
							Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(28999) + caption + "=" + value);
							(control as RadioButtonGroup)._ItemIndex = Owner.messageService.ConvI(value);
							onCompleted(rest);
							return;
						}
						else if (Owner.UserName == "CBX" && control is System.Windows.Forms.CheckBox)
						{
							if (Owner.messageService.ConvI(control.Tag) != AppGlobals.AutoTask.CmNum)
							{
								continue;
							}
							Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(29000) + caption + "=" + value);
							(control as System.Windows.Forms.CheckBox).Checked = TextExtensions.In(value.ToUpper(), new string[]
							{
								"1",
								"ON"
							});
							onCompleted(rest);
							return;
						}
						else if (Owner.UserName == "PNL")
						{
							// A TabPage is also selected in its parent, which is cast to
							// TabControl. A SearchFilterPanel hands focus to its PnlSibori.
							if (control is TransactionPanel || control is System.Windows.Forms.TabPage)
							{
								Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(29001) + caption);
								if (control is SearchFilterPanel)
								{
									Owner.FocusedControl = (control as SearchFilterPanel).PnlSibori;
								}
								else
								{
									Owner.FocusedControl = control;
								}
								if (control is System.Windows.Forms.TabPage)
								{
									control.Show();
									((System.Windows.Forms.TabControl)(control as System.Windows.Forms.TabPage).Parent).SelectedTab = control as System.Windows.Forms.TabPage;
								}
								onCompleted(rest);
								return;
							}
						}
					}
					// For every kind except PNL, CBX and RDO, a ToolStrip child is searched with
					// the full path.
					if (Owner.UserName != "PNL" && Owner.UserName != "CBX" && Owner.UserName != "RDO" && control is System.Windows.Forms.ToolStrip)
					{
						onToolStrip(control as ToolStrip, path);
						if (isDone)
						{
							return;
						}
					}
					if (isDone)
					{
						return;
					}
					// Each child that did not finish the step goes to onControl with the full
					// path, so its own children can be searched.
					onControl(control, path);
				}
			}
		}

		/// <summary>
		/// One is created for each RunMenuPath call. accumulatedPath builds up the captions joined
		/// by ":" for the log. onItemMatch points back to WalkDropDown, so the recursion into
		/// submenus runs through that delegate.
		/// </summary>
		private sealed class DropDownWalker
		{
			public MainForm6.AutoTaskRunner owner;

			public string accumulatedPath;

			public string nextDialog;

			public Action<MacroMenuItem, string> onItemMatch;

			public DropDownWalker()
			{
			}

			internal void WalkDropDown(MacroMenuItem menuItem, string path)
			{
				string subPath = "";
				string name;
				// Needs ":" at position 1 or later to split. A path that starts with ":" is
				// treated as a plain name.
				if (TextExtensions.Pos(path, ":") > 0)
				{
					subPath = path;
					name = this.owner.Owner.messageService.CutStr(":", ref subPath);
				}
				else
				{
					name = path;
				}
				name = this.owner.Owner.messageService.ReExchangeSigns(name);
				subPath = this.owner.Owner.messageService.ReExchangeSigns(subPath);
				// Opens the submenu before matching its items, and closes it only when no child
				// finished the step.
				menuItem.ShowDropDown();
				foreach (MacroMenuItem child in menuItem.DropDownItems)
				{
					if (name.EndsWith("+"))
					{
						this.owner.currentName = TextExtensions.RemoveLast(name, "+");
						this.owner.currentText = TextExtensions.Substr(child.Text, 0, this.owner.currentName.Length).ToUpper();
					}
					else
					{
						this.owner.currentName = name;
						this.owner.currentText = child.Text.ToUpper();
					}
					if (this.owner.currentText.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)) == this.owner.currentName.Replace(" ", "").Replace("･", MessageTranslator.TransMsg(28257)))
					{
						if (!child.Enabled || !child.Available || !child.CanSelect)
						{
							this.owner.onDisabledItem(name);
							this.owner.onStop();
							return;
						}
						// Clicking, logging and completing follow the same order as for a
						// top-level leaf in RunMenuPath.
						if (!child.HasDropDownItems && TextExtensions.isNull(subPath))
						{
							this.accumulatedPath = this.owner.Owner.messageService.BetweenAddStr(":", this.accumulatedPath, child.Text);
							this.owner.Owner.autoLog.AddAutoLog(MessageTranslator.TransMsg(39588) + this.accumulatedPath);
							this.owner.Owner.messageService.SetNextDlg(this.nextDialog);
							this.owner.Owner.formManager.Click(child, true);
							this.owner.Owner.ReservedHook();
							this.owner.onCompleted(this.nextDialog);
							return;
						}
						this.accumulatedPath = this.owner.Owner.messageService.BetweenAddStr(":", this.accumulatedPath, child.Text);
						this.onItemMatch(child, subPath);
						if (this.owner.isDone)
						{
							return;
						}
					}
					else
					{
						// A child that does not match is searched with the unsplit path, so deeper
						// submenus are checked too.
						this.onItemMatch(child, path);
						if (this.owner.isDone)
						{
							return;
						}
					}
				}
				menuItem.HideDropDown();
			}
		}
	}
}

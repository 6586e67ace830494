/*
 * Holds AppUtilities' nested enums and small helper classes. The helpers keep state in public
 * fields that the caller sets before calling their one method. They check a shift code against a
 * date and allowed characters, join text with a separator, and build a bracketed function path by
 * walking parent links. They also return a value when a name matches, and cancel the last number
 * issued for an order kind, either through a table or in memory.
 */
using System;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.ServiceProcess;
using System.Threading;
using Font = System.Drawing.Font;
using BStyle = System.Windows.Forms.Border3DStyle;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using CheckedListBox = System.Windows.Forms.CheckedListBox;
using ComboBox = System.Windows.Forms.ComboBox;
using ContextMenu = System.Windows.Forms.ContextMenu;
using DateTimePicker = System.Windows.Forms.DateTimePicker;
using Form = System.Windows.Forms.Form;
using GroupBox = System.Windows.Forms.GroupBox;
using Label = System.Windows.Forms.Label;
using ListBox = System.Windows.Forms.ListBox;
using ListView = System.Windows.Forms.ListView;
using MenuItem = System.Windows.Forms.MenuItem;
using MonthCalendar = System.Windows.Forms.MonthCalendar;
using ProgressBar = System.Windows.Forms.ProgressBar;
using PageSetupDialog = System.Windows.Forms.PageSetupDialog; 
using RadioButton = System.Windows.Forms.RadioButton;
using RichTextBox = System.Windows.Forms.RichTextBox;
using StatusBar = System.Windows.Forms.StatusBar;
using Timer = System.Windows.Forms.Timer;
using TrackBar = System.Windows.Forms.TrackBar;
using TreeView = System.Windows.Forms.TreeView;
using PrintDialog = System.Windows.Forms.PrintDialog;
using ToolStripItemCollection = System.Windows.Forms.ToolStripItemCollection;
using System.Security.Cryptography;
using NonMailNet;
using System.Management;
using AlneNix;
using System.Linq.Expressions;
using Oracle.ManagedDataAccess.Client;
using System.Runtime.Remoting.Messaging;
using ClosedXML.Excel;
using ClosedXML.Excel.Drawings;
using System.IO.Compression;
using System.Reflection.Emit;
using System.Net.NetworkInformation;
using HtmlAgilityPack;
using System.Dynamic;

namespace AlneNix {
	public partial class AppUtilities {

		#region variable
		public enum DateLenCtrl {
			Year4, Year2, Year1,
			Month2, Month1, Day2, Day1,
			Second1, Ignore
		}

		/// <summary>
		/// The members have explicit values, so casting to int gives 1, 7, 15, 10, 30, 90, 180 or
		/// 365, not their position in the list.
		/// </summary>
		public enum TBucketType {
			Day = 1,
			Week = 7,
			Season15 = 15,
			Season10 = 10,
			Month = 30,
			Quarter = 90,
			Half = 180,
			Year = 365
		}

		/// <summary>
		/// TMsgDlgType
		/// </summary>
		public enum TMsgDlgType {
			mtWarning,
			mtError,
			mtInformation,
			mtConfirmation,
			mtCustom
		}

		/// <summary>
		/// TMsgDlgButtons
		/// </summary>
		public enum TMsgDlgButtons {
			mbYes,
			mbNo,
			mbOK,
			mbCancel,
			mbAbort,
			mbRetry,
			mbIgnore,
			mbAll,
			mbHelp,
			mbNoToAll,
			mbYesToAll,
			mbYesNoCancel,
			mbOKCancel,
			mbAbortRetryIgnore
		}

		public enum TFileExistMode {
			Stop,
			DeleteFile,
			DeleteTable,
			Add
		}

		public delegate void InputQueryCloseEvent(InputQueryForm inq);
		#endregion

		private sealed partial class ShiftCodeValidator {
			public AppUtilities owner;
			public object[] allowedChars;
			public string messagePrefix;

			/// <summary>
			/// Returns false at once when the shift code is null, since its first character is read
			/// next.
			/// </summary>
			internal bool IsValidShiftCode(string year, string month, string day, string shiftCode) {
				bool result = true;
				if (TextExtensions.isNull(shiftCode)) {
					return false;
				}
				char code = shiftCode[0];
				string dateText = string.Concat(year, month, day);
				// The joined date is compared with the first eight characters of two literals; a
				// match returns true, skipping both the date check and the shift-code checks.
				bool isLowSentinel = dateText == TextExtensions.Substr("000000011", 0, 8);
				bool isHighSentinel = dateText == TextExtensions.Substr("999999991", 0, 8);
				if (isLowSentinel || isHighSentinel) {
					return result;
				}
				result = owner.IsDate(dateText, false, false);
				// The three checks run in order and each can only clear the result. A valid date
				// can still fail on a disallowed character or an unlisted shift code.
				if (!TextExtensions.In(code, allowedChars)) {
					result = false;
				}
				if (!AppGlobals.ShiftSetteiList.Contains(owner.ConvS(code, false))) {
					// In this mode messagePrefix is replaced for good, so later calls on the same
					// instance keep the new prefix.
					if (AppGlobals.TextReadWrite && !AppGlobals.IsTranRead) {
						messagePrefix = AppGlobals.KuuhakuStrForMsg;
					}
					// Only an unlisted shift code writes ShiftErrStr; a bad date or disallowed
					// character fails without a message.
					AppGlobals.ShiftErrStr = string.Concat("\r\n", messagePrefix, AppGlobals.cShiftErrMsg);
					result = false;
				}
				return result;
			}
		}

		private sealed class StringAppender {
			public string accumulated;

			internal void Append(string text, string separator) {
				// When nothing has been gathered yet, or there is no separator, the text is added
				// as is, with nothing in between.
				if (TextExtensions.isNull(accumulated) || TextExtensions.isNull(separator)) {
					accumulated += text;
					return;
				}
				bool hasParts = TextExtensions.isNotNull(text) && TextExtensions.isNotNull(separator);
				// The separator is added only when the gathered text doesn't already end with its
				// first character: "a" plus "b" with "," gives "a,b", and "a," gives the same.
				// Null text leaves the value unchanged.
				if (hasParts && accumulated[accumulated.Length - 1] != separator[0]) {
					accumulated = accumulated + separator + text;
				} else if (hasParts) {
					accumulated += text;
				}
			}
		}

		private sealed class FuncPathBuilder {
			public string pathText;
			public Action<FuncItem> onParent;

			internal void AddNode(FuncItem func) {
				// Each node is put in front, so after child B and then parent A the text reads "
				// [A] - [B] -", with the topmost node first.
				pathText = " [" + func.Text + "] -" + pathText;
				FuncItem parent = func.ParentFunc;
				// The walk passes the parent to onParent and stops at a node with no parent or
				// whose parent is the root.
				if (parent != null && !ReferenceEquals(parent, AppGlobals.FL.fcRoot)) {
					onParent(parent);
				}
			}
		}

		private sealed class FuncPathAccumulator {
			public string pathText;
			public Action<FuncItem> onParent;

			internal void AddNode(FuncItem func) {
				pathText = " [" + func.Text + "] -" + pathText;
				FuncItem parent = func.ParentFunc;
				if (parent != null && !ReferenceEquals(parent, AppGlobals.FL.fcRoot)) {
					onParent(parent);
				}
			}
		}

		private sealed class DesNameMatcher {
			public AppUtilities owner;
			public string desName;

			internal string MatchDesName(string name, string value) {
				string result = "";
				// Returns an empty string, not null, when the names don't match.
				if (owner.IsEqDesName(desName, name)) {
					result = value;
				}
				return result;
			}
		}

		private sealed class CancelLastOrderOp {
			public int OrderNum;
			public string OrderName;
			public AppUtilities Owner;

			internal bool CancelLastOrder(int ordKind, int orderNum, int currentLastNum, string name, bool useTable) {
				bool cancelled = false;
				// OrderNum starts as the caller's current last number and keeps it when nothing is
				// cancelled.
				OrderNum = currentLastNum;
				OrderName = name;
				if (useTable) {
					string tableName = Owner.OrdKindToOrderName(ordKind);
					if (TextExtensions.isNotNull(tableName)) {
						int newLastNum = 0;
						// The table path needs a non-empty order name; it takes the new last
						// number only when the call succeeds.
						cancelled = Owner._SetCancelLastOrderNum(tableName, orderNum, ref newLastNum);
						if (cancelled) {
							OrderNum = newLastNum;
						}
					}
				} else if (0 < OrderNum && OrderNum == orderNum) {
					OrderNum--;
					cancelled = true;
				}
				OrderName = "";
				return cancelled;
			}
		}
	}
}

/*
 * Shows configuration items as rows of an eight-column grid, lets the user edit their values and
 * writes the changed ones back to the configuration store. WriteGridAll first saves flagged rows
 * through UpdateRows when asked, then clears the grid and walks a function tree with WriteGrid,
 * adding one row per visible ConfigItem through WriteLine. Each row keeps its source in Row.Tag,
 * and modifiedFlags holds one flag per row at the same index. The editing handlers let free-text
 * cells take typed values, check them, and flag the row. UpdateRows later reads those flags and
 * Tags, validates each row through CheckInputVal and stores the values under the chosen user or
 * group. GridInitialize must run once before any rows are written, and Dispose saves the column
 * widths it loaded.
 */
namespace Inventory {
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AlneNix;

/// <summary>
/// Holds two kinds of row: those built from a ConfigItem, and free "OPROprm" entries keyed by a
/// plain string name. The column index fields, modifiedFlags and rowIndex are shared by every
/// writer and handler in the class.
/// </summary>
public class SettingGrid:ExtendedDataGrid {

	/// <summary>
	/// Filled from AppGlobals in the constructor and filled again in WriteGridAll if it is still
	/// null, because it can be missing when the grid is built.
	/// </summary>
	public AlneNix.FuncPermissionManager Permissions;
	/// <summary>
	/// Also refreshed in WriteGridAll when null. UpdateRows and CheckInputVal compare rows against
	/// its items by reference.
	/// </summary>
	public AlneNix.ConfigManager PublicSettings;
	/// <summary>
	/// Stays null until GridInitialize runs, and CheckInputVal and UpdateRows read limits from it,
	/// so GridInitialize has to come first.
	/// </summary>
	public AlneNix.AppSettings CommonSettings;
	public AlneNix.ContStore ConfigStore = AppGlobals.CL;
	public AlneNix.AppUtilities Utility = AppGlobals.UL;
	public AlneNix.InventoryCalculator SetteiLogic = AppGlobals.LL;
	public AlneNix.FunctionCatalog FuncVisibility = AppGlobals.FL;
	/// <summary>
	/// formName, gridName and settingKey form the key under which column widths are read in
	/// GridInitialize and written back in Dispose.
	/// </summary>
	string formName;
	string gridName;
	string settingKey;
	/// <summary>
	/// Holds the type-column text that WriteLine works out for the row it is filling.
	/// </summary>
	string typeText = "";
	/// <summary>
	/// Holds one flag per grid row at the same index. Both WriteLine overloads add an entry,
	/// On_dataGridViewComboBox_SelectedIndexChanged sets it, UpdateRows clears it after a save and
	/// ClearRows empties the list together with the rows.
	/// </summary>
	System.Collections.Generic.List<bool> modifiedFlags = new List<bool>();
	AlneNix.FuncItem currentFunc = new AlneNix.FuncItem();
	/// <summary>
	/// The combo editing control that is open now. EditingControlShowing stores it and CellEndEdit
	/// unhooks and drops it.
	/// </summary>
	System.Windows.Forms.DataGridViewComboBoxEditingControl editingCombo = null;
	InputValidator validator;//;Parameter settei list no Grid
	/// <summary>
	/// While HenkouMada is true, selection changes are ignored and no row gets flagged. This class
	/// never sets it to false, so the owning form must clear it before edits count. HenkouAri and
	/// HenkouNasi are then set to true and false.
	/// </summary>
	public Boolean HenkouAri;
	public Boolean HenkouNasi = true;
	public Boolean HenkouMada = true;
	/// <summary>
	/// GridInitialize sets these column indexes again to match the order in which it adds the
	/// columns. Every SetGrid call and every cell lookup uses them.
	/// </summary>
	public int ValCol = 1;
	public int NowCol = 2;
	public int DefCol = 3;
	public int SetumeiCol = 4;
	public int AtrCol = 5;
	public int KataCol = 6;
	public int NameCol = 7;
	/// <summary>
	/// The smallest drop-down width. EditingControlShowing widens the list past it when an item is
	/// longer.
	/// </summary>
	public int OrgDDWidth = 200;
	/// <summary>
	/// Any setting named here gets a read-only value cell in WriteLine, whatever the user's
	/// permission.
	/// </summary>
	public List<string> ROSetteiList = new List<string> { "LTblDelDate", "RirekiDelDate" };
	/// <summary>
	/// For a setting named here, UpdateRows turns a null cell value into "" and saves it, instead
	/// of deleting the stored value.
	/// </summary>
	public List<string> CanEmptySetteiList = new List<string> { "ChangeCRLF" };
	/// <summary>
	/// The index of the row that a WriteLine call is filling, kept in a field and set again on each
	/// call.
	/// </summary>
	int rowIndex;
	#region Designer support
	public SettingGrid() {
		InitializeComponent();
		this.Permissions = AppGlobals.RR;
		this.PublicSettings = AppGlobals.PP;
	}

	#region Component Designer generated code

	private System.ComponentModel.IContainer components;
	#endregion
	#endregion

	/// <summary>
	/// Builds the columns once, sizes them from saved widths, and sets row styles that depend on
	/// whether TaishouAtr is private.
	/// </summary>
	public void GridInitialize(AppGlobals.AttribType TaishouAtr) {

		// Returns early once columns exist, so a second call cannot add a second set of eight
		// columns.
		if (ColumnCount > 0) {
			return;
		};
		CommonSettings = AppGlobals.NN;
		// FindForm and Parent must both be non-null here, so call this only after the grid sits
		// inside a control on a form.
		formName = this.FindForm().Name;
		gridName = this.Parent.Name;
		if ((gridName == "")) {
			gridName = "Grid";
		};
		settingKey = "NONE";
		// The default holds eight widths, one per column. It is used when no width string has been
		// saved for this form and grid, or when the saved one is empty.
		string gamen_hukasikoti_kensaku = "200,100,100,50,300,40,60,120";
		string hukasikoti = this.ConfigStore.GetTxt(formName, gridName, settingKey, gamen_hukasikoti_kensaku, AppGlobals.AttribType.prv);
		if (TextExtensions.isNull(hukasikoti)) {
			hukasikoti = gamen_hukasikoti_kensaku;
		}
		// Needs CommonSettings, which is set a few lines above.
		validator = new InputValidator(CommonSettings);
		// CutInt is called once per column with the width string passed by reference, in the same
		// order the columns are added. With the default, the first column gets 200 and the value
		// column gets 100.
		Action<string, int> colAction = ComboBoxColumn_Add;
		Action<string, int> dgvAction = TextBoxColumn_Add;
		dgvAction(MessageTranslator.TransMsg(4083), Utility.CutInt(ref hukasikoti));//;設定項目
		colAction(MessageTranslator.TransMsg(29087), Utility.CutInt(ref hukasikoti));//;値
		// The value column is the second column added, so it sits at index 1. Each index set after
		// an add matches that column's position.
		this.ValCol = 1;
		dgvAction(MessageTranslator.TransMsg(29088), Utility.CutInt(ref hukasikoti));//;現在値
		this.NowCol = 2;
		dgvAction(MessageTranslator.TransMsg(21701), Utility.CutInt(ref hukasikoti));//;初期値
		this.DefCol = 3;
		dgvAction(MessageTranslator.TransMsg(5500), Utility.CutInt(ref hukasikoti));//;説明
		this.SetumeiCol = 4;
		dgvAction(MessageTranslator.TransMsg(29089), Utility.CutInt(ref hukasikoti));//;属性
		this.AtrCol = 5;
		dgvAction(MessageTranslator.TransMsg(29090), Utility.CutInt(ref hukasikoti));//;型
		this.KataCol = 6;
		dgvAction(MessageTranslator.TransMsg(5356), Utility.CutInt(ref hukasikoti));//;項目名
		this.NameCol = 7;
		// Stretches the description column so that the columns fill the grid's width.
		WidthSet();
		this.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
		Padding padding = new Padding(left: 1, top: 2, right: 1, bottom: 2);
		// Mono draws no text in a top-aligned cell of this padding: its row is not made taller for it.
		if (Type.GetType("Mono.Runtime") == null) this.DefaultCellStyle.Padding = padding;
		// Rows grow to fit wrapped text, since descriptions and names are several lines long.
		this.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		// Private settings get light-yellow alternating rows and other attributes get gray, so the
		// two kinds can be told apart.
		if (TaishouAtr == AppGlobals.AttribType.prv) {
			//;プライベートなら
			this.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;
		} else {
			this.AlternatingRowsDefaultCellStyle.BackColor = AppGlobals.BGray1;
		}
		// The label column is frozen so that it stays visible while the grid scrolls sideways.
		this.Columns[0].Frozen = true;
		this.Columns[ValCol].ToolTipText = MessageTranslator.TransMsg(29091);
		this.Columns[NowCol].ToolTipText = MessageTranslator.TransMsg(29092);
		this.Columns[DefCol].ToolTipText = $"「{AppGlobals.cMiteigi}" + MessageTranslator.TransMsg(32369);

	}

	/// <summary>
	/// Maps null to the cMiteigi marker, true to "ON" and false to "OFF". Any other non-null value
	/// fails the cast to bool, so pass only bool or null.
	/// </summary>
	string cb_MapOnOff(object o) => o == null ? AppGlobals.cMiteigi : (bool)o ? "ON" : "OFF";

	/// <summary>
	/// Adds one row for a ConfigItem: fills the value combo's items, the ON/OFF or typed value
	/// texts, a description with the list choices, and read-only state from permissions. Items with
	/// CanConfig false add no row.
	/// </summary>
	public void WriteLine(ConfigItem set) {
		string PubName = ConfigManager.PubUserName;
		if (!set.CanConfig) return;
		// While AllowUserToAddRows is true the last row is the new-row placeholder. With 3 data
		// rows RowCount is 4, so rowIndex is 3, Rows.Add inserts at 3 and the placeholder moves to
		// 4.
		rowIndex = this.RowCount - 1;
		// Below zero only when the grid has no rows at all, not even the placeholder. A message is
		// shown and row 0 is used.
		if ((this.rowIndex < 0)) {
			Utility.MsgS("RowCount ga Zero ni narunoha AllowUserToAddRows no Seigyoga Dekiteinai Baaidesu mori ", null, null);
			rowIndex = 0;
		};
		this.Rows.Add();
		// Keeps modifiedFlags the same length as Rows, so that index i in both refers to the same
		// row.
		modifiedFlags.Add(false);
		SetGrid(0, rowIndex, set.Title);
		// The ValCol column was added as a combo column, so this cast holds for every row.
		DataGridViewComboBoxCell ddc = (DataGridViewComboBoxCell)this[ValCol, rowIndex];
		string ToolTip = "";
		int cnt = 0;
		if (set.ddList != null) {
			string cutLength = null;
			// The two key lists join their choices on one line with "/  " in the tooltip. Every
			// other list puts each choice on its own line.
			if (set.ddList == AppGlobals.NN.KeyList12 || set.ddList == AppGlobals.NN.KeyListAll) {
				cutLength = "/  ";
			} else cutLength = "\r\n";
			foreach (string s in set.ddList) {
				string s2 = s;
				// For an entry containing ":", the list shows what CutStr returns when cutting at
				// the colon, while the tooltip below keeps the whole entry.
				string t = (s.Contains(":")) ? Utility.CutStr(":", ref s2, false) : s;
				ddc.Items.Add(t);
				// The tooltip lists choices only for non-bool settings and skips the cMiteigi
				// entry. Numeric settings number them, so {"A","B"} gives "\r\n0: A\r\n1: B", the
				// index that UpdateRows stores.
				if (!(set.DefVal is bool) && s != AppGlobals.cMiteigi) {
					if (set.DefVal is string) {
						// The two font-name settings add no choices to the tooltip.
						if (TextExtensions.NotIn(set, PublicSettings.FontNameSys, PublicSettings.FontNameData)) {
							ToolTip = ToolTip + cutLength + s;
						}
					} else {
						ToolTip = $"{ToolTip}{cutLength}{cnt}: {s}";
					}
					cnt++;
				}
			}
			// For "/  " lists the leading separator is cut off and a line break is put in front: a
			// string setting with "/  A/  B" becomes "\r\nA/  B".
			if (cutLength != "\r\n") {
				ToolTip = "\r\n" + TextExtensions.RemoveStart(ToolTip, cutLength);
			}
			// Standard marks the cell as pick-only. EditingControlShowing and CellValidating allow
			// typing only in cells that are not Standard.
			ddc.FlatStyle = FlatStyle.Standard;
		} else if (set.ddDict != null) {
			foreach (KeyValuePair<object, string> a in set.ddDict) {
				ddc.Items.Add(a.Value);
				if (!(set.DefVal is bool) && a.Value != AppGlobals.cMiteigi) {
					ToolTip = ToolTip + "\r\n" + a.Key.ToString() + " : " + a.Value;
					cnt++;
				}
			}
			ddc.FlatStyle = FlatStyle.Standard;
		} else {
			// A setting with neither a list nor a dictionary gets its current text, or cMiteigi,
			// as its only item. It keeps the template's Flat style, so the user can type a new
			// value.
			if (set.GetVal(PubName) == null) {
				ddc.Items.Add(AppGlobals.cMiteigi);
			} else {
				//;リストの文字列
				ddc.Items.Add(set.GetVal(PubName).ToString());
			}
		}
		// ON/OFF settings show all three value columns through cb_MapOnOff, so UpdateRows can
		// compare the cell text to "ON".
		if (set.DefVal is bool) {
			//;ON　OFFタイプ
			SetGrid(ValCol, rowIndex, cb_MapOnOff(set.GetVal(PubName)));//"値"
			SetGrid(NowCol, rowIndex, cb_MapOnOff(set.NowVal));//"現在値"
			SetGrid(DefCol, rowIndex, cb_MapOnOff(set.DefVal));//"初期値"
			typeText = MessageTranslator.TransMsg(29094/*"ON/OFF"*/);
		} else {
			if (set.GetVal(PubName) != null) {
				if (set.ddList != null) {
					// A string setting with a list stores the text itself. A numeric one stores an
					// index, so a stored 2 shows ddList[2].
					if (set.DefVal is string) {
						SetGrid(ValCol, rowIndex, set.GetVal(PubName));//"値"
					} else {
						//;リストボックスならリストの文字列を表示する
						SetGrid(ValCol, rowIndex, set.ddList[(int)set.GetVal(PubName)]);//"値"
					}
				} else if (set.ddDict != null) {
					// The stored value is cast to int and used as the dictionary key to find the
					// text to show.
					SetGrid(ValCol, rowIndex, set.ddDict[(int)set.GetVal(PubName)]);
				} else {
					//;文字列リスト追加
					ddc.Items.Add(AppGlobals.cMiteigi);
					// Text, as in the list and ON/OFF rows: Mono's grid parses a typed edit to the type of the value the cell holds.
					SetGrid(ValCol, rowIndex, set.GetVal(PubName).ToString());
				}
			} else {
				// An unset value shows cMiteigi, which UpdateRows treats as a deletion if the row
				// is saved unchanged.
				SetGrid(ValCol, rowIndex, AppGlobals.cMiteigi);//"値"
			}
			if (set.NowVal != null) {
				SetGrid(NowCol, rowIndex, set.NowVal);//"現在値"
			} else {
				SetGrid(NowCol, rowIndex, AppGlobals.cMiteigi);
			}
			SetGrid(DefCol, rowIndex, set.DefVal);//"初期値"
			// The type label follows the runtime type of DefVal. The "Gosa" entry is then labelled
			// as a decimal whatever its DefVal is.
			if (set.DefVal is int) {
				typeText = MessageTranslator.TransMsg(29095/*"整数"*/);
			} else if (set.DefVal is decimal) {
				typeText = MessageTranslator.TransMsg(29096/*"小数(*2桁)"*/);
			} else if (set.DefVal is string) {
				typeText = MessageTranslator.TransMsg(29097/*"文字列(ﾌﾟﾛｼﾞｪｸﾄNo.　等)"*/);
			} else if (set.DefVal is double) {
				//;Gosa
				typeText = MessageTranslator.TransMsg(29096);
			}
			if (set.Entry == "Gosa") {
				typeText = MessageTranslator.TransMsg(29096);
			}
		}
		string nyuuryokuhani = Utility.NyuuryokuHaniStr(set);
		// The description joins the item's comment, the list of choices built above and the
		// allowed-range text from NyuuryokuHaniStr.
		SetGrid(SetumeiCol, rowIndex, set.Comment + ToolTip + nyuuryokuhani);//"説明"
		SetGrid(AtrCol, rowIndex, set.Attribute);//"属性"
		SetGrid(KataCol, rowIndex, typeText);//"型"
		// The null-conditional makes the second line empty when the item has no parent function.
		SetGrid(NameCol, rowIndex, set.Name + "\r\n" + set.ParentFnc?.Name);//"項目名"
		modifiedFlags[rowIndex] = false;//"未修正を設定
		// The ConfigItem stored in the row Tag is what CheckInputVal and UpdateRows read back later; a
		// row whose Tag is null is skipped on save.
		Rows[rowIndex].Tag = set; //RowTagにSetteiOneを埋め込んでおき、描画やチェック等に利用する
		//;重要設定は、システムでのみ編集可
		if (set.ParentFnc != null) {
			// The value cell is read-only unless the user has ReadWrite2 on the parent function.
			// It is also read-only for the listed env functions when Iam is "Tx", for envDesName
			// and envUserButton, and for names in ROSetteiList.
			Boolean ReadOnly = Permissions.MyKengen(set.ParentFnc) != TKengen.ReadWrite2 || ((TextExtensions.In(set.ParentFnc, FuncVisibility.envDB_KetaCale, FuncVisibility.envDB_MojiKeta, FuncVisibility.envDB_DecimalPoint, FuncVisibility.envDB_View, FuncVisibility.envDB_ViewGenka, FuncVisibility.envDB_ViewKaik, FuncVisibility.envDB_ViewUrik, FuncVisibility.envDB_ViewChart, FuncVisibility.envDB_Hais) && AppGlobals.Iam == "Tx") || (TextExtensions.In(set.ParentFnc, FuncVisibility.envDesName, FuncVisibility.envUserButton)) || ROSetteiList.Contains(set.Name));
			ddc.ReadOnly = ReadOnly;
			if (ReadOnly) {
				ddc.Style.BackColor = AppGlobals.ReadOnlyColor;
			} else {
				ddc.Style.BackColor = System.Drawing.SystemColors.Window; // Color.White;
			}
		} else {
			// Items without a parent function get a yellow value cell, and their read-only state
			// is left as it is.
			ddc.Style.BackColor = System.Drawing.Color.Yellow;
		}
		// Turning AllowUserToAddRows off, clearing CurrentCell and turning it back on leaves no
		// cell selected. It also restores the placeholder row that the next WriteLine needs for
		// its RowCount - 1.
		this.AllowUserToAddRows = false;
		this.CurrentCell = null;
		this.AllowUserToAddRows = true;

	}

	/// <summary>
	/// Adds a free "OPROprm" row for name nm. It shows PubName's stored text as the value, the
	/// value stored for user "" as the current value, and an OproSession parameter string as the
	/// default.
	/// </summary>
	public void WriteLine(string Txt, string nm) {
		string PubName = ConfigManager.PubUserName;
		// Uses the same placeholder-row rule as the ConfigItem overload, but goes to row 0 without
		// a message when the grid is empty.
		rowIndex = this.RowCount - 1;
		if ((this.rowIndex < 0)) {
			this.rowIndex = 0;
		};
		this.Rows.Add();
		modifiedFlags.Add(false);
		SetGrid(0, rowIndex, Txt);
		// Rows added by this overload carry the setting name as a string in Tag, unlike rows from
		// WriteLine(ConfigItem) that carry the ConfigItem; UpdateRows tells the two apart by the Tag type and
		// saves string-tagged rows straight to the "OPROprm" section.
		DataGridViewComboBoxCell ddc = (DataGridViewComboBoxCell)base[ValCol, rowIndex];
		string s = "OPROprm";
		string interval;
		// The default text is the ParamsStr of a fresh OproSession whose ServerPrint.TP is set to
		// nm followed by "_0".
		string defaultIntervalair = new OproSession { ServerPrint = { TP = $"{nm}_0" } }.ServerPrint.ParamsStr;
		string val = ConfigStore.GetVal(TContDataType.TEXT, "", s, nm, "NONE", defaultIntervalair, AppGlobals.AttribType.pub).ToString();
		// Reads only PubName's own stored text. An empty result becomes cMiteigi, so the cell
		// never starts blank.
		interval = ConfigStore._GetTxtPP(PubName, s, nm, "NONE", null, AppGlobals.AttribType.pub);
		if (TextExtensions.isNull(interval)) {
			interval = AppGlobals.cMiteigi;
		}
		// The cell keeps the template's Flat style, so the user can type a new value over this
		// single item.
		ddc.Items.Add(interval);
		//;リストの文字列
		SetGrid(ValCol, rowIndex, interval);//"値"
		SetGrid(NowCol, rowIndex, val);//"現在値"
		SetGrid(DefCol, rowIndex, defaultIntervalair);//"初期値"
		SetGrid(SetumeiCol, rowIndex, MessageTranslator.TransMsg(29098/*"個人任意設定"*/));//"説明"
		SetGrid(AtrCol, rowIndex, "pub");//"属性"
		SetGrid(KataCol, rowIndex, MessageTranslator.TransMsg(29097));//"型"
		SetGrid(NameCol, rowIndex, nm);//"項目名"
		modifiedFlags[rowIndex] = false;//"未修正を設定
		Rows[rowIndex].Tag = nm;//Tagに設定を埋め込んでおき、描画やチェック等に利用する

		this.AllowUserToAddRows = false;
		this.CurrentCell = null;
		this.AllowUserToAddRows = true;

	}

	/// <summary>
	/// Adds checks for a few settings by name, compared case-insensitively, on top of
	/// InputValidator. It sets the first failing flag and returns, and puts special messages in
	/// ErrStrArray[0].
	/// </summary>
	public void CheckInputValOther(ConfigItem set, object dVal, ref bool ErrMin, ref bool ErrMax, ref bool ErrType, ref string[] ErrStrArray) {
		int check;
		string buf;
		string min;
		// CALENDARRANGE must be "min, max" with exactly one comma. min must be an int of at least
		// 62 and max an int of at least CommonSettings.Maxb. With Maxb 365, "70, 400" passes and
		// "30, 400" sets ErrMin.
		if ((set.Name.ToUpper() == "CALENDARRANGE")) {
			buf = Utility.ConvS(dVal, false);
			if (TextExtensions.Pos(buf, ",", false) == -1 || Utility.GetCommaCount(buf) != 1) {
				ErrType = true;
				return;
			}
			// CutStr takes the part before the comma from buf and leaves the rest in buf for the
			// max below.
			min = Utility.CutStr(ref buf).Trim();
			if (int.TryParse(Utility.ConvS(min, false), out check)) {
				if ((62 > Utility.ConvI(min))) {
					ErrMin = true;
					return;
				}
			} else {
				ErrType = true;
				return;
			}
			var max = Utility.CutStr(ref buf).Trim();
			if (int.TryParse(Utility.ConvS(max, false), out check)) {
				if ((CommonSettings.Maxb > Utility.ConvI(max))) {
					ErrMax = true;
					return;
				}
			} else {
				ErrType = true;
				return;
			}
		}
		// PGNTCRTRANGE uses the same "min, max" form. min must lie in 0..CalendarRangePastDays and
		// max in 31..CalendarRangeFutureDays, ends included.
		if ((set.Name.ToUpper() == "PGNTCRTRANGE")) {
			var buf1 = Utility.ConvS(dVal, false);
			if (TextExtensions.Pos(buf1, ",", false) == -1 || Utility.GetCommaCount(buf1) != 1) {
				ErrType = true;
				return;
			}
			var min1 = Utility.CutStr(ref buf1).Trim();
			if (int.TryParse(Utility.ConvS(min1, false), out check)) {

				if (0 > Utility.ConvI(min1) || Utility.ConvI(min1) > Utility.ConvI(CommonSettings.CalendarRangePastDays)) {
					ErrMin = true;
					return;
				}
			} else {
				ErrType = true;
				return;
			}
			var max1 = Utility.CutStr(ref buf1).Trim();
			if (int.TryParse(Utility.ConvS(max1, false), out check)) {
				if (31 > Utility.ConvI(max1) || Utility.ConvI(max1) > Utility.ConvI(CommonSettings.CalendarRangeFutureDays)) {
					ErrMax = true;
					return;
				}
			} else {
				ErrType = true;
				return;
			}
		}
		// Both mail-folder settings reject any underscore and give a type error with their own
		// message in ErrStrArray[0].
		if ((set.Name.ToUpper() == "MAILFOLDER")) {
			//;本体メール格納フォルダ
			if (Utility.ConvS(dVal, false).Contains("_")) {
				ErrStrArray[0] = "\r\n\r\n●" + MessageTranslator.TransMsg(38987/*"エラーがあります"*/) + "\r\n" + MessageTranslator.TransMsg(38988/*"本体メール格納フォルダにアンダースコアを入力する事はできません"*/);
				ErrType = true;
				return;
			}
		}
		if ((set.Name.ToUpper() == "BACKUPMAILFOLDER")) {
			//;メール保存フォルダ
			if (Utility.ConvS(dVal, false).Contains("_")) {
				ErrStrArray[0] = "\r\n\r\n●" + MessageTranslator.TransMsg(38987/*"エラーがあります"*/) + "\r\n" + MessageTranslator.TransMsg(38989/*"メール保存フォルダにアンダースコアを入力する事はできません"*/);
				ErrType = true;
				return;
			}
		}
		// MAXNOUKIB may not exceed CommonSettings.Maxb. The message shows that limit.
		if ((set.Name.ToUpper() == "MAXNOUKIB")) {
			//;最大管理番号
			if (Utility.ConvI(dVal) > CommonSettings.Maxb) {
				ErrStrArray[0] = "\r\n" + string.Format(MessageTranslator.TransMsg(41894), CommonSettings.Maxb.ToString());
				ErrMax = true;
				return;
			}
		}
	}
	/// <summary>
	/// 入力値チェック
	/// </summary>
	/// <param name="dVal"></param>
	/// <param name="dRowIndex"></param>
	/// <param name="ErrStrArray"></param>
	/// <returns></returns>
	public Boolean CheckInputVal(object dVal, int dRowIndex, ref string[] ErrStrArray) {
		// Returns true at once when the value is cMiteigi or the row's Tag is not a ConfigItem, so
		// "OPROprm" rows are never checked. dVal must be non-null, because ToString is called on
		// it.
		Boolean ret = true;
		Boolean ErrMin = false;
		Boolean ErrMax = false;
		Boolean ErrType = false;
		var dVal_tmp = dVal;
		if ((dVal_tmp.ToString() != AppGlobals.cMiteigi && Rows[dRowIndex].Tag is ConfigItem)) {
			ConfigItem set = (ConfigItem)Rows[dRowIndex].Tag;
			if (set == null) {
				return true;
			}
			// The out parameters reset all three flags to what the validator finds.
			// CheckInputValOther can then only set more of them.
			validator.ValidateInput(set, dVal, out ErrMin, out ErrMax, out ErrType, ref ErrStrArray);

			CheckInputValOther(set, dVal, ref ErrMin, ref ErrMax, ref ErrType, ref ErrStrArray);
			// The cross-setting checks below run only when the type is valid. Each one returns
			// false at once with a red cell and its message in ErrStrArray[1], skipping the shared
			// coloring at the end.
			if (!ErrType) {
				// The approval limits must rise in order: DSyougaku ≤ DApproveLimit1 ≤
				// DApproveLimit2 ≤ DApproveLimit3. With limits 1000 and 5000, setting
				// DApproveLimit2 to 800 fails.
				if (TextExtensions.In(set, PublicSettings.DSyougaku)) {
					if (Utility.ConvI(dVal) > CommonSettings.DApproveLimit1) {
						ret = false;
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(37539);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
				if (TextExtensions.In(set, PublicSettings.DApproveLimit1)) {
					if (Utility.ConvI(dVal) > CommonSettings.DApproveLimit2) {
						ret = false;
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(37511);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
				if (TextExtensions.In(set, PublicSettings.DApproveLimit2)) {
					// When DApproveLimit3 is 99999, only the lower bound is checked for
					// DApproveLimit2.
					if (Utility.ConvI(dVal) < CommonSettings.DApproveLimit1 || (CommonSettings.DApproveLimit3 != 99999 && Utility.ConvI(dVal) > CommonSettings.DApproveLimit3)) {
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(37512);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
				if (TextExtensions.In(set, PublicSettings.DApproveLimit3)) {
					// 99999 is accepted for DApproveLimit3 whatever DApproveLimit2 is. Any other
					// value must be at least DApproveLimit2.
					if (Utility.ConvI(dVal) != 99999 && Utility.ConvI(dVal) < CommonSettings.DApproveLimit2) {
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(37513);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}

				// This and the next three calendar-number settings may not exceed the calendar
				// count in AppGlobals.NN.CaleCnt.
				if (TextExtensions.In(set, PublicSettings.OffdayCaleNo)) {
					if (Utility.ConvI(dVal) > AppGlobals.NN.CaleCnt) {
						ret = false;
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(46421);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
				if (TextExtensions.In(set, PublicSettings.PickSakuseiCaleN)) {
					if (Utility.ConvI(dVal) > AppGlobals.NN.CaleCnt) {
						ret = false;
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(46422);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
				if (TextExtensions.In(set, PublicSettings.PickSakuseiCaleNJPick)) {
					if (Utility.ConvI(dVal) > AppGlobals.NN.CaleCnt) {
						ret = false;
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(46423);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
				if (TextExtensions.In(set, PublicSettings.ShukkaDenpCaleN)) {
					if (Utility.ConvI(dVal) > AppGlobals.NN.CaleCnt) {
						ret = false;
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(46424);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
				// ConvD reads the value as a number, and any negative file-size limit is rejected.
				if (TextExtensions.In(set, PublicSettings.Maxtempfilesize)) {
					if (Utility.ConvD(dVal) < 0) {
						ret = false;
						ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + "\r\n" + MessageTranslator.TransMsg(43649/*"マイナスの設定は出来ません"*/);
						Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
						return false;
					}
				}
			}
		}

		// A type error turns the cell yellow. The generic message is written only when the
		// validator or CheckInputValOther has not already put one in ErrStrArray[0].
		if (ErrType) {
			if (TextExtensions.isNull(ErrStrArray[0])) {
				ErrStrArray[0] = "\r\n\r\n●" + MessageTranslator.TransMsg(29099) + "\r\n   " + MessageTranslator.TransMsg(29100) + "\r\n   " + MessageTranslator.TransMsg(33975/*"数値または制約の範囲の数値を設定して下さい"*/);
			}
			Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Yellow;
			ret = false;
		} else {
			// A yellow cell left from an earlier failed check goes back to the normal color once
			// the type is valid.
			if (Rows[dRowIndex].Cells[ValCol].Style.BackColor == Color.Yellow) {
				Rows[dRowIndex].Cells[ValCol].Style.BackColor = AppGlobals.NoFixReadWriteColor;
			}
		}
		// This runs after the type coloring, so a value with both a type error and a range error
		// ends up red.
		if (ErrMin || ErrMax) {
			if (TextExtensions.isNull(ErrStrArray[1])) {
				ErrStrArray[1] = "\r\n\r\n●" + MessageTranslator.TransMsg(29102/*"エラー内容は次のとおりです"*/) + $"\r\n   {MessageTranslator.TransMsg(29103)}\r\n   {MessageTranslator.TransMsg(33975/*"数値または制約の範囲の数値を設定して下さい"*/)}\r\n   " + $"({MessageTranslator.TransMsg(29105/*"＊これ以上の値は登録できません"*/)})";
			}
			Rows[dRowIndex].Cells[ValCol].Style.BackColor = Color.Red;
			ret = false;
		} else {
			if (Rows[dRowIndex].Cells[ValCol].Style.BackColor == Color.Red) {
				Rows[dRowIndex].Cells[ValCol].Style.BackColor = AppGlobals.NoFixReadWriteColor;
			}
		}
		return ret;
	}

	/// <summary>
	/// Saves every flagged row for user or group PubName. PubUserName is switched to PubName for
	/// the whole loop and restored in finally, so the ConfigItem values read during the save belong to
	/// PubName. Rows that fail validation keep their flag and are retried on the next save; the
	/// errors gathered are shown once at the end.
	/// </summary>
	public void UpdateRows(string PubName) {
		string PubUser = ConfigManager.PubUserName;
		string[] ErrStrArray = new string[2];
		bool IsRePaint = false;
		bool Teigi = false;
		try {
			if (modifiedFlags.Count <= 0) {
				return;
			}
			ConfigManager.PubUserName = PubName;
			object s = null;
			for (int i = 0; i < modifiedFlags.Count; i++) {
				// Only flagged rows with a Tag are saved. A row left out of this block, or skipped
				// below by continue or break, keeps its flag and is tried again on the next save.
				if (modifiedFlags[i] && Rows[i].Tag != null) {
					if (Rows[i].Tag is string) {
						string nm = Rows[i].Tag.ToString();
						// String-tagged "OPROprm" rows are written as text for PubName without any
						// check.
						ConfigStore.SetTxt(PubName, "OPROprm", nm, "NONE", GetGridStr(ValCol, i, true), AppGlobals.AttribType.pub);
					} else {
						ConfigItem set = (ConfigItem)Rows[i].Tag;
						DialogButton OKCancel = DialogButton.Yes;
						// When a non-sys setting is saved for the group, or for another user while
						// the user has no group, and MyUserID already has a personal value, the
						// user is asked what to do.
						if (set.Attribute != AlneNix.AppGlobals.AttribType.sys) {
							if (PubName == AppGlobals.MyGroupID || (TextExtensions.isNull(AppGlobals.MyGroupID) && PubName != AppGlobals.MyUserID)) {
								if (SetteiLogic.ExistsSQL($"select * from {AppGlobals.ContTbl} where  " + ConfigStore.MakeGetWhere(AppGlobals.MyUserID, set.Section, set.Entry, set.CKey, set.Attribute, false))) {
									OKCancel = Utility.MsgBtns(MessageTranslator.TransMsg(35657/*既に個人設定が登録されています。*/) + "\r\n" + MessageTranslator.TransMsg(35658/*個人設定は適用されません。*/) + "\r\n" + MessageTranslator.TransMsg(35659/*個人設定された値を設定するには、個人設定を解除して下さい。*/), new DialogButton[] { DialogButton.Jikkou, DialogButton.Yes, DialogButton.No, DialogButton.Cancel }, null);
									// Cancel stops the loop, so this row and all later rows keep
									// their flags. No skips only this row.
									if (OKCancel == DialogButton.Cancel) {
										break;
									} else if (OKCancel == DialogButton.No) {
										continue;
									}
								}
							}
						}
						s = GetGridVal(ValCol, i);
						// For settings in CanEmptySetteiList an empty cell is saved as "" instead
						// of deleting the value.
						if (s == null && CanEmptySetteiList.Contains(set.Name)) {
							s = "";
						}

						if (s == null || s.ToString() == AppGlobals.cMiteigi) {
							//;未設定なら
							if (set.Name == PublicSettings.OracleFecthSize.Name) {
								// Clearing OracleFecthSize also resets the global fetch size to 0
								// and saves it to the FF settings.
								AppGlobals.OracleFecthSize = 0;
								AppGlobals.FF.OracleFecthSize = AppGlobals.OracleFecthSize;
								AppGlobals.FF.Save();
							}

							set.Delete(PubName);
							// Jikkou also deletes the user's personal value, so the group value
							// takes effect for them.
							if (OKCancel == DialogButton.Jikkou) {
								set.Delete(AppGlobals.MyUserID);//;個人設定値を削除して会社設定を有効にする
							}
							object DefVal2 = "";
							if (set.DefVal is string) {
								DefVal2 = Utility.ConvS(set.DefVal, false);
							}
							SetteiLogic.TriggerSettei(set.Title, false, (string)DefVal2);
						} else if (s != null) {
							//;未設定以外のとき
							if (set.DefVal is string) {
								// The displayed text is checked before saving. A failure skips the
								// row and leaves its message in ErrStrArray for the summary at the
								// end.
								if (!CheckInputVal(base[ValCol, i].FormattedValue, i, ref ErrStrArray)) {
									continue;
								}
								if (OKCancel == DialogButton.Jikkou) {
									set.SetVal(AppGlobals.MyUserID, GetGridStr(ValCol, i, true));
								}
								set.SetVal(PubName, GetGridStr(ValCol, i, true));
								SetteiLogic.TriggerSettei(set.Title, false, set.TxtVal);
								// A CalendarRange change is taken back if another user is working
								// or if not all forms close. The cell and CommonSettings get back
								// AppGlobals.CalendarRange, which overwrites the value just set.
								if ((set.Name == PublicSettings.CalendarRange.Name)) {
									Teigi = Utility.ExistAnotherUser(true, $"[{set.Title}] {MessageTranslator.TransMsg(12506)}", false);
									if (!Teigi) {
										Teigi = !StaticLoader.MainLibrary.CloseAllFormEx((ISettingsForm)this.FindForm(), true, true, true);
									}
									if (Teigi) {
										DataGridViewComboBoxCell mycnt_cmb = (DataGridViewComboBoxCell)base[ValCol, i];
										mycnt_cmb.Items.Insert(0, AppGlobals.CalendarRange);
										mycnt_cmb.Value = AppGlobals.CalendarRange;
										CommonSettings.CalendarRange = AppGlobals.CalendarRange;
									} else {
										//;検索編集カレンダー連動日付範囲
										AppGlobals.CalendarRange = CommonSettings.CalendarRange;
										AppGlobals.Cale2SeikRead = false;
									}
								}
								// PGntCrtRange is taken back only when another user is working. No
								// forms are closed for it.
								if ((set.Name == PublicSettings.PGntCrtRange.Name)) {
									Teigi = Utility.ExistAnotherUser(true, $"[{set.Title}] {MessageTranslator.TransMsg(12506)}", false);
									if (Teigi) {
										DataGridViewComboBoxCell mycnt_cmb = (DataGridViewComboBoxCell)base[ValCol, i];
										mycnt_cmb.Items.Insert(0, AppGlobals.PGntCrtRange);
										mycnt_cmb.Value = AppGlobals.PGntCrtRange;
										CommonSettings.PGntCrtRange = AppGlobals.PGntCrtRange;
									} else {
										//;プログラム編集カレンダー連動日付範囲
										AppGlobals.PGntCrtRange = CommonSettings.PGntCrtRange;
										AppGlobals.Cale2SeikRead = false;
									}
								}
								// A language change is copied into ServiceConfig and saved, but
								// only if the user agrees in the dialog.
								if ((set.Name == PublicSettings.MyLanguage.Name) && ServiceConfig.MyLanguage != set._TxtVal(PubName)) {
									if (AppGlobals.UL.MsgDlg(MessageTranslator.TransMsg(36184) + "\r\n" + MessageTranslator.TransMsg(36185) + ServiceConfig.MyLanguage + MessageTranslator.TransMsg(36186) + ServiceConfig.GetConfigPath() + " )", null)) {
										ServiceConfig.MyLanguage = set._TxtVal(PubName);
										AppGlobals.FF.Save();
									}
								}
								// Shows a notice when the new DefaultAllBumo text differs from the
								// current-value column.
								if (set.Name == PublicSettings.DefaultAllBumo.Name && GetGridStr(ValCol, i, true) != GetGridStr(NowCol, i, true)) {
									Utility.MsgS(MessageTranslator.TransMsg(41968), null, null);
								}
								if ((set.Name == PublicSettings.DefaultBumo.Name)) {
									AppGlobals.cDefBumo = CommonSettings.DefaultBumo;
								}
								if ((set.Name == PublicSettings.DefProjBumo.Name)) {
									AppGlobals.cProjBumo = CommonSettings.DefProjBumo;
								}

							} else if (set.DefVal is int) {
								if ((set.ddList != null)) {
									for (int j = 0; j < set.ddList.Count; j++) {
										// The position of the matching list item is stored: cell
										// text equal to ddList[2] stores 2, the same index
										// WriteLine reads back.
										if (set.ddList[j] == GetGridStr(ValCol, i, true)) {
											if (OKCancel == DialogButton.Jikkou) {
												set.SetVal(AppGlobals.MyUserID, j);
											}
											set.SetVal(PubName, j);
											break;
										}
									}
								} else if ((set.ddDict != null)) {
									foreach (KeyValuePair<object, string> kv in set.ddDict) {
										// The key of the first dictionary entry whose value equals
										// the cell text is stored.
										if (kv.Value == GetGridStr(ValCol, i, true)) {
											if (OKCancel == DialogButton.Jikkou) {
												set.SetVal(AppGlobals.MyUserID, kv.Key);
											}
											set.SetVal(PubName, kv.Key);
											break;
										}
									}
									if (TextExtensions.In(set, PublicSettings.DoLogWriteSlip, PublicSettings.DoLogWriteHiki, PublicSettings.DoLogWriteHAct, PublicSettings.DoLogWriteSAct, PublicSettings.DoLogWriteRece, PublicSettings.DoLogWriteRAct, PublicSettings.DoLogWritePAct, PublicSettings.DoLogWriteHead, PublicSettings.DoLogWriteItem, PublicSettings.DoLogWriteJika, PublicSettings.DoLogWriteSect, PublicSettings.DoLogWriteWMan, PublicSettings.DoLogWritePrts, PublicSettings.DoLogWriteCurr, PublicSettings.DoLogWriteTank, PublicSettings.DoLogWriteBunk, PublicSettings.DoLogWriteDivi, PublicSettings.DoLogWriteChng, PublicSettings.DoLogWriteKout, PublicSettings.DoLogWriteCale, PublicSettings.DoLogWriteCust, PublicSettings.DoLogWriteBaik, PublicSettings.DoLogWriteTeik, PublicSettings.DoLogWriteWork, PublicSettings.DoLogWriteZaik)) {
										// For the log-write settings the trigger receives whether
										// the new IntVal equals 2.
										SetteiLogic.TriggerSettei(set.Title, set.IntVal == 2, "");
									}
								} else {
									if (!CheckInputVal(base[ValCol, i].FormattedValue, i, ref ErrStrArray)) {
										continue;
									}
									if (OKCancel == DialogButton.Jikkou) {
										set.SetVal(AppGlobals.MyUserID, GetGridInt(ValCol, i));
									}
									set.SetVal(PubName, GetGridInt(ValCol, i));
									// Changing Maxb moves CalendarRange's future days by the
									// change. With past 10, future 400 and Maxb going from 365 to
									// 400, it becomes "10, 435".
									if (set.Name == PublicSettings.Maxb.Name) {
										//;最大管理番号を処理
										AppGlobals.Cale2SeikRead = false;
										CommonSettings.CalendarRange = $"{Utility.ConvS(CommonSettings.CalendarRangePastDays, false)}, {Utility.ConvS(CommonSettings.CalendarRangeFutureDays + Utility.ConvI(base[ValCol, i].FormattedValue) - AppGlobals.Maxb, false)}";
										// A result of -1 restores the old Maxb and CalendarRange
										// in the cell and settings. 0 takes the typed value as the
										// global Maxb. Any other result copies the settings values
										// into the globals.
										int maxBint = StaticLoader.MainLibrary.MaxB_Changed(base[ValCol, i].FormattedValue, true);
										if (maxBint == -1) {
											DataGridViewComboBoxCell maxb = (DataGridViewComboBoxCell)base[ValCol, i];
											maxb.Items.Insert(0, AppGlobals.Maxb);
											maxb.Value = AppGlobals.Maxb;
											CommonSettings.Maxb = AppGlobals.Maxb;
											CommonSettings.CalendarRange = AppGlobals.CalendarRange;
										} else if (maxBint == 0) {
											AppGlobals.Maxb = Utility.ConvI(base[ValCol, i].FormattedValue);
										} else {
											AppGlobals.Maxb = CommonSettings.Maxb;
											AppGlobals.CalendarRange = CommonSettings.CalendarRange;
										}
									} else if (set.Name == PublicSettings.CommandTimeout.Name) {
										//;コマンドタイムアウトを処理
										AppGlobals.CommandTimeout = Utility.ConvI(set.Value);
									} else if (set.Name == PublicSettings.ConnectionTimeout.Name) {
										//;接続タイムアウトを処理
										AppGlobals.ConnectionTimeout = Utility.ConvI(set.Value);
										// The connection timeout goes to both connections in FF,
										// and FF is saved only when the value has changed.
										if (AppGlobals.FF.DataConn.ConnectionTimeout != AppGlobals.ConnectionTimeout) {
											AppGlobals.FF.DataConn.ConnectionTimeout = AppGlobals.ConnectionTimeout;
											AppGlobals.FF.MngeConn.ConnectionTimeout = AppGlobals.ConnectionTimeout;
											AppGlobals.FF.Save();
										}
									} else if (set.Name == PublicSettings.OracleFecthSize.Name) {
										//;データ取得サイズを処理
										AppGlobals.OracleFecthSize = Utility.ConvI(set.Value);
										if (AppGlobals.FF.OracleFecthSize != AppGlobals.OracleFecthSize) {
											AppGlobals.FF.OracleFecthSize = AppGlobals.OracleFecthSize;
											AppGlobals.FF.Save();
										}
									}

								}

							} else if (set.DefVal is decimal) {
								if (!CheckInputVal(base[ValCol, i].FormattedValue, i, ref ErrStrArray)) {
									continue;
								}
								if (OKCancel == DialogButton.Jikkou) {
									set.SetVal(AppGlobals.MyUserID, GetGridDcm(ValCol, i));
								}
								set.SetVal(PubName, GetGridDcm(ValCol, i));

							} else if (set.DefVal is bool) {
								// Any text other than "ON", including cMiteigi, stores false.
								if (GetGridStr(ValCol, i, true) == "ON") {
									//;ON だったら dBool はTrue、ただしDBのデータは"1"(True)にするのでこうする
									//;ON をTrueにしないでONにすると"ON"と入る
									set.SetVal(PubName, true);
									if (OKCancel == DialogButton.Jikkou) {
										set.SetVal(AppGlobals.MyUserID, true);
									}
									if (set.Name == PublicSettings.SetSameItemSamePriceOnReCalc.Name) {
										// Turning this setting on while JituTankaH is 2 or 3
										// switches SokoHanei off and tells the user.
										if (TextExtensions.In(CommonSettings.JituTankaH, 2, 3) && CommonSettings.SokoHanei) {
											CommonSettings.SokoHanei = false;
											Utility.MsgS(Utility.MakeSetteiMsg(MessageTranslator.TransMsg(36936), PublicSettings.SokoHanei, true, true), null, null);
										}
									}

								} else {
									set.SetVal(PubName, false);
									if (OKCancel == DialogButton.Jikkou) {
										set.SetVal(AppGlobals.MyUserID, false);
									}
								}
							} else {
								//;日付け
								if (!CheckInputVal(base[ValCol, i].FormattedValue, i, ref ErrStrArray)) {
									// Settings that are not string, int, decimal or bool are read
									// with GetGridDbl.
									continue;
								}
								if (OKCancel == DialogButton.Jikkou) {
									set.SetVal(AppGlobals.MyUserID, GetGridDbl(ValCol, i));
								}
								set.SetVal(PubName, GetGridDbl(ValCol, i));
								// DefDate uses the same take-back rule as CalendarRange, falling
								// back to DefDate_Org. When kept, today's date is read again and
								// the calendar is marked for a fresh read.
								if (set.Name == PublicSettings.DefDate.Name) {
									Teigi = Utility.ExistAnotherUser(true, $"[{set.Title}] {MessageTranslator.TransMsg(12506)}", false);
									if (!Teigi) {
										Teigi = !StaticLoader.MainLibrary.CloseAllFormEx((ISettingsForm)this.FindForm(), true, true, true);
									}
									if (Teigi) {
										DataGridViewComboBoxCell defdate = (DataGridViewComboBoxCell)base[ValCol, i];
										defdate.Items.Insert(0, AppGlobals.DefDate_Org);
										defdate.Value = AppGlobals.DefDate_Org;
										CommonSettings.DefDate = AppGlobals.DefDate_Org;
									} else {
										AppGlobals.LL.TodaySet("");//;取り直し
										AppGlobals.DefDate_Org = CommonSettings.DefDate;
										AppGlobals.Cale2SeikRead = false;
									}
								}
							}
						}
						//;定義再読込が必要な設定か確認
						//;※現在定義再読込が必要な設定は全部小文字か大文字で"Def"が入っている
						if (TextExtensions.Pos(set.Name.ToLower(), "def", false) >= 0) {
							IsRePaint = true;
						}
					}
					// The flag is cleared only for rows that reach this point, so rows that fail
					// validation stay flagged.
					modifiedFlags[i] = false;//;未修正クリア
				}
			}
			if ((IsRePaint)) {
				AppGlobals.Teigi.InitTables(true);
			}
			// All errors gathered across the rows are shown in one message.
			if ((TextExtensions.isNotNull(ErrStrArray[0]) || TextExtensions.isNotNull(ErrStrArray[1]))) {
				Utility.MsgS(MessageTranslator.TransMsg(29106/*"範囲外のエラーがあります。再入力して下さい。"*/) + ErrStrArray[0] + ErrStrArray[1], System.Drawing.SystemIcons.Exclamation, null);
			}
		} catch (Exception ex) {
			// An exception ends the loop, so later rows keep their flags, and the finally block
			// still restores PubUserName.
			AppGlobals.Err.Show("●", ex, 0);
		} finally {
			ConfigManager.PubUserName = PubUser;
		}
	}

	/// <summary>
	/// グリッドをクリアする
	/// </summary>
	public void ClearRows() {
		//(5)グリッドをクリアー
		Rows.Clear();
		// Clears the flags together with the rows, so the two lists keep the same length.
		modifiedFlags.Clear();//;未修正クリアー
	}

	public void Update_Clear(string PubUser, bool DoUpdate) {
		if ((DoUpdate)) {
			// Saves before clearing, because ClearRows drops the flags that UpdateRows needs.
			UpdateRows(PubUser);
		}
		ClearRows();
	}
	/// <summary>
	/// Adds pf's own settings first and then visits each child function depth-first. A child is
	/// visited only if the user has some permission on it and it is visible for atr.
	/// </summary>
	public void WriteGrid(FuncItem pf, string PubUser, AppGlobals.AttribType atr) {
		// WriteLine needs the placeholder row, so it is turned on for the whole walk and removed
		// at the end.
		this.AllowUserToAddRows = true;
		if (pf.ChildFuncs.Count > 0) {
			FuncGroup set = PublicSettings.GetFunc_Sets(pf);
			if (set != null) {
				foreach (ConfigItem set_sub in set.Items) {
					// TranIntfSenyou is listed only in the private view.
					if ((atr == AppGlobals.AttribType.prv || set_sub != PublicSettings.TranIntfSenyou)) {
						if (FuncVisibility.HyoujiSetByAtr(set_sub, PubUser, atr)) {
							WriteLine(set: set_sub);
						}
					}
				}
			}
			// The recursive call switches AllowUserToAddRows off when it returns. The parent's
			// next WriteLine then finds no placeholder row.
			foreach (FuncItem func in pf.ChildFuncs) {
				if (Permissions.MyKengen(func) != AlneNix.TKengen.None && FuncVisibility.HyoujiFuncByAtr(func, atr)) {
					WriteGrid(func, PubUser, atr);
				}
			}
		} else {
			FuncGroup set = PublicSettings.GetFunc_Sets(pf);
			if (set != null) {
				foreach (ConfigItem set_sub in set.Items) {
					if ((atr == AppGlobals.AttribType.prv || set_sub != PublicSettings.TranIntfSenyou)) {
						if (FuncVisibility.HyoujiSetByAtr(set_sub, PubUser, atr)) {
							WriteLine(set: set_sub);
						}
					}
				}
			}
		}
		this.AllowUserToAddRows = false;
		this.CurrentCell = null;
	}
	/// <summary>
	/// グリッドを更新・クリアしてから、指定機能の設定を書き込む
	/// </summary>
	public void WriteGridAll(FuncItem fc, string PubUser, AppGlobals.AttribType atr, bool DoUpdate) {
		try {
			if ((this.PublicSettings == null)) {
				this.PublicSettings = AppGlobals.PP;
			};
			// The grid is built before the DB tool's Load makes the permission manager.
			if ((this.Permissions == null)) {
				this.Permissions = AppGlobals.RR;
			};
			this.Update_Clear(PubUser, DoUpdate);
			// currentFunc is set only after the old rows are saved and cleared.
			currentFunc = fc;
			this.WriteGrid(fc, PubUser, atr);
		} catch (Exception ex) {
			AppGlobals.Err.Show("●", ex, 0);
		}
	}
	/// <summary>
	/// Saves pending edits by default before rewriting the grid.
	/// </summary>
	public void WriteGridAll(FuncItem fc, string PubUser, AppGlobals.AttribType atr) {
		this.WriteGridAll(fc, PubUser, atr, true);
	}
	/// <summary>
	/// コンボボックスの編集機能を利用している時呼び出される
	/// </summary>
	void dataGridView1_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e) {
		if ((e.Control is System.Windows.Forms.DataGridViewComboBoxEditingControl)) {
			// "ComboBox" is the name given to the value column in ComboBoxColumn_Add. Only that
			// column's editor is adjusted here.
			if ((this.CurrentCell.OwningColumn.Name == "ComboBox")) {
				System.Windows.Forms.DataGridViewComboBoxEditingControl cmb = (System.Windows.Forms.DataGridViewComboBoxEditingControl)e.Control;
				// Only cells that are not Standard, meaning free-text rows, get an editable
				// DropDown. List rows stay pick-only.
				if (((System.Windows.Forms.DataGridViewComboBoxCell)CurrentCell).FlatStyle != System.Windows.Forms.FlatStyle.Standard) {
					//;リストの編集
					cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
					// Mono readies the list for typing before this handler, so under the new style a typed value went in front of the old text.
					if (Type.GetType("Mono.Runtime") != null) cmb.SelectAll();
				}
				//;ドロップダウンリストの幅を自動サイズ変更
				editingCombo = (System.Windows.Forms.DataGridViewComboBoxEditingControl)e.Control;
				System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
				int sizeI = 0;
				int maxWidth = OrgDDWidth;
				// Widens the list to the widest item plus 5. With OrgDDWidth 200 and items
				// measuring 150 and 260, it becomes 265.
				foreach (var item in cmb.Items) { //;一番要素が長いテキストの長さを調べて、DropDownの幅を変更する
					label1.Text = Utility.ConvS(item, false);
					sizeI = Utility.TextWidth(label1);
					if (sizeI > maxWidth) {
						maxWidth = sizeI + 5;
					}
				}
				((System.Windows.Forms.DataGridViewComboBoxColumn)Columns["ComboBox"]).DropDownWidth = maxWidth;
				//;イベントの追加
				editingCombo.SelectedIndexChanged -= On_dataGridViewComboBox_SelectedIndexChanged;
				// Removing the handler first keeps it from being attached twice when the same
				// control is reused for another cell.
				editingCombo.SelectedIndexChanged += On_dataGridViewComboBox_SelectedIndexChanged;
				//;背景色変更
				e.CellStyle.BackColor = this.DefaultCellStyle.BackColor;
			}
		} else if ((e.Control is System.Windows.Forms.DataGridViewTextBoxEditingControl)) {
			((System.Windows.Forms.TextBoxBase)e.Control).ReadOnly = true;
		}
	}

	//;編集の確定
	void dataGridView1_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e) {
		//;リストの書き込み
		if ((base.Columns[e.ColumnIndex].Name == "ComboBox" && base.Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewComboBoxColumn)) {
			// Only free-text cells are checked and rebuilt here. A failed check only warns.
			System.Windows.Forms.DataGridViewComboBoxCell c = (System.Windows.Forms.DataGridViewComboBoxCell)base[e.ColumnIndex, e.RowIndex];
			if (c.FlatStyle != System.Windows.Forms.FlatStyle.Standard) {
				//;リストの編集
				String[] ErrStrArray = new string[2];
				if (!CheckInputVal(e.FormattedValue, e.RowIndex, ref ErrStrArray)) {
					Utility.MsgS(MessageTranslator.TransMsg(29107/*"設定値をエラーの項目名で指定してOKボタンで登録して下さい。"*/) + ErrStrArray[0] + ErrStrArray[1], System.Drawing.SystemIcons.Exclamation, null);
				}
				// Typed text becomes the only list item, followed by the "undefined" marker, so
				// the cell keeps a legal value. A failed check only warns; the value is still
				// accepted and is checked again on save.
				// .NET re-texts the open list when the items change, which counts a typed value as a change; Mono's list does not follow.
				if (Type.GetType("Mono.Runtime") != null && editingCombo != null && !Equals(c.FormattedValue, e.FormattedValue)) On_dataGridViewComboBox_SelectedIndexChanged(sender, e);
				c.Items.Insert(0, e.FormattedValue);
				c.Value = e.FormattedValue;
				// Removes index 1 until only the typed value is left. From ["abc", cMiteigi],
				// typing "xyz" gives ["xyz","abc",cMiteigi], then ["xyz"], then ["xyz",cMiteigi].
				while (c.Items.Count >= 2) {
					c.Items.RemoveAt(1);
				}
				if (!c.Items.Contains(AppGlobals.cMiteigi)) {
					c.Items.Add(AppGlobals.cMiteigi);
				}
			}
		}
	}

	//;FormResize時　Form自体の表示領域が変更となった場合Fitするように再計測する
	public void WidthSet() {
		// The sum includes the description column, so adding the difference makes all columns
		// together two pixels narrower than the client area.
		try {
			//;説明の幅を自動で調整する
			//;全ての列の幅の合計を計測
			if ((ColumnCount > 0)) {
				int allwidth = RowHeadersWidth;
				for (int i = 0; i < ColumnCount; i++) {
					allwidth += Columns[i].Width;
				}
				//;DataGridView全体と列の幅の合計の差分を計算し、それを説明列の幅に加えて差分をなくす
				Columns[SetumeiCol].Width += this.ClientSize.Width - allwidth - 2;
				// The description column never gets narrower than the label column.
				if (Columns[SetumeiCol].Width < Columns[0].Width) {
					Columns[SetumeiCol].Width = Columns[0].Width;
				}
			}
		} catch (Exception ex) {
			AppGlobals.Err.Show(MessageTranslator.TransMsg(29108/*"列の計算をすることができません。"*/), ex, 0);
		}
	}

	void dataGridView1_SizeChanged(object sender, System.EventArgs e) {
		WidthSet();
	}

	void dataGridView1_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
		// Unhooks the selection handler, so a later reuse of the control does not flag the wrong
		// row.
		if (editingCombo != null) {
			editingCombo.SelectedIndexChanged -= On_dataGridViewComboBox_SelectedIndexChanged;
			editingCombo = null;
		}
	}
	/// <summary>
	/// Flags the current row by CurrentRow.Index, so it must run while the edited row is current.
	/// The owning form must implement ISettingsForm for the ViewStyle and NaijiStatus rows.
	/// </summary>
	public void On_dataGridViewComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
		if (!this.HenkouMada) {
			modifiedFlags[CurrentRow.Index] = true;
			this.HenkouAri = true;
			this.HenkouNasi = false;
			if (CurrentRow.Tag is ConfigItem && (ConfigItem)CurrentRow.Tag == PublicSettings.ViewStyle) {
				((ISettingsForm)this.FindForm()).ViewStyleHenkouAri = true;
			}
			if (CurrentRow.Tag is ConfigItem && (ConfigItem)CurrentRow.Tag == PublicSettings.NaijiStatus) {
				((ISettingsForm)this.FindForm()).NaijiStatusHenkouAri = true;
			}
			;
		}
	}
	/// <summary>
	/// 列幅を保存してから、使用中のリソースを解放する
	/// </summary>
	protected override void Dispose(bool disposing) {
		// Joins all widths with commas, in the same order GridInitialize reads them. Widths 200
		// and 120 build ",200,120", and removing the first character gives "200,120".
		if (ColumnCount > 0) {
			string buf = "";
			for (int i = 0; i < ColumnCount; i++) {
				buf = buf + "," + Columns[i].Width.ToString();
			}
			buf = buf.Remove(0, 1);
			// In the DB tool the widths are saved only once the configuration table has been
			// created.
			if (AppGlobals.Iam != AppGlobals.cDbTool || AppGlobals.Teigi.Cont.IsCreated) {
				ConfigStore.SetTxt(AppGlobals.MyUserID, formName, gridName, settingKey, buf, AppGlobals.AttribType.prv);
			}
		}
		// EndTrans runs whether or not columns exist.
		ConfigStore.EndTrans("TPPGrid");
		if ((disposing && (components != null))) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#region フォーム デザイナー

	/// <summary>
	/// デザイナー サポートに必要なメソッドです。
	/// </summary>
	private void InitializeComponent() {
		((System.ComponentModel.ISupportInitialize)this).BeginInit();
		this.SuspendLayout();
		this.RowTemplate.Height = 21;
		this.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridView1_CellEndEdit);
		this.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(dataGridView1_CellValidating);
		this.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(dataGridView1_EditingControlShowing);
		this.SizeChanged += new System.EventHandler(dataGridView1_SizeChanged);
		((System.ComponentModel.ISupportInitialize)this).EndInit();
		this.ResumeLayout(false);

	}

	/// <summary>
	///グリッドビューにコンボボックスを追加する
	/// </summary>
	/// <param name="HederText"></param>
	/// <param name="Width"></param>
	void ComboBoxColumn_Add(string HederText, int Width) {
		// Builds the value column. Every cell starts Flat, so it takes typed text until WriteLine
		// sets a list row to Standard.
		DataGridViewComboBoxColumn dataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
		dataGridViewComboBoxColumn.Name = "ComboBox";
		dataGridViewComboBoxColumn.HeaderText = HederText; //;見出し
		dataGridViewComboBoxColumn.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewComboBoxColumn.FlatStyle = FlatStyle.Flat; //；見た目の表示
		// Mono does not hand the column's style on to its cells: the template gets it, so a row not
		// built from a fixed list takes typed text (the rows from a list set Standard).
		((DataGridViewComboBoxCell)dataGridViewComboBoxColumn.CellTemplate).FlatStyle = FlatStyle.Flat;
		dataGridViewComboBoxColumn.Width = Width; //;列の幅
		dataGridViewComboBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable; //;並び替え無効。
		dataGridViewComboBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		dataGridViewComboBoxColumn.DropDownWidth = OrgDDWidth;
		// This alignment replaces the MiddleLeft set two lines above, so values sit at the top
		// left of tall rows.
		dataGridViewComboBoxColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
		base.Columns.Add(dataGridViewComboBoxColumn);
	}

	/// <summary>
	///グリッドビューにテキストボックスを追加する
	/// </summary>
	/// <param name="HederText"></param>
	/// <param name="Width"></param>
	void TextBoxColumn_Add(string HederText, int Width) {
		// Builds a display-only column. EditingControlShowing makes its text editor read-only.
		DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
		dataGridViewTextBoxColumn.HeaderText = HederText; //;見出し
		dataGridViewTextBoxColumn.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewTextBoxColumn.Width = Width; //;列の幅
		dataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable; //;並び替え無効。
		dataGridViewTextBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		// TopLeft replaces the MiddleLeft set just above, so wrapped text lines up with the top of
		// the row.
		dataGridViewTextBoxColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
		base.Columns.Add(dataGridViewTextBoxColumn);
	}
	#endregion
}

}

/*
 * Checks the order-entry database for rows whose codes have no row in a master table, then lists
 * them in the log or deletes them; it also runs several quantity checks and recalculates
 * consumption tax. The hub panel dPnlChk holds entry buttons that open sub-panels: a four-tab
 * master check (parent item, item, section, customer), an allocation check, a shipment-history
 * check and a tax panel. Display handlers call the per-table *DispData methods, which count
 * matching rows in SQL and pass each row to WriteLog. Delete handlers build a comma-separated
 * table list for DelData. A run that logs hits closes the form and opens the log view.
 */
namespace OrderEntry {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using AlneNix;

	/// <summary>
	/// 環境データを分析するクラス
	/// </summary>
	public class EnvDataCheckForm : BaseDockForm {
		/// <summary>
		/// 一意のインスタンスを保持するフィールド
		/// </summary> 
		public static EnvDataCheckForm Instance;

		private System.ComponentModel.IContainer components;
		public Label label1;
		private MacroButton2 BtnSActRirekiChk;
		private MacroButton2 BtnSeikHikiCheck;
		private MacroButton2 BtnHikiChk;
		private MacroButton2 BtnZaikCheck;
		private MacroButton2 BtnMasterCheck;
		/// <summary>
		/// Master-check sub-panel holding the four tabs; HandleMasterCheck_Click opens it from
		/// BtnMasterCheck.
		/// </summary>
		public TransactionPanel dPnlMasterCheck;
		private TabControl tabControl7;
		private TabPage tabPage1;
		private MacroButton2 BtnDoCheckDelHead;
		private MacroButton2 BtnDoCheckDispHead;
		private MacroButton2 BtnAllCancelHead;
		private MacroButton2 BtnAllSelectHead;
		/// <summary>
		/// Parent-item tab checkboxes, all checked by default. The Head display and delete handlers
		/// read them one by one to pick the tables to scan. Slip, Rece and Hiki each add a second
		/// companion table.
		/// </summary>
		private BindingCheckBox cBxHeadChkSlip;
		private BindingCheckBox cBxHeadChkRece;
		private BindingCheckBox cBxHeadChkHiki;
		private BindingCheckBox cBxHeadChkKJob;
		private BindingCheckBox cBxHeadChkSeib;
		private BindingCheckBox cBxHeadChkSeik;
		private BindingCheckBox cBxHeadChkDivi;
		private BindingCheckBox cBxHeadChkTank;
		private BindingCheckBox cBxHeadChkChng;
		private BindingCheckBox cBxHeadChkBaik;
		private BindingCheckBox cBxHeadChkBunk;
		private BindingCheckBox cBxHeadChkJika;
		private BindingCheckBox cBxHeadChkKout;
		private BindingCheckBox cBxHeadChkZaik;
		private BindingCheckBox cBxHeadChkPrts;
		private BindingCheckBox cBxHeadChkItem;
		private Label label2;
		private TabPage tabPage2;
		private MacroButton2 BtnDoCheckDelItem;
		private MacroButton2 BtnDoCheckDispItem;
		private MacroButton2 BtnAllCancelItem;
		private MacroButton2 BtnAllSelectItem;
		/// <summary>
		/// Item tab checkboxes, read by the Item display and delete handlers; Slip and Hiki also
		/// pull in SAct and HAct.
		/// </summary>
		private BindingCheckBox cBxItemChkSlip;
		private BindingCheckBox cBxItemChkHiki;
		private BindingCheckBox cBxItemChkKJob;
		private BindingCheckBox cBxItemChkSeib;
		private BindingCheckBox cBxItemChkSeik;
		private BindingCheckBox cBxItemChkDivi;
		private BindingCheckBox cBxItemChkPrts;
		private BindingCheckBox cBxItemChkHead;
		private Label label3;
		private TabPage tabPage3;
		private MacroButton2 BtnDoCheckDelBumo;
		private MacroButton2 BtnDoCheckDispBumo;
		private MacroButton2 BtnAllCancelBumo;
		private MacroButton2 BtnAllSelectBumo;
		/// <summary>
		/// Section tab checkboxes, read by the Bumo handlers; the table each one adds decides which
		/// section-coded columns SectDispData and DelData test.
		/// </summary>
		private BindingCheckBox cBxBumoChkSlip;
		private BindingCheckBox cBxBumoChkHiki;
		private BindingCheckBox cBxBumoChkKJob;
		private BindingCheckBox cBxBumoChkSeib;
		private BindingCheckBox cBxBumoChkDivi;
		private BindingCheckBox cBxBumoChkTank;
		private BindingCheckBox cBxBumoChkWork;
		private BindingCheckBox cBxBumoChkSeik;
		private BindingCheckBox cBxBumoChkBunk;
		private BindingCheckBox cBxBumoChkJika;
		private BindingCheckBox cBxBumoChkKout;
		private BindingCheckBox cBxBumoChkZaik;
		private BindingCheckBox cBxBumoChkPrts;
		private BindingCheckBox cBxBumoChkItem;
		private Label label4;
		private TabPage tabPage4;
		private MacroButton2 BtnDoCheckDelCust;
		private MacroButton2 BtnDoCheckDispCust;
		private MacroButton2 BtnAllCancelCust;
		private MacroButton2 BtnAllSelectCust;
		/// <summary>
		/// Customer tab checkboxes; in the display path Rece covers both the CUST and the NOUBA
		/// columns of ReceTbl and RActTbl.
		/// </summary>
		private BindingCheckBox cBxCustChkSkyu;
		private BindingCheckBox cBxCustChkRece;
		private BindingCheckBox cBxCustChkBaik;
		private Label label5;
		/// <summary>
		/// Allocation-check sub-panel. HandleLoad hooks its Do button to
		/// HandlePnlHikiChk_BtnDo_Click, and its four checkboxes choose which checks that handler
		/// runs.
		/// </summary>
		public TransactionPanel dPnlHikiChk;
		private StatusStrip statusStrip1;
		private BindingCheckBox cBxDoHikiChk;
		private BindingCheckBox cBxDoHikiClose;
		private BindingCheckBox cBxDoPrtsChk;
		private BindingCheckBox cBxDoSlipChk;
		/// <summary>
		/// Shipment-history sub-panel. HandleLoad hooks its Do button to
		/// HandlePnlSActRirekiChk_BtnDo_Click, and its two checkboxes choose the checks.
		/// </summary>
		public TransactionPanel dPnlSActRirekiChk;
		private StatusStrip statusStrip2;
		private BindingCheckBox cBxDoKariUVol_XHikiChk;
		private BindingCheckBox cBxDoJitu0TUVolChk;
		/// <summary>
		/// Hub panel with the entry buttons; every sub-panel opener passes this panel to Switch.
		/// </summary>
		public TransactionPanel dPnlChk;
		/// <summary>
		/// Tax-rate change panel; HandlePnlTaxHenkou_BtnDo_Click opens it and fills in the default
		/// tolerance.
		/// </summary>
		public TransactionPanel dPanelTaxHenkou;
		/// <summary>
		/// All six rate-change buttons share HandleBtnChngTaxOldToNew_Click, which tells them apart
		/// by comparing sender with these fields.
		/// </summary>
		private MacroButton2 BtnChngTaxNewToOld;
		private Label label6;
		private StatusStrip statusStrip3;
		private Label label9;
		private Label label8;
		private Label label7;
		private MacroButton2 BtnChngTaxOldToNew_J;
		private MacroButton2 BtnChngTaxNewToOld_J;
		private MacroButton2 BtnChngTaxOldToNew;
		private Label LblChngTaxOldToNew_J;
		private Label LblChngTaxNewToOld_J;
		private Label LblChngTaxOldToNew;
		private Label LblChngTaxNewToOld;
		private Label label13;
		/// <summary>
		/// Each rate-change button has its own start and end date boxes; ColorHelper.SetYMD19S
		/// converts them when that button is clicked.
		/// </summary>
		private TTextBox EtEDateOldToNew_J;
		private TTextBox EtSDateOldToNew_J;
		private Label label12;
		private TTextBox EtEDateNewToOld_J;
		private TTextBox EtSDateNewToOld_J;
		private Label label11;
		private TTextBox EtEDateOldToNew;
		private TTextBox EtSDateOldToNew;
		private Label label10;
		private TTextBox EtEDateNewToOld;
		private TTextBox EtSDateNewToOld;
		/// <summary>
		/// The rates are typed in percent; MakeTaxSQL divides them by 100, so 10 becomes 0.10.
		/// </summary>
		private TTextBox NEdtTaxNew;
		private TTextBox NEdtTaxOld;
		private Label label17;
		private Label label16;
		private Label label15;
		private Label label14;
		private Panel panel4;
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		public Label label18;
		private MacroButton2 BtnTaxHenkou;
		private Label label19;
		private Label label20;
		private Label label21;
		private TTextBox EtEDateOldToNew_RE;
		private TTextBox EtSDateOldToNew_RE;
		private Label label23;
		private TTextBox EtEDateOldToNew_SL;
		private TTextBox EtSDateOldToNew_SL;
		private Label LblChngTaxOldToNew_RE;
		private Label LblChngTaxOldToNew_SL;
		private Label label29;
		private Label label31;
		private MacroButton2 BtnChngTaxOldToNew_RE;
		private MacroButton2 BtnChngTaxOldToNew_SL;
		private Panel panel6;
		private Panel panel8;
		private Label label22;
		/// <summary>
		/// Tolerance for matching existing tax amounts. It is accepted only if it parses as a
		/// decimal from 0 to 1, and 0 means one unit of the smallest amount step.
		/// </summary>
		private TTextBox NEdtTaxGosa;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EnvDataCheckForm() {
			// Creates every control and wires the designer events, including Load to HandleLoad;
			// the panel Do buttons are wired later, in HandleLoad.
			this.InitializeComponent();
		}


		/// <summary>
		/// Form読み込み時処理です
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleLoad(object sender, EventArgs e) {

			//処理内容：Form読み終わってないので閉じて終了する
			//入　　力：なし
			//出　　力：なし
			//判　　断：なし
			//変数修正：無し
			if (this.CloseFormWithErr) {
				// An early return here leaves both panel Do buttons unwired for this form.
				return;
			}

			// InitializeComponent attaches no handler to the panels' Do buttons, so they are
			// hooked up here on load.
			this.dPnlHikiChk.BtnDo.Click += this.HandlePnlHikiChk_BtnDo_Click;
			this.dPnlSActRirekiChk.BtnDo.Click += this.HandlePnlSActRirekiChk_BtnDo_Click;
			this.SetHint(this.BtnTaxHenkou, MessageTranslator.TransMsg(37715));
		}


		/// <summary>
		/// マスタチェックボタンクリック時のイベントハンドラです
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleMasterCheck_Click(object sender, EventArgs e) {
			// Opens the master-check panel, passing the hub panel the same way the allocation and
			// history buttons do.
			this.dPnlMasterCheck.Switch(this.dPnlChk);
		}


		/// <summary>
		/// [指定した]タブページの全チェックボックスの状態を[指定した状態に]設定します
		/// </summary>
		/// <param name="tp">The tp.</param>
		/// <param name="sw">The sw.</param>
		public void AllCheck(TabPage tp, Boolean sw) {
			// Visits only the page's direct child controls, hidden ones included because Visible
			// is never tested. A checkbox placed inside a nested container on the page would not
			// be toggled.
			foreach (Control c in tp.Controls) {
				if (c is CheckBox) {
					((CheckBox)c).Checked = sw;
				}
			}
		}


		/// <summary>
		/// 全て選択処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllSelectHead_Click(object sender, EventArgs e) {
			// All eight select and clear handlers share AllCheck, passing their own page (tabPage1
			// to tabPage4) with true to check or false to clear.
			this.AllCheck(this.tabPage1, true);
		}

		/// <summary>
		/// 全選択解除処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllCancelHead_Click(object sender, EventArgs e) {
			this.AllCheck(this.tabPage1, false);
		}
		/// <summary>
		/// 全て選択処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllSelectItem_Click(object sender, EventArgs e) {
			this.AllCheck(this.tabPage2, true);
		}

		/// <summary>
		/// 全選択解除処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllCancelItem_Click(object sender, EventArgs e) {
			this.AllCheck(this.tabPage2, false);
		}
		/// <summary>
		/// 全て選択処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllSelectBumo_Click(object sender, EventArgs e) {
			this.AllCheck(this.tabPage3, true);
		}

		/// <summary>
		/// 全選択解除処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllCancelBumo_Click(object sender, EventArgs e) {
			this.AllCheck(this.tabPage3, false);
		}
		/// <summary>
		/// 全て選択処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllSelectCust_Click(object sender, EventArgs e) {
			this.AllCheck(this.tabPage4, true);
		}

		/// <summary>
		/// 全選択解除処理
		/// [変数修正]：無し
		/// </summary>
		/// <param name="sender">イベント発火元オブジェクト</param>
		/// <param name="e">EventArgs</param>
		private void HandleBtnAllCancelCust_Click(object sender, EventArgs e) {
			this.AllCheck(this.tabPage4, false);
		}
		/// <summary>
		/// [指定した]品目チェック用Where文を作ります
		/// </summary>
		/// <param name="Tbl">着目したテーブル名称.</param>
		public String MakeItemCheckWhereStr(String Tbl) {
			// WhereStr is the returned clause with its leading " Where ". sWhereStr is the
			// missing-item test, and ReserveStr is an extra filter that only SAct and Seik
			// receive.
			String WhereStr, sWhereStr;
			String ReserveStr = "";
			String ReserveOnlyStr = "";

			// For SAct, rows with AKUBU 'Q' are excluded from the main test (null AKUBU stays in)
			// and are picked up instead by the looser code-only test added further down.
			if (Tbl == AppStartup.SActTbl) {
				// 予約のみの場合、AKUBU='Q' がヒットしていても処理中とみなさず、削除対象とする
				ReserveStr = AppStartup.LedgerDb.NotEqOrNull(Tbl + ".AKUBU", listHelper.MojiIns("Q"));
				ReserveOnlyStr = Tbl + ".AKUBU=" + listHelper.MojiIns("Q");
			}

			// Seik rows qualify only with SKUBU from 0 to 10. A plan row with SKUBU 11 never
			// matches, so it is neither shown nor deleted.
			if (Tbl == AppStartup.SeikTbl) {
				ReserveStr = "(" + Tbl + ".SKUBU>=0 and " + Tbl + ".SKUBU<11)";
			}

			// A parts row matches when its CODE has no item row in the parts row's own section (a
			// parts BUMO of DefaultAllBumo accepts an item in any section), or when its child
			// KCODE has no item row in any section.
			if (Tbl == AppStartup.PrtsTbl) {
				//品目表にない → missing
				sWhereStr = "(not Exists(Select CODE from " + AppStartup.ItemTbl + " where CODE=" + Tbl + ".CODE and (BUMO=" + Tbl + ".BUMO or " + Tbl + ".BUMO=" + listHelper.MojiIns(DisplaySettings.DefaultAllBumo) + ")) and " + listHelper.IsNotNull(Tbl + ".CODE") + ")";
				//品目表にないKCODE → missing
				sWhereStr += "or (not Exists(Select CODE from " + AppStartup.ItemTbl + " where CODE=" + Tbl + ".KCODE))";
			}
			else if (Tbl == AppStartup.HeadTbl) {
				//品目表にない → missing
				sWhereStr = "(not Exists(Select CODE from " + AppStartup.ItemTbl + " where CODE=" + Tbl + ".CODE and BUMO=" + Tbl + ".MAINBUMO))";
			}
			else {
				//品目表にない → missing
				sWhereStr = "(not Exists(Select CODE from " + AppStartup.ItemTbl + " where CODE=" + Tbl + ".CODE and BUMO=" + Tbl + ".BUMO)";
				// Rows with a null CODE are left out, so an empty code is never reported as
				// missing.
				sWhereStr += " and " + listHelper.IsNotNull(Tbl + ".CODE");

				// The final bracket closes the one opened before "not Exists", after ReserveStr
				// has been joined in through AndPlus. The reserve filter therefore binds to the
				// whole test, e.g. for Seik: (no item with this CODE and BUMO, CODE set, SKUBU
				// 0..10).
				sWhereStr += listHelper.AndPlus(ReserveStr) + ")";
			}

			// Reserve-only SAct rows are tested against the item table by CODE alone, ignoring the
			// section.
			if (Tbl == AppStartup.SActTbl) {
				// 予約のマスタ未登録は処理中でも削除
				String OnlyReserveStr = "(not Exists(Select CODE from " + AppStartup.ItemTbl + " where CODE=" + Tbl + ".CODE)" +
										" and " + listHelper.IsNotNull(Tbl + ".CODE") + listHelper.AndPlus(ReserveOnlyStr) + ")";

				// The code-only test is OR'ed on. An AKUBU='Q' row whose CODE is absent from the
				// item table in every section therefore matches, even though the main clause
				// excludes it.
				WhereStr = " Where " + sWhereStr + " or " + OnlyReserveStr;
			}
			else {
				WhereStr = " Where " + sWhereStr;
			}

			return WhereStr;
		}



		/// <summary>
		/// [指定した]データを削除します
		/// </summary>
		/// <param name="Tbls">対象テーブル名称(カンマ区切り).</param>
		/// <param name="KeyField">対象テーブルのフィールド名称.</param>
		/// <param name="MotoTbl">元テーブル名称.</param>
		public void DelData(String Tbls, String KeyField, String MotoTbl) {

			//処理内容：[指定した]データを削除する
			//入　　力：（String）Tbls
			//出　　力：なし
			//判　　断：なし
			Int32 AllTotal = 0;
			// Count of offending rows for the current table; AllTotal sums it over every table in
			// the list.
			Int32 Total;
			String Tbl,
					SQL,
					ss,
					Fields,
					Field,
					Where = "",
					ss2 = "";
			String StrMassg,
					HokanStr;
			String HokanStr2 = "";
			String DefBumoWhere = "";
			String key;
			// Rows logged for holding a default section value, summed over all tables. When it is
			// non-zero the closing message changes and the log view opens.
			Int32 LogCount = 0;
			DataRowEditor Bxs = new DataRowEditor();

			// CutStr removes one name per pass from Tbls, so the loop ends once the list is empty.
			// Callers pass names each followed by a comma, e.g. "A,B,".
			while (TextExtensions.isNotNull(Tbls)) {

				//カットしながら対象テーブルを取得し、存在を確かめて削除する
				Tbl = ColorHelper.CutStr(ref Tbls);
				ss2 = "";
				// With HokanCheck on, HOKAN becomes one more section-coded column for the tables
				// whose field list appends HokanStr.
				if (DisplaySettings.HokanCheck) { HokanStr = ",HOKAN"; } else { HokanStr = ""; }

				// Section mode first chooses which columns hold section codes. ZaikTbl uses GENKA,
				// the four vendor-only tables use VENDOR, and unlisted tables fall back to the key
				// name. SectDispData and WriteLog hold the same map, so all three must change
				// together.
				if (KeyField == "BUMO") {
					if (Tbl == AppStartup.TankTbl || Tbl == AppStartup.BunkTbl || Tbl == AppStartup.JikaTbl || Tbl == AppStartup.WorkTbl) {
						ss = "VENDOR";
					}
					else if (Tbl == AppStartup.ItemTbl || Tbl == AppStartup.SlipTbl || Tbl == AppStartup.SActTbl) {
						ss = "BUMO,VENDOR" + HokanStr;
					}
					else if (Tbl == AppStartup.SeibTbl) {
						ss = "BUMO";
					}
					else if (Tbl == AppStartup.HikiTbl || Tbl == AppStartup.HActTbl) {
						ss = "BUMO" + HokanStr;
					}
					else if (Tbl == AppStartup.ZaikTbl) {
						ss = "GENKA" + HokanStr;
					}
					else {
						ss = KeyField;
					}

					SQL = "";
					Fields = ss;
					HokanStr2 = "";
					DefBumoWhere = "";
					// Builds one OR'ed clause per field. For ItemTbl with HokanCheck on,
					// "BUMO,VENDOR,HOKAN" gives three clauses, so a row is caught when any one of
					// its section columns has no master row.
					while (TextExtensions.isNotNull(Fields)) {
						Field = ColorHelper.CutStr(ref Fields);

						// For the parts table, a BUMO of DefaultAllBumo means any section and is
						// never reported as missing.
						if (Tbl == AppStartup.PrtsTbl && Field == "BUMO") {
							ss2 = " and " + listHelper.NotEqOrNull(Field, listHelper.MojiIns(DisplaySettings.DefaultAllBumo));
						}
						else
						{
							ss2 = "";
						}

						// The default section and the three project placeholder values are not
						// treated as missing.
						HokanStr2 = " and " + listHelper.NotInOrNull(Field, listHelper.MojiIns(DisplaySettings.DefaultBumo) + "," + listHelper.MojiInsS(DisplaySettings.DefProjBumo) + "," + listHelper.MojiInsS(DisplaySettings.DefProjVendor) + "," + listHelper.MojiInsS(DisplaySettings.DefProjHokan));
						// Collects, across all fields, the condition used after the delete step to
						// find rows that hold one of those placeholder values.
						DefBumoWhere = listHelper.BetweenOr(DefBumoWhere, Field + " in (" + listHelper.MojiIns(DisplaySettings.DefaultBumo) + "," + listHelper.MojiInsS(DisplaySettings.DefProjBumo) + "," + listHelper.MojiInsS(DisplaySettings.DefProjVendor) + "," + listHelper.MojiInsS(DisplaySettings.DefProjHokan) + ")");

						// PlusOr joins this clause to the earlier ones; each clause requires that
						// the value is absent from MotoTbl's key column and that the column is not
						// null.
						SQL = listHelper.PlusOr(SQL) + "(not Exists(Select " + KeyField + " from " + MotoTbl + " where " + KeyField + "=" + Tbl + "." + Field + ") " +
								"and " + listHelper.IsNotNull(Tbl + "." + Field) + ss2 + HokanStr2 + ")";
					}

					Where = listHelper.PlusWhere(SQL);
				}
				// Plain CODE mode matches rows whose CODE is absent from MotoTbl. Jika rows coded
				// 'ALL' are kept.
				if (KeyField == "CODE") {
					Where = " where (not Exists(Select " + KeyField + " from " + MotoTbl + " where CODE=" + Tbl + ".CODE)" +
										" and " + listHelper.IsNotNull(Tbl + ".CODE") + (Tbl == AppStartup.JikaTbl ? " and " + Tbl + ".CODE<>" + listHelper.MojiIns("ALL") : "") + ")";
				}
				// The item check takes its clause from MakeItemCheckWhereStr, which already
				// contains the Seik SKUBU range. That is why the count and delete for this mode
				// below do not append ss2.
				if (KeyField == "CODE;BUMO") {
					Where = this.MakeItemCheckWhereStr(Tbl);
				}
				// Customer mode tests only the CUST column.
				if (KeyField == "CUST") {
					Where = " where (not Exists(Select CUST from " + MotoTbl + " where CUST=" + Tbl + ".CUST)" +
										" and " + listHelper.IsNotNull(Tbl + ".CUST") + ")";
				}

				// The SKUBU 0..10 filter is appended to the generic count and delete, so Seik rows
				// outside that range are left alone.
				if (Tbl == AppStartup.SeikTbl) {
					ss2 = "(" + Tbl + ".SKUBU>=0 and " + Tbl + ".SKUBU<11)";
				}
				else {
					ss2 = "";
				}

				//部品表・取替表は子（KCODE/NEWCODE）に対しても適用する
				if ((Tbl == AppStartup.PrtsTbl || Tbl == AppStartup.ChngTbl) && KeyField == "CODE") {
					// Parts and change tables also test their child column (KCODE or NEWCODE
					// against MotoTbl). The count uses alias p, and the delete below repeats the
					// same test with the table name in place of the alias.
					if (Tbl == AppStartup.ChngTbl) {
						key = "NEWCODE";
					}
					else {
						key = "KCODE";
					}

					Total = listHelper.GetInt("Select Count( * ) From " + Tbl + " p where (" + listHelper.NotInOrNull("CODE", "(select CODE from " + MotoTbl + " where CODE=p.CODE)") + "   or " + listHelper.NotInOrNull(key, "(select CODE from " + MotoTbl + " where CODE=p." + key + ")") + ")");
				}
				else if (KeyField == "CODE;BUMO") {
					Total = listHelper.GetInt("Select Count( * ) from " + Tbl + "" + Where);
				}
				else {
					Total = listHelper.GetInt("Select Count( * ) from " + Tbl + "" + Where + listHelper.AndPlus(ss2));
				}

				// A table with no offending rows gets no prompt and no delete, and adds nothing to
				// AllTotal.
				if (Total != 0) {
					AllTotal += Total;

					//在庫表の場合は在庫が残っている品目を一覧にする
					if (Tbl == AppStartup.ZaikTbl && Bxs.GetSQL("Select CODE,HOKAN from " + Tbl + "" + Where + listHelper.AndPlus(ss2) + " and " + "( ZAIK >0 or ZAIKK>0 or ZAIKM>0 or SIKAZAIK>0 or CHAKUSHUZAIK >0 ) ", false)) {
						//ログには全件、メッセージには20件までを表示する
						String ListStr = "";
						// LogStr collects every stock row that still holds stock, for the log.
						// ListStr holds the shorter list shown in the prompt.
						String LogStr = "";
						do {
							// When the reader's index reaches 20, ListStr takes the lines gathered
							// so far plus a closing note, and later rows go only to LogStr. With
							// fewer rows ListStr stays empty and is replaced by the full list
							// below.
							if (Bxs.CurrentIndex == 20) {
								ListStr = LogStr + "\r\n" + MessageTranslator.TransMsg(38239);
							}
							LogStr = LogStr + "\r\n" + MessageTranslator.TransMsg(395) + Bxs.Code + MessageTranslator.TransMsg(14384) + Bxs.Hokan;
						} while (Bxs.Next());

						//ログに記録する
						AppStartup.Log.Write(1, MessageTranslator.TransMsg(38240) + "\r\n" + LogStr, true);

						// If the 20-row cut was never reached, the prompt shows every row.
						if (TextExtensions.isNull(ListStr)) {
							ListStr = LogStr;
						}
						//メッセージの作成
						StrMassg = MessageTranslator.TransMsg(38241)
									+ "\r\n\r\n" + MessageTranslator.TransMsg(38242) + Tbl + Total + MessageTranslator.TransMsg(38243)
									+ "\r\n\r\n" + MessageTranslator.TransMsg(38244) + ListStr;
					}
					else
					{
						// The generic prompt names the table and its count and asks for
						// confirmation.
						StrMassg = MessageTranslator.TransMsg(1307)		//メッセージ作成
								 + "\r\n" + Tbl + " " + Total + MessageTranslator.TransMsg(385)
								 + "\r\n" + MessageTranslator.TransMsg(1308);
					}

					// The user confirms table by table. Declining leaves that table untouched, but
					// its count stays in AllTotal, so the closing message reports completion
					// rather than "nothing found".
					if (ColorHelper.MsgDlg(StrMassg)) {
						// The delete repeats the same CODE-or-child test used for the count, so
						// exactly the counted rows are removed.
						if ((Tbl == AppStartup.PrtsTbl || Tbl == AppStartup.ChngTbl) && KeyField == "CODE") {
							if (Tbl == AppStartup.ChngTbl) {
								key = "NEWCODE";
							}
							else {
								key = "KCODE";
							}

							// CODE か 子キーが元テーブルにない行を削除する
							listHelper.ExeSQL("delete From " + Tbl + " where " +
									"(" + listHelper.NotInOrNull("CODE", "(select CODE from " + MotoTbl + " where CODE=" + Tbl + ".CODE)")
									+ "    or " + listHelper.NotInOrNull(key, "(select CODE from " + MotoTbl + " where CODE=" + Tbl + "." + key + ")") + ")");
						}
						else if (KeyField == "CODE;BUMO") {
							// Item-check deletes use the MakeItemCheckWhereStr clause unchanged.
							listHelper.ExeSQL("Delete From " + Tbl + "" + Where);
						}
						else {
							// Other modes append the Seik SKUBU filter, which is empty for other
							// tables.
							listHelper.ExeSQL("Delete From " + Tbl + "" + Where + listHelper.AndPlus(ss2));
						}
					}
				}

				// In section mode, every table is also scanned for rows holding a placeholder
				// section value, whether or not anything was deleted. Each such row is written to
				// the log with its key fields.
				if (KeyField == "BUMO") {
					//既定の部署が設定されているデータをログに記録する
					if (Bxs.GetSQL(" select * from " + Tbl + " where (" + DefBumoWhere + ")", false)) {
						// ss3 collects the fields printed for each logged row: index fields first,
						// then the section-related columns in ss5.
						List<String> ss3 = new List<string>();
						String ss5 = "CODE,WCODE,BUMO,BUMONAME,MAINBUMO,NEXTBUMO,VENDOR,VENDORNAME,NOUBA,HOKAN,MOTO,GENKA";
						String ss6 = "";
						//INDEXはあるかどうか
						if (listHelper.IDTbls.ContainsKey(Tbl)) {
							// Hiki and HAct use Index2; other tables in IDTbls use Index1 when it
							// is defined. Primary-key fields are appended in both cases, and
							// tables outside IDTbls use only the primary key. WriteLog and
							// SectDispData choose fields the same way.
							if (TextExtensions.In(Tbl, AppStartup.HikiTbl, AppStartup.HActTbl)) {
								ss3 = AppStartup.Teigi.GetTable(Tbl).Index2.FieldStrs;
							}
							else if (AppStartup.Teigi.GetTable(Tbl).Index1 != null) {
								ss3 = AppStartup.Teigi.GetTable(Tbl).Index1.FieldStrs;
							}

							foreach (String findex in AppStartup.Teigi.GetTable(Tbl).PrimaryIndex.FieldStrs) {
								ss3.Add(findex);
							}
						}
						else {
							//無ければPrimaryIndexを取得
							ss3 = AppStartup.Teigi.GetTable(Tbl).PrimaryIndex.FieldStrs;
						}

						//部署情報を追加でリストに格納する
						while (TextExtensions.isNotNull(ss5)) {
							// Adds each section-related column that exists in this table and is
							// not already listed, keeping the order of ss5.
							ss6 = ColorHelper.CutStr(",", ref ss5, false);

							if (AppStartup.Teigi.GetTable(Tbl).GetFieldNameList.Contains(ss6) && !ss3.Contains(ss6)) {
								ss3.Add(ss6);
							}
						}

						if (TextExtensions.isNotNull(ss3)) {
							String ss7 = "";
							String ss8 = "";

							do {
								StrMassg = "";
								ss8 = "";

								foreach (String findex in ss3) {
									ss7 = ColorHelper.ConvS(Bxs.GetVal(findex));

									StrMassg += "  " + findex + "=" + ss7;

									// Fields whose value equals one of the four placeholder values
									// are repeated on a separate line, so the log shows which
									// column caused the entry.
									if (TextExtensions.In(ss7, DisplaySettings.DefaultBumo, DisplaySettings.DefProjBumo, DisplaySettings.DefProjVendor, DisplaySettings.DefProjHokan)) {
										ss8 += "  " + findex;
									}
								}

								ss8 = TextExtensions.RemoveStart(ss8, "  ");
								StrMassg = MessageTranslator.TransMsg(32417) + "  " + TextExtensions.RemoveStart(StrMassg, "  ") + "\r\n\r\n" + MessageTranslator.TransMsg(45758) + "\r\n" + ss8;
								StrMassg = AppStartup.Teigi.GetTable(AppStartup.SectTbl).TableCaption + MessageTranslator.TransMsg(45751) + "\r\n\r\n<" + Tbl + " : " + AppStartup.Teigi.GetTable(Tbl).TableCaption + ">\r\n" + StrMassg;

								AppStartup.Log.Write(1, StrMassg, true);

								// Counts every logged row; the closing branch below uses this
								// count.
								LogCount++;
							} while (Bxs.Next());
						}
					}
				}
			}

			// A section run that logged placeholder rows closes the form and opens the log view.
			// If nothing matched the missing-section test, the message says nothing was found,
			// with LogCount appended either way.
			if (KeyField == "BUMO" && LogCount > 0) {
				if (AllTotal == 0) {
					ColorHelper.MsgS(MessageTranslator.TransMsg(1309) + "\r\n\r\n" + MessageTranslator.TransMsg(45759) + " " + LogCount + MessageTranslator.TransMsg(385));
				}
				else {
					ColorHelper.MsgEnd(AppGlobals.EndMsg + "\r\n\r\n" + MessageTranslator.TransMsg(45759) + " " + LogCount + MessageTranslator.TransMsg(385));
				}
				this.Close();
				LayoutManager.ShowLogVw();
				return;
			}

			// Other runs only report: "none found" when no table had hits, otherwise the end
			// message.
			if (AllTotal == 0) {
				ColorHelper.MsgS(MessageTranslator.TransMsg(1309));
			}
			else {
				ColorHelper.MsgEnd(AppGlobals.EndMsg);
			}
		}




		/// <summary>
		/// [指定した]テーブルと親品目の存在チェック
		/// </summary>
		/// <param name="Tbl">対象テーブル名.</param>
		/// <param name="ETeikCheck">未使用.</param>
		/// <param name="Total">該当件数の合計.</param>
		public void HeadDispData(String Tbl, Boolean ETeikCheck, ref Int32 Total) {
			// CodeField is the child column (KCODE or NEWCODE) that the parts and change tables
			// also check against HeadTbl.
			String CodeField,
					Where,
					ss = "";
			String PrevKey = "";
			Int32 Count;

			// Rows whose CODE is set but absent from the parent-item table.
			Where = " where (not Exists(Select CODE from " + AppStartup.HeadTbl + " where CODE=" + Tbl + ".CODE) and " + listHelper.IsNotNull(Tbl + ".CODE") + ")";

			// Seik rows are limited to SKUBU 0..10.
			if (Tbl == AppStartup.SeikTbl) {
				ss = "(" + Tbl + ".SKUBU>=0 and " + Tbl + ".SKUBU<11)";
			}
			// Jika rows coded 'ALL' are excluded from the count and the listing.
			if (Tbl == AppStartup.JikaTbl) {
				//「ALL」は対象外
				ss = Tbl + ".CODE<>" + listHelper.MojiIns("ALL") + " ";
			}

			// Parts and change rows match when either CODE or the child column has no parent row,
			// so a row with both missing counts once.
			if (Tbl == AppStartup.PrtsTbl || Tbl == AppStartup.ChngTbl) {
				if (Tbl == AppStartup.ChngTbl) {
					CodeField = "NEWCODE";
				}
				else {
					CodeField = "KCODE";
				}
				Count = listHelper.GetInt("Select Count( * ) from " + Tbl + " p  where (" + listHelper.NotInOrNull("CODE", "(select CODE from " + AppStartup.HeadTbl + " where CODE=p.CODE)") + "" + "    or " + listHelper.NotInOrNull(CodeField, "(select CODE from " + AppStartup.HeadTbl + " where CODE=p." + CodeField + ")") + ")");
			}
			else {
				Count = listHelper.GetInt("Select Count( * ) from " + Tbl + "" + Where + listHelper.AndPlus(ss));
			}

			// Without hits, no reader is opened and Total is unchanged.
			if (Count != 0) {
				Total += Count;

				DataRowEditor Bxs = new DataRowEditor();
				if (Tbl == AppStartup.PrtsTbl || Tbl == AppStartup.ChngTbl) {
					if (Tbl == AppStartup.ChngTbl) {
						CodeField = "NEWCODE";
					}
					else {
						CodeField = "KCODE";
					}

					// Two left joins alias the parent table as SCODE and S<child field>. A null in
					// an alias column is how WriteLog later tells whether CODE or the child code
					// lacks a parent.
					String JoinStr = " left join " + AppStartup.HeadTbl + " SCODE on p.CODE=SCODE.CODE " +
						 "left join " + AppStartup.HeadTbl + " S" + CodeField + " on p." + CodeField + "=S" + CodeField + ".CODE ";
					Bxs.GetSQL("Select p.*,SCODE.CODE as SCODE,S" + CodeField + ".CODE as S" + CodeField + " from " + Tbl + " p " + JoinStr + " " + "where (" + listHelper.NotInOrNull("p.CODE", "(select CODE from " + AppStartup.HeadTbl + " " + "where CODE=p.CODE)") + "" + "   or " + listHelper.NotInOrNull(CodeField, "(select CODE from " + AppStartup.HeadTbl + " where CODE=p." + CodeField + ")") + ")", false);
				}
				else {
					// Other tables get only the SCODE join, which is null exactly for the rows
					// that match Where.
					Bxs.GetSQL("Select " + Tbl + ".*,SCODE.CODE as SCODE from " + Tbl + " left join " + AppStartup.HeadTbl + " SCODE on " + Tbl + ".CODE=SCODE.CODE" + Where + "" + listHelper.AndPlus(ss), false);
				}

				// A Seik row whose first column equals the previous row's is not logged again.
				// Total still counts every matching row, whereas SectDispData subtracts the
				// skipped ones.
				do {
					//生産計画表は先頭項目が同じ行を1件だけ記録する
					if (Tbl != AppStartup.SeikTbl || PrevKey != ColorHelper.ConvS(Bxs.GetVal(0))) {
						this.WriteLog(AppStartup.HeadTbl, Tbl, Bxs, "CODE", false, "  ");
					}
					PrevKey = ColorHelper.ConvS(Bxs.GetVal(0));

				} while (Bxs.Next());

				Bxs.Free();
			}
		}


		/// <summary>
		/// 親品目データ表示ボタンクリック時イベント処理です
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDispHead_Click(object sender, EventArgs e) {
			// Shared count that every HeadDispData call adds to through its ref parameter.
			Int32 Total = 0;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(34676))) {
				return;
			}

			try {
				// MouseH is paired with MouseD in the finally block, so MouseD still runs when a
				// query throws.
				ColorHelper.MouseH();

				// Each checked box scans its table. Slip, Rece and Hiki also scan SAct, RAct and
				// HAct.
				if (this.cBxHeadChkItem.Checked) {
					this.HeadDispData(AppStartup.ItemTbl, false, ref Total);
				}
				if (this.cBxHeadChkPrts.Checked) {
					this.HeadDispData(AppStartup.PrtsTbl, false, ref Total);
				}
				if (this.cBxHeadChkZaik.Checked) {
					this.HeadDispData(AppStartup.ZaikTbl, false, ref Total);
				}
				if (this.cBxHeadChkJika.Checked) {
					this.HeadDispData(AppStartup.JikaTbl, false, ref Total);
				}
				if (this.cBxHeadChkBunk.Checked) {
					this.HeadDispData(AppStartup.BunkTbl, false, ref Total);
				}
				if (this.cBxHeadChkDivi.Checked) {
					this.HeadDispData(AppStartup.DiviTbl, false, ref Total);
				}
				if (this.cBxHeadChkTank.Checked) {
					this.HeadDispData(AppStartup.TankTbl, false, ref Total);
				}
				if (this.cBxHeadChkChng.Checked) {
					this.HeadDispData(AppStartup.ChngTbl, false, ref Total);
				}
				if (this.cBxHeadChkBaik.Checked) {
					this.HeadDispData(AppStartup.BaikTbl, false, ref Total);
				}
				if (this.cBxHeadChkSeik.Checked) {
					this.HeadDispData(AppStartup.SeikTbl, false, ref Total);
				}
				if (this.cBxHeadChkSlip.Checked) {
					this.HeadDispData(AppStartup.SlipTbl, false, ref Total);
					this.HeadDispData(AppStartup.SActTbl, false, ref Total);
				}
				if (this.cBxHeadChkRece.Checked) {
					this.HeadDispData(AppStartup.ReceTbl, false, ref Total);
					this.HeadDispData(AppStartup.RActTbl, false, ref Total);
				}
				if (this.cBxHeadChkHiki.Checked) {
					this.HeadDispData(AppStartup.HikiTbl, false, ref Total);
					this.HeadDispData(AppStartup.HActTbl, false, ref Total);
				}
				if (this.cBxHeadChkSeib.Checked) {
					this.HeadDispData(AppStartup.SeibTbl, false, ref Total);
				}
				// Any hit closes the form and opens the log view, where WriteLog placed the
				// details. With no hits only a message is shown.
				if (Total != 0) {
					ColorHelper.MsgS(Total + MessageTranslator.TransMsg(1323));
					this.Close();
					LayoutManager.ShowLogVw();
					return;
				}
				ColorHelper.MsgS(MessageTranslator.TransMsg(1309));
			}
			finally {
				ColorHelper.MouseD();
			}
		}


		/// <summary>
		/// 親品目データ削除ボタンクリック時イベント処理です
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDelHead_Click(object sender, EventArgs e) {
			String tx,
					KF;
			String Tbl = null;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(34677) + "\r\n" + MessageTranslator.TransMsg(1311) + "\r\n" + MessageTranslator.TransMsg(1312))) {
				return;
			}

			try {
				ColorHelper.MouseH();
				// KF is the master table (HeadTbl) and tx the key mode "CODE", so DelData takes
				// its plain CODE path, extended to KCODE/NEWCODE for parts and change tables.
				KF = AppStartup.HeadTbl;
				tx = "CODE";

				// Each name is appended with a trailing comma. Tbl starts null, and C#
				// concatenation treats null as empty, so the first checked table begins the list.
				// This order, stock first, sets the order of the per-table prompts.
				if (this.cBxHeadChkZaik.Checked) {
					Tbl = Tbl + AppStartup.ZaikTbl + ",";
				}
				if (this.cBxHeadChkItem.Checked) {
					Tbl = Tbl + AppStartup.ItemTbl + ",";
				}
				if (this.cBxHeadChkPrts.Checked) {
					Tbl = Tbl + AppStartup.PrtsTbl + ",";
				}
				if (this.cBxHeadChkJika.Checked) {
					Tbl = Tbl + AppStartup.JikaTbl + ",";
				}
				if (this.cBxHeadChkBunk.Checked) {
					Tbl = Tbl + AppStartup.BunkTbl + ",";
				}
				if (this.cBxHeadChkDivi.Checked) {
					Tbl = Tbl + AppStartup.DiviTbl + ",";
				}
				if (this.cBxHeadChkTank.Checked) {
					Tbl = Tbl + AppStartup.TankTbl + ",";
				}
				if (this.cBxHeadChkChng.Checked) {
					Tbl = Tbl + AppStartup.ChngTbl + ",";
				}
				if (this.cBxHeadChkBaik.Checked) {
					Tbl = Tbl + AppStartup.BaikTbl + ",";
				}
				if (this.cBxHeadChkSeik.Checked) {
					Tbl = Tbl + AppStartup.SeikTbl + ",";
				}
				if (this.cBxHeadChkSlip.Checked) {
					Tbl = Tbl + AppStartup.SlipTbl + "," + AppStartup.SActTbl + ",";
				}
				if (this.cBxHeadChkRece.Checked) {
					Tbl = Tbl + AppStartup.ReceTbl + "," + AppStartup.RActTbl + ",";
				}
				if (this.cBxHeadChkHiki.Checked) {
					Tbl = Tbl + AppStartup.HikiTbl + "," + AppStartup.HActTbl + ",";
				}
				if (this.cBxHeadChkSeib.Checked) {
					Tbl = Tbl + AppStartup.SeibTbl + ",";
				}

				// All prompts, deletes and closing messages happen inside DelData.
				this.DelData(Tbl, tx, KF);
			}
			finally {
				ColorHelper.MouseD();
			}
		}




		/// <summary>
		/// [指定した]テーブルと品目の存在チェック
		/// </summary>
		/// <param name="Tbl">対象テーブル名.</param>
		/// <param name="ETeikCheck">未使用.</param>
		/// <param name="Total">該当件数の合計.</param>
		public void ItemDispData(String Tbl, Boolean ETeikCheck, ref Int32 Total) {
			String Where;
			Int32 DispCount;
			DataRowEditor Bxs;

			// Uses the same clause DelData uses in "CODE;BUMO" mode, so display and delete select
			// the same rows.
			Where = this.MakeItemCheckWhereStr(Tbl);
			// The count is added to Total before any row is read.
			DispCount = listHelper.GetInt("Select Count( * ) from " + Tbl + "" + Where);
			if (DispCount != 0) {
				Total += DispCount;

				Bxs = new DataRowEditor();
				Bxs.GetSQL("Select * from " + Tbl + "" + Where, false);
				do {
					// The item table is the master here, so WriteLog lists the given fields but
					// skips its missing-column summary.
					this.WriteLog(AppStartup.ItemTbl, Tbl, Bxs, "CODE,BUMO,MAINBUMO,NEXTBUMO,VENDOR", false, "  ");
				} while (Bxs.Next());
				Bxs.Free();
			}
		}


		/// <summary>
		/// 品目データ表示ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDispItem_Click(object sender, EventArgs e) {
			Int32 Total = 0;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(34679))) {
				return;
			}

			try {
				ColorHelper.MouseH();
				// Each checked box adds its table's matches to Total. Slip and Hiki also scan SAct
				// and HAct.
				if (this.cBxItemChkHead.Checked) {
					this.ItemDispData(AppStartup.HeadTbl, false, ref Total);
				}
				if (this.cBxItemChkPrts.Checked) {
					this.ItemDispData(AppStartup.PrtsTbl, false, ref Total);
				}
				if (this.cBxItemChkDivi.Checked) {
					this.ItemDispData(AppStartup.DiviTbl, false, ref Total);
				}
				if (this.cBxItemChkSeik.Checked) {
					this.ItemDispData(AppStartup.SeikTbl, false, ref Total);
				}
				if (this.cBxItemChkSlip.Checked) {
					this.ItemDispData(AppStartup.SlipTbl, false, ref Total);
					this.ItemDispData(AppStartup.SActTbl, false, ref Total);
				}
				if (this.cBxItemChkHiki.Checked) {
					this.ItemDispData(AppStartup.HikiTbl, false, ref Total);
					this.ItemDispData(AppStartup.HActTbl, false, ref Total);
				}
				if (this.cBxItemChkSeib.Checked) {
					this.ItemDispData(AppStartup.SeibTbl, false, ref Total);
				}
				// A hit closes the form and opens the log view; otherwise "none found" is shown.
				if (Total != 0) {
					ColorHelper.MsgS(Total + MessageTranslator.TransMsg(1323));
					this.Close();
					LayoutManager.ShowLogVw();
					return;
				}

				ColorHelper.MsgS(MessageTranslator.TransMsg(1309));
			}
			finally {
				ColorHelper.MouseD();
			}
		}


		/// <summary>
		/// 品目データ削除ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDelItem_Click(object sender, EventArgs e) {
			//処理内容：品目データ削除
			//入　　力：なし
			//出　　力：なし
			//判　　断：なし
			//変数修正：無し
			String MotoTbl,
					KeyField,
					Tbl1s = null;

			// Confirms with the three-part warning before anything is deleted.
			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(34680) + "\r\n" + MessageTranslator.TransMsg(1311) + "\r\n" + MessageTranslator.TransMsg(1312))) {
				return;
			}

			try {
				ColorHelper.MouseH();
				MotoTbl = AppStartup.ItemTbl;
				// This key mode makes DelData build its clause with MakeItemCheckWhereStr.
				KeyField = "CODE;BUMO";

				if (this.cBxItemChkHead.Checked) {
					// The first box assigns rather than appends. If Head is unchecked, Tbl1s stays
					// null until the next checked box, and concatenation treats the null as empty.
					Tbl1s = AppStartup.HeadTbl + ",";
				}
				if (this.cBxItemChkPrts.Checked) {
					Tbl1s = Tbl1s + AppStartup.PrtsTbl + ",";
				}
				if (this.cBxItemChkDivi.Checked) {
					Tbl1s = Tbl1s + AppStartup.DiviTbl + ",";
				}
				if (this.cBxItemChkSeik.Checked) {
					Tbl1s = Tbl1s + AppStartup.SeikTbl + ",";
				}
				if (this.cBxItemChkSlip.Checked) {
					Tbl1s = Tbl1s + AppStartup.SlipTbl + "," + AppStartup.SActTbl + ",";
				}
				if (this.cBxItemChkHiki.Checked) {
					Tbl1s = Tbl1s + AppStartup.HikiTbl + "," + AppStartup.HActTbl + ",";
				}
				if (this.cBxItemChkSeib.Checked) {
					Tbl1s = Tbl1s + AppStartup.SeibTbl + ",";
				}

				// Prompts and deletes per table inside DelData.
				this.DelData(Tbl1s, KeyField, MotoTbl);
			}
			finally {
				ColorHelper.MouseD();
			}
		}


		/// <summary>
		/// [指定した]テーブルと部署の存在チェック
		/// </summary>
		/// <param name="Tbl">対象テーブル名.</param>
		/// <param name="ETeikCheck">未使用.</param>
		/// <param name="Total">該当件数の合計.</param>
		/// <param name="DefBumoCount">既定の部署が設定されている件数の合計.</param>
		public void SectDispData(String Tbl, Boolean ETeikCheck, ref Int32 Total, ref Int32 DefBumoCount) {
			String Fields,
					Field,
					JoinStr,
					FromWhere,
					NullWhere,
					SelFields,
					SelAll,
					ExistWhere;
			String SkubuStr = "";
			String PrevKey = "";
			String HokanStr,
					PrtsStr;
			String DefBumoWhere = "";
			Int32 Count;

			// HOKAN is added to the field lists only when HokanCheck is on.
			HokanStr = ",HOKAN";
			if (!DisplaySettings.HokanCheck) {
				HokanStr = "";
			}

			// The same table-to-column map as DelData and WriteLog. A table missing from it is
			// checked on BUMO alone.
			if (Tbl == AppStartup.TankTbl || Tbl == AppStartup.BunkTbl || Tbl == AppStartup.JikaTbl || Tbl == AppStartup.WorkTbl) {
				Fields = "VENDOR";
			}
			else if (Tbl == AppStartup.ItemTbl || Tbl == AppStartup.SlipTbl || Tbl == AppStartup.SActTbl) {
				Fields = "BUMO,VENDOR" + HokanStr;
			}
			else if (Tbl == AppStartup.SeibTbl) {
				Fields = "BUMO";
			}
			else if (Tbl == AppStartup.HikiTbl || Tbl == AppStartup.HActTbl) {
				Fields = "BUMO" + HokanStr;
			}
			else if (Tbl == AppStartup.ZaikTbl) {
				Fields = "GENKA" + HokanStr;
			}
			else {
				Fields = "BUMO";
			}

			JoinStr = "";
			NullWhere = "";
			SelFields = "";
			SelAll = "";
			ExistWhere = "";
			// For each section-coded field, builds a left join, its "no join" test, an
			// exclusion-filtered existence test and a placeholder test.
			while (TextExtensions.isNotNull(Fields)) {
				Field = ColorHelper.CutStr(ref Fields);

				// For the parts table, a BUMO of DefaultAllBumo stands for any section and is
				// excluded.
				if (Tbl == AppStartup.PrtsTbl && Field == "BUMO") {
					PrtsStr = " and " + listHelper.NotEqOrNull("CHK." + Field, listHelper.MojiIns(DisplaySettings.DefaultAllBumo));
				}
				else {
					PrtsStr = "";
				}

				// Each join's BUMO is selected as S<field> so WriteLog can see which field failed
				// to join. The joined section rows are also selected in full.
				SelFields = listHelper.PlusComma(SelFields) + "S" + Field + ".BUMO as S" + Field;
				SelAll = listHelper.PlusComma(SelAll) + "S" + Field + ".* ";
				// The alias S<field> is distinct for each field, so ItemTbl with
				// "BUMO,VENDOR,HOKAN" gets three joins (SBUMO, SVENDOR, SHOKAN) against the same
				// section table.
				JoinStr = JoinStr + " left join " + AppStartup.SectTbl + " S" + Field + " on CHK." + Field + " = S" + Field + ".BUMO ";
				// True for a row when any of its joins found no section.
				NullWhere = listHelper.PlusOr(NullWhere) + " " + listHelper.IsNull(" S" + Field + ".BUMO") + PrtsStr;
				// A row counts as missing only if the value is non-null, absent from the section
				// table, not one of the four placeholders, 'ALL' or NotNextBumo, and contains no
				// space. Values such as 'ALL' or a spaced code therefore never reach the log.
				ExistWhere = listHelper.PlusOr(ExistWhere) + "(not Exists(Select s.BUMO from " + AppStartup.SectTbl + " s  where s.BUMO=CHK." + Field + ") and " + listHelper.IsNotNull("CHK." + Field)
							+ " and " + listHelper.NotEqStr("CHK." + Field, DisplaySettings.DefaultBumo)
							+ " and " + listHelper.NotEqStr("CHK." + Field, DisplaySettings.DefProjBumo)
							+ " and " + listHelper.NotEqStr("CHK." + Field, DisplaySettings.DefProjVendor)
							+ " and " + listHelper.NotEqStr("CHK." + Field, DisplaySettings.DefProjHokan)
							+ " and " + listHelper.NotEqStr("CHK." + Field, "ALL")
							+ " and " + listHelper.NotEqStr("CHK." + Field, AppGlobals.NotNextBumo)
							+ PrtsStr + " and not (CHK." + Field + " LIKE " + listHelper.MojiIns("% %") + "))";
				// Separate condition for rows that use a placeholder value in any field. It is
				// counted and logged below, apart from Total.
				DefBumoWhere = listHelper.PlusOr(DefBumoWhere) + "(" + listHelper.IsNotNull(Field) + " and " + Field + " in (" + listHelper.MojiIns(DisplaySettings.DefaultBumo) + "," + listHelper.MojiIns(DisplaySettings.DefProjBumo) + "," + listHelper.MojiIns(DisplaySettings.DefProjVendor) + "," + listHelper.MojiIns(DisplaySettings.DefProjHokan) + "))";
			}

			// A row is reported only when it fails a join and also passes the exclusion-filtered
			// existence test.
			FromWhere = JoinStr + listHelper.PlusWhere(listHelper.SetKakko(NullWhere)) + listHelper.AndPlus(listHelper.SetKakko(ExistWhere));

			// Seik rows are limited to SKUBU 0..10.
			if (Tbl == AppStartup.SeikTbl) {
				SkubuStr = "(CHK.SKUBU>=0 and CHK.SKUBU<11)";
			}

			Count = listHelper.GetInt("Select Count( * ) from " + Tbl + " CHK " + FromWhere + listHelper.AndPlus(SkubuStr));
			if (Count != 0) {
				Total += Count;

				DataRowEditor Bxs = new DataRowEditor();
				try {
					Bxs.GetSQL("Select " + listHelper.PlusComma(SelFields) + "CHK. * , " + SelAll + "from " + Tbl + " CHK " + FromWhere + listHelper.AndPlus(SkubuStr), false);
					do {
						//生産計画表は先頭項目が同じ行を1件だけ記録する
						if (Tbl != AppStartup.SeikTbl || PrevKey != ColorHelper.ConvS(Bxs.GetVal(0))) {
							this.WriteLog(AppStartup.SectTbl, Tbl, Bxs, "CODE,WCODE,BUMO,BUMONAME,MAINBUMO,NEXTBUMO,VENDOR,VENDORNAME,NOUBA,HOKAN,MOTO,GENKA", false, "  ");
						}
						else {
							// Skipped duplicates are taken back out of Total, so the caller's
							// count matches this table's log entries.
							Total--;
						}
						PrevKey = ColorHelper.ConvS(Bxs.GetVal(0));
					} while (Bxs.Next());
				}
				finally {
					// The reader is freed in finally even if a query or log write throws.
					Bxs.Free();
				}
			}

			//既定の部署が設定されているデータをログに記録する
			Count = listHelper.GetInt("Select Count( * ) from " + Tbl + " where (" + DefBumoWhere + ")");
			if (Count != 0) {
				// DefBumoCount rises by the placeholder count for this table.
				DefBumoCount += Count;

				DataRowEditor DefBxs = new DataRowEditor();
				try {
					DefBxs.GetSQL(" select * from " + Tbl + " where (" + DefBumoWhere + ")", false);

					List<String> IndexList = new List<string>();
					String StrMassg = "";
					String LogFields = "CODE,WCODE,BUMO,BUMONAME,MAINBUMO,NEXTBUMO,VENDOR,VENDORNAME,NOUBA,HOKAN,MOTO,GENKA";
					// Picks the logged fields the same way as DelData and WriteLog: the index
					// fields first, then the primary key.
					if (listHelper.IDTbls.ContainsKey(Tbl)) {
						if (TextExtensions.In(Tbl, AppStartup.HikiTbl, AppStartup.HActTbl)) {
							IndexList = AppStartup.Teigi.GetTable(Tbl).Index2.FieldStrs;
						}
						else if (AppStartup.Teigi.GetTable(Tbl).Index1 != null) {
							IndexList = AppStartup.Teigi.GetTable(Tbl).Index1.FieldStrs;
						}

						foreach (String findex in AppStartup.Teigi.GetTable(Tbl).PrimaryIndex.FieldStrs) {
							IndexList.Add(findex);
						}
					}
					else {
						IndexList = AppStartup.Teigi.GetTable(Tbl).PrimaryIndex.FieldStrs;
					}

					String LogField = "";
					while (TextExtensions.isNotNull(LogFields)) {
						LogField = ColorHelper.CutStr(",", ref LogFields, false);

						// Then any section-related column that exists here and is not yet listed.
						if (AppStartup.Teigi.GetTable(Tbl).GetFieldNameList.Contains(LogField) && !IndexList.Contains(LogField)) {
							IndexList.Add(LogField);
						}
					}

					if (TextExtensions.isNotNull(IndexList)) {
						String Val = "";
						String DefFields = "";

						do {
							StrMassg = "";
							DefFields = "";

							foreach (String findex in IndexList) {
								Val = ColorHelper.ConvS(DefBxs.GetVal(findex));

								StrMassg += "  " + findex + "=" + Val;

								// Fields holding a placeholder value are repeated on their own
								// line.
								if (TextExtensions.In(Val, DisplaySettings.DefaultBumo, DisplaySettings.DefProjBumo, DisplaySettings.DefProjVendor, DisplaySettings.DefProjHokan)) {
									DefFields += "  " + findex;
								}
							}

							DefFields = TextExtensions.RemoveStart(DefFields, "  ");
							StrMassg = MessageTranslator.TransMsg(32417) + "  " + TextExtensions.RemoveStart(StrMassg, "  ") + "\r\n\r\n" + MessageTranslator.TransMsg(45758) + "\r\n" + DefFields;
							StrMassg = AppStartup.Teigi.GetTable(AppStartup.SectTbl).TableCaption + MessageTranslator.TransMsg(45751) + "\r\n\r\n<" + Tbl + " : " + AppStartup.Teigi.GetTable(Tbl).TableCaption + ">\r\n" + StrMassg;

							// One log entry per row, written at the same level as the
							// missing-master entries.
							AppStartup.Log.Write(1, StrMassg, true);
						} while (DefBxs.Next());
					}
				}
				finally {
					DefBxs.Free();
				}
			}
		}


		/// <summary>
		/// 部署データ表示ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDispBumo_Click(object sender, EventArgs e) {
			Int32 Total = 0;
			// Placeholder-value rows, kept apart from Total so the message can report them
			// separately.
			Int32 DefBumoCount = 0;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(1324))) {
				return;
			}

			try {
				ColorHelper.MouseH();
				if (this.cBxBumoChkItem.Checked) {
					this.SectDispData(AppStartup.ItemTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkPrts.Checked) {
					this.SectDispData(AppStartup.PrtsTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkZaik.Checked) {
					this.SectDispData(AppStartup.ZaikTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkJika.Checked) {
					this.SectDispData(AppStartup.JikaTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkBunk.Checked) {
					this.SectDispData(AppStartup.BunkTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkDivi.Checked) {
					this.SectDispData(AppStartup.DiviTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkTank.Checked) {
					this.SectDispData(AppStartup.TankTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkWork.Checked) {
					this.SectDispData(AppStartup.WorkTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkSeik.Checked) {
					this.SectDispData(AppStartup.SeikTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkSlip.Checked) {
					this.SectDispData(AppStartup.SlipTbl, false, ref Total, ref DefBumoCount);
					this.SectDispData(AppStartup.SActTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkHiki.Checked) {
					this.SectDispData(AppStartup.HikiTbl, false, ref Total, ref DefBumoCount);
					this.SectDispData(AppStartup.HActTbl, false, ref Total, ref DefBumoCount);
				}
				if (this.cBxBumoChkSeib.Checked) {
					this.SectDispData(AppStartup.SeibTbl, false, ref Total, ref DefBumoCount);
				}

				// Three outcomes: missing sections found (with the placeholder count appended if
				// there is one), only placeholder rows found, or nothing. The first two close the
				// form and open the log view.
				if (Total != 0) {
					if (DefBumoCount > 0) {
						ColorHelper.MsgS(Total + MessageTranslator.TransMsg(1323) + "\r\n\r\n" + MessageTranslator.TransMsg(45759) + " " + DefBumoCount + MessageTranslator.TransMsg(385));
					}
					else {
						ColorHelper.MsgS(Total + MessageTranslator.TransMsg(1323));
					}
					this.Close();
					LayoutManager.ShowLogVw();
					return;
				}

				if (DefBumoCount > 0) {
					ColorHelper.MsgS(MessageTranslator.TransMsg(1309) + "\r\n\r\n" + MessageTranslator.TransMsg(45759) + " " + DefBumoCount + MessageTranslator.TransMsg(385));
					this.Close();
					LayoutManager.ShowLogVw();
					return;
				}

				ColorHelper.MsgS(MessageTranslator.TransMsg(1309));
			}
			finally {
				ColorHelper.MouseD();
			}
		}


		/// <summary>
		/// 部署データ削除ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDelBumo_Click(object sender, EventArgs e) {
			String MotoTbl,
					KeyField,
					Tbls = null;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(1313) + "\r\n" + MessageTranslator.TransMsg(1311) + "\r\n" + MessageTranslator.TransMsg(1312))) {
				return;
			}

			try {
				ColorHelper.MouseH();
				// The master is the section table and the key mode "BUMO", so DelData uses its
				// per-field section clauses and afterwards logs placeholder rows.
				MotoTbl = AppStartup.SectTbl;
				KeyField = "BUMO";

				// The first box assigns; later boxes append to a list that may still be null.
				if (this.cBxBumoChkItem.Checked) {
					Tbls = AppStartup.ItemTbl + ",";
				}
				if (this.cBxBumoChkPrts.Checked) {
					Tbls = Tbls + AppStartup.PrtsTbl + ",";
				}
				if (this.cBxBumoChkZaik.Checked) {
					Tbls = Tbls + AppStartup.ZaikTbl + ",";
				}
				if (this.cBxBumoChkJika.Checked) {
					Tbls = Tbls + AppStartup.JikaTbl + ",";
				}
				if (this.cBxBumoChkBunk.Checked) {
					Tbls = Tbls + AppStartup.BunkTbl + ",";
				}
				if (this.cBxBumoChkDivi.Checked) {
					Tbls = Tbls + AppStartup.DiviTbl + ",";
				}
				if (this.cBxBumoChkTank.Checked) {
					Tbls = Tbls + AppStartup.TankTbl + ",";
				}
				if (this.cBxBumoChkWork.Checked) {
					Tbls = Tbls + AppStartup.WorkTbl + ",";
				}
				if (this.cBxBumoChkSeik.Checked) {
					Tbls = Tbls + AppStartup.SeikTbl + ",";
				}
				if (this.cBxBumoChkSlip.Checked) {
					Tbls = Tbls + AppStartup.SlipTbl + "," + AppStartup.SActTbl + ",";
				}
				if (this.cBxBumoChkHiki.Checked) {
					Tbls = Tbls + AppStartup.HikiTbl + "," + AppStartup.HActTbl + ",";
				}
				if (this.cBxBumoChkSeib.Checked) {
					Tbls = Tbls + AppStartup.SeibTbl + ",";
				}

				this.DelData(Tbls, KeyField, MotoTbl);
			}
			finally {
				ColorHelper.MouseD();
			}
		}


		/// <summary>
		/// [指定した]テーブルと得意先の存在チェック
		/// </summary>
		/// <param name="Tbl">対象テーブル名.</param>
		/// <param name="Field">得意先を保持するフィールド名.</param>
		/// <param name="ETeikCheck">未使用.</param>
		/// <param name="Total">該当件数の合計.</param>
		public void CustDispData(String Tbl, String Field, Boolean ETeikCheck, ref Int32 Total) {
			Int32 Count;
			DataRowEditor Bxs;
			// Field is CUST or NOUBA. Rows match when that column is set but absent from the
			// customer table.
			String Where = " where (not Exists(Select CUST from " + AppStartup.CustTbl + " where CUST=" + Tbl + "." + Field + ")and " + listHelper.IsNotNull(Tbl + "." + Field) + ")";

			Count = listHelper.GetInt("Select count( * ) from " + Tbl + Where);
			if (Count != 0) {
				Bxs = new DataRowEditor();
				// The left-join alias S<Field> is null for every matching row, which is how
				// WriteLog names the missing column.
				if (Bxs.GetSQL("Select " + Tbl + ".*,S" + Field + ".CUST as S" + Field + " from " + Tbl + " left join " + AppStartup.CustTbl + " S" + Field + " on " + Tbl + "." + Field + "=S" + Field + ".CUST " + Where, false)) {
					do {
						// HenkouSaki is true only for NOUBA checks; WriteLog then labels the entry
						// as a delivery destination and tests NOUBA instead of CUST.
						this.WriteLog(AppStartup.CustTbl, Tbl, Bxs, Field, Field == "NOUBA", "  ");
					} while (Bxs.Next());
				}
				Bxs.Free();
			}
			// The count is added to Total even when GetSQL returns no rows.
			Total += Count;
		}


		/// <summary>
		/// 得意先データ表示ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDispCust_Click(object sender, EventArgs e) {
			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(22848))) {
				return;
			}

			try {
				ColorHelper.MouseH();
				Int32 Total = 0;

				if (this.cBxCustChkBaik.Checked) {
					this.CustDispData(AppStartup.BaikTbl, "CUST", false, ref Total);
				}
				if (this.cBxCustChkRece.Checked) {
					this.CustDispData(AppStartup.ReceTbl, "CUST", false, ref Total);
					this.CustDispData(AppStartup.RActTbl, "CUST", false, ref Total);
					// Rece and RAct are checked once on CUST and once on NOUBA, so a row with both
					// codes missing is counted twice.
					this.CustDispData(AppStartup.ReceTbl, "NOUBA", false, ref Total);
					this.CustDispData(AppStartup.RActTbl, "NOUBA", false, ref Total);
				}
				if (this.cBxCustChkSkyu.Checked) {
					this.CustDispData(AppStartup.SkyuTbl, "CUST", false, ref Total);
				}
				if (Total != 0) {
					ColorHelper.MsgS(Total + MessageTranslator.TransMsg(1323));
					this.Close();
					LayoutManager.ShowLogVw();
					return;
				}

				ColorHelper.MsgS(MessageTranslator.TransMsg(1309));
			}
			finally {
				ColorHelper.MouseD();
			}
		}


		/// <summary>
		/// 得意先データ削除ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleBtnDoCheckDelCust_Click(object sender, EventArgs e) {
			String Tbls = null;

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(22847) + "\r\n" + MessageTranslator.TransMsg(1311) + "\r\n" + MessageTranslator.TransMsg(1312))) {
				return;
			}

			try {
				ColorHelper.MouseH();
				if (this.cBxCustChkBaik.Checked) {
					Tbls = AppStartup.BaikTbl + ",";
				}
				if (this.cBxCustChkRece.Checked) {
					Tbls = Tbls + AppStartup.ReceTbl + "," + AppStartup.RActTbl + ",";
				}
				if (this.cBxCustChkSkyu.Checked) {
					Tbls = Tbls + AppStartup.SkyuTbl + ",";
				}

				// Calls DelData only when at least one box was checked.
				if (TextExtensions.isNotNull(Tbls)) {
					// DelData's customer mode tests only the CUST column, so rows found solely by
					// the NOUBA display checks are not removed here.
					this.DelData(Tbls, "CUST", AppStartup.CustTbl);
				}
			}
			finally {
				ColorHelper.MouseD();
			}
		}


		/// <summary>
		/// 在庫数と入出庫累計の整合性をチェックします
		/// </summary>
		public void ZaikCheck() {
			StockEntity Zaik;
			String ZaikStr = "";

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(8991) + "\r\n" + MessageTranslator.TransMsg(8992) + "\r\n" + MessageTranslator.TransMsg(8993) + "\r\n" + MessageTranslator.TransMsg(8994))) {
				return;
			}

			Zaik = new StockEntity();
			try {
				// With ShukkoHanei 1 the stock value compared is ZAIK+ZAIKK instead of ZAIK alone,
				// and an extra note line is written before the list.
				switch (DisplaySettings.ShukkoHanei) {
					case 0:
						ZaikStr = "ZAIK";
						break;
					case 1:
						ZaikStr = "ZAIK+ZAIKK";
						break;
				}

				AppGlobals.LogWritten = false;

				// Selects stock rows whose value differs from the carried-forward term built by
				// MakeZengetuStr, plus TMIN and TMOIN, minus TMOUT, TMOOUT, TMHIKI and TMOHIKI.
				// Example with ShukkoHanei 0: a carried term of 10, TMIN 5, TMOUT 3 and the rest 0
				// expect 12, so a row holding 11 is logged.
				if (Zaik.GetSQL("Select CODE,HOKAN from " + AppStartup.ZaikTbl + " where " + ZaikStr + "<>" + listHelper.MakeZengetuStr("ZAIK", "", "") + "+TMIN-TMOUT+TMOIN-TMOOUT-TMHIKI-TMOHIKI", false)) {
					if (DisplaySettings.ShukkoHanei == 1) {
						AppStartup.Log.Write(1, MessageTranslator.TransMsg(8995), true);
					}
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(8996), true);
					do {
						AppStartup.Log.Write(1, MessageTranslator.TransMsg(8997) + MessageTranslator.TransMsg(34681) + Zaik.Code + MessageTranslator.TransMsg(18) + Zaik.Hokan, true);
					} while (Zaik.Next());
				}
			}
			finally {
				// The reader is freed even if the query or a log write throws; the end message
				// follows.
				Zaik.Free();
			}

			ColorHelper.MsgEnd(AppGlobals.EndMsg);
		}

		private void HandleBtnZaikCheck_Click(object sender, EventArgs e) {
			this.ZaikCheck();
		}

		private void HandleBtnHikiChk_Click(object sender, EventArgs e) {
			this.dPnlHikiChk.Switch(this.dPnlChk);
		}

		private void HandlePnlHikiChk_BtnDo_Click(object sender, EventArgs e) {
			SlipTable Pms;
			HikiTable Hiki;
			PrtsTable SActs;
			AlneNix.TPrtsMemoryRc PrtsMM;
			String StrMassg = "";
			String ErrStr;
			Boolean FindFlags;
			CodeChangeRecord ChngR;

			// DpSq is used only for the HikiTochuuAri guard below.
			AccountingFormatter DpSq = new AccountingFormatter(DisplaySettings);
			PartsSearcher Searcher = new PartsSearcher(DisplaySettings.Search255NoFMRP);
			AlneNix.SlipProcessor SlipProc = new AlneNix.SlipProcessor(DisplaySettings);
			// Closes the form and stops, before any prompt, when HikiTochuuAri(1) returns true.
			if (DpSq.HikiTochuuAri(1)) {
				this.Close();
				return;
			}

			// The prompt lists each selected check; the two parts checks share one trailing
			// explanation.
			if (this.cBxDoSlipChk.Checked) {
				StrMassg = MessageTranslator.TransMsg(11001) + "\r\n";
			}
			if (this.cBxDoPrtsChk.Checked) {
				StrMassg = StrMassg + MessageTranslator.TransMsg(12203) + "\r\n";
			}
			if (TextExtensions.isNotNull(StrMassg)) {
				StrMassg = StrMassg + "  " + MessageTranslator.TransMsg(21586) + "\r\n" + MessageTranslator.TransMsg(21587) + "\r\n  " + MessageTranslator.TransMsg(21588) + "\r\n";
			}
			if (this.cBxDoHikiClose.Checked) {
				StrMassg = StrMassg + MessageTranslator.TransMsg(35034) + "\r\n";
			}
			if (this.cBxDoHikiChk.Checked) {
				StrMassg = StrMassg + MessageTranslator.TransMsg(34683);
			}

			// With no check selected, the user is told so and nothing runs.
			if (TextExtensions.isNull(StrMassg)) {
				ColorHelper.MsgS(MessageTranslator.TransMsg(11004)
						 + "\r\n" + MessageTranslator.TransMsg(11005));
				return;
			}

			if (!ColorHelper.MsgDlg(StrMassg)) {
				return;
			}

			Pms = new SlipTable();
			Hiki = new HikiTable();
			SActs = new PrtsTable();

			try {
				ColorHelper.MouseH();

				AppGlobals.LogWritten = false;
				// BeginF is paired with EndF in the finally block.
				SharedState.ErrF.BeginF();

				//注文書の部品が引当表にあるかのチェック
				if (this.cBxDoSlipChk.Checked) {
					// Open slips (KVOL above TJITU, DOSEIBAN 0 or 1). Each child part that applies
					// on the slip's date must have an allocation row under the same PORDER and
					// PEDA.
					if (Pms.GetSQL("Select PORDER,PEDA,CODE,BUMO,OPT,NDATE,PDATE from " + AppStartup.SlipTbl + " where KVOL>TJITU and DOSEIBAN in(0,1) ", false)) {
						AppStartup.Counter.Start("Doing...", Pms.RecordCount);
						do {
							AppStartup.Counter.Count();

							//部品表から
							if (Searcher.SearchPrts(0, Pms.Code, Pms.Bumo, Pms.Opt, out PrtsMM, out ErrStr, 4, 0)) {
								do {
									// The date used to decide whether a parts row applies is
									// NDate, or PDate when SearchPrtsByNDate is off.
									// OyakYuukMemory then filters on it.
									String PrtsDskh = Pms.NDate;
									if (!DisplaySettings.SearchPrtsByNDate) { PrtsDskh = Pms.PDate; }

									if (listHelper.OyakYuukMemory(PrtsDskh, PrtsMM)) {
										//取替マスタ対応
										if (SlipProc.GetChngRc(PrtsMM.KCode, "", Pms.Bumo, -1, out ChngR) == 1) { PrtsMM.KCode = ChngR.NewCode; }

										//引当表
										if (!Hiki.GetSQL("Select PORDER,PEDA,CODE from " + AppStartup.HikiTbl + " where PORDER=" + listHelper.MojiIns(Pms.POrder) + " and PEDA=" + Pms.ProcessBranch + " and CODE=" + listHelper.MojiIns(PrtsMM.KCode), false)) {
											//存在しない
											AppStartup.Log.Write(1, MessageTranslator.TransMsg(34684) + Pms.POrder + MessageTranslator.TransMsg(34685) + Pms.ProcessBranch + MessageTranslator.TransMsg(34686) + PrtsMM.KCode, true);
										}
									}

								} while (Searcher.NextPrts(0, out PrtsMM, out ErrStr, 4, 0));
							}

						} while (Pms.Next());
					}
				}

				//引当表の部品が部品表にあるかのチェック
				if (this.cBxDoPrtsChk.Checked) {
					// Open allocation rows without OPT, joined to their open slip. The allocated
					// code is read as KCODE and the slip's item as CODE.
					if (Hiki.GetSQL("Select h.PORDER,h.PEDA,h.CODE as KCODE,s.CODE,h.NDATE,h.PDATE,s.OPT,s.BUMO from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s where h.KVOL-h.TJITU>0 and h.PORDER=s.PORDER and h.PEDA=s.PEDA and " + listHelper.IsNull("h.OPT") + " and s.DOSEIBAN in(0,1) ", false)) {
						AppStartup.Counter.Start("Doing...", Hiki.RecordCount);
						do {
							AppStartup.Counter.Count();
							// FindFlags is reset for each allocation row and set when a valid
							// parts row of the slip's item has the same child code.
							FindFlags = false;

							//部品表から
							if (Searcher.SearchPrts(0, Hiki.Code, Hiki.Bumo, Hiki.Opt, out PrtsMM, out ErrStr, 4, 0)) {
								do {
									String PrtsDskh = Hiki.NDate;
									if (!DisplaySettings.SearchPrtsByNDate) { PrtsDskh = Hiki.PDate; }
									// The search stops at the first match, so one valid parts row
									// is enough.
									if (listHelper.OyakYuukMemory(PrtsDskh, PrtsMM) && PrtsMM.KCode == Hiki.KCode) {
										FindFlags = true;
										break;
									}
								} while (Searcher.NextPrts(0, out PrtsMM, out ErrStr, 4, 0));
							}

							// No matching parts row: the allocation is logged with its order,
							// branch, child code and parent code.
							if (FindFlags == false) {
								//存在しない
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(11009) + Hiki.POrder + MessageTranslator.TransMsg(34685) + Hiki.ProcessBranch + MessageTranslator.TransMsg(34686) + Hiki.KCode + MessageTranslator.TransMsg(34687) + Hiki.Code, true);
							}
						} while (Hiki.Next());
					}
				}

				//引当残チェック
				if (this.cBxDoHikiClose.Checked) {
					// Allocation rows with a remaining quantity whose slip has no open row under
					// the same PORDER and PEDA.
					if (Hiki.GetSQL("Select h.PORDER,h.PEDA,h.CODE,h.BUMO,h.KVOL,TJITU,h.HIKIKU from " + AppStartup.HikiTbl + " h where KVOL-TJITU>0 and not exists (Select PORDER from " + AppStartup.SlipTbl + " where PORDER=h.PORDER and PEDA=h.PEDA and KVOL>TJITU)", false)) {
						AppStartup.Counter.Start("Doing...", Hiki.RecordCount);
						do {
							AppStartup.Counter.Count();

							// HIKIKU 8 rows are only logged, never changed.
							if (Hiki.HikiKu == 8) {
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(34688) + Hiki.POrder + MessageTranslator.TransMsg(34689) + Hiki.ProcessBranch + MessageTranslator.TransMsg(34690) + Hiki.Code, true);
							}
							else if ((0 < listHelper.GetInt("Select Count(PORDER) from " + AppStartup.SActTbl + " where PORDER=" + listHelper.MojiIns(Hiki.POrder) + " and PEDA=" + Hiki.ProcessBranch + " and (AKUBU=" + listHelper.MojiIns("L") + " or(AKUBU=" + listHelper.MojiIns("A") + " and AKUBU2=" + listHelper.MojiIns("L") + "))"))) {
								//出庫依頼中
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(34691) + Hiki.POrder + MessageTranslator.TransMsg(34689) + Hiki.ProcessBranch + MessageTranslator.TransMsg(34690) + Hiki.Code, true);
							}
							else {
								// Rows with a pending SAct request (AKUBU 'L', or 'A' with AKUBU2
								// 'L') are only logged. Otherwise a row whose ActualQuantity is 0
								// is deleted outright.
								if (Hiki.ActualQuantity == 0) {
									listHelper.ExeSQL("delete from " + AppStartup.HikiTbl + " where PORDER=" + listHelper.MojiIns(Hiki.POrder) + " and PEDA=" + Hiki.ProcessBranch + " and CODE=" + listHelper.MojiIns(Hiki.Code) + " and BUMO=" + listHelper.MojiIns(Hiki.Bumo));
								}
								else {
									// Otherwise KVOL is set to TJITU, leaving no remainder, and
									// the change is logged.
									listHelper.ExeSQL("update " + AppStartup.HikiTbl + " set KVOL=TJITU where PORDER=" + listHelper.MojiIns(Hiki.POrder) + " and PEDA=" + Hiki.ProcessBranch + " and CODE=" + listHelper.MojiIns(Hiki.Code) + " and BUMO=" + listHelper.MojiIns(Hiki.Bumo));
								}
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(34692) + Hiki.POrder + MessageTranslator.TransMsg(34689) + Hiki.ProcessBranch + MessageTranslator.TransMsg(34690) + Hiki.Code + MessageTranslator.TransMsg(13126) + Hiki.Bumo, true);
							}
						} while (Hiki.Next());
					}
				}

				//注文書と引当表の数量比率チェック
				if (this.cBxDoHikiChk.Checked) {
					// Open allocation rows paired with an open slip where the allocation quantity
					// is at least the slip quantity, the slip quantity is positive, and one side
					// has a result.
					if (Hiki.GetSQL("Select h.PORDER,h.PEDA,h.CODE,h.KVOL as HVOL,s.KVOL,h.TJITU as JITU,s.TJITU from " + AppStartup.HikiTbl + " h," + AppStartup.SlipTbl + " s where h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.KVOL>h.TJITU and s.KVOL>s.TJITU and h.KVOL>=s.KVOL and s.KVOL>0 and (s.TJITU>0 or h.TJITU>0)", false)) {
						AppStartup.Counter.Start("Doing...", Hiki.RecordCount);
						do {
							AppStartup.Counter.Count();
							// Only whole-number ratios are tested. HVolume 6 over KeyVolume 2
							// gives 3, with no fraction, so the cross products are compared. 6
							// over 4 gives 1.5 and the row is skipped.
							if (ColorHelper.Frac(Hiki.HVolume / Hiki.KeyVolume) == 0 && Hiki.KeyVolume * Hiki.UnitPrice != Hiki.HVolume * Hiki.ActualQuantity) {
								AppStartup.Log.Write(1, MessageTranslator.TransMsg(12709) + Hiki.POrder + MessageTranslator.TransMsg(34689) + Hiki.ProcessBranch + MessageTranslator.TransMsg(34690) + Hiki.Code + MessageTranslator.TransMsg(34693) + ColorHelper.ConvS(Hiki.UnitPrice) + MessageTranslator.TransMsg(34694) + ColorHelper.ConvS(Hiki.ActualQuantity), true);
							}

						} while (Hiki.Next());
					}
				}
			}
			finally {
				// Always frees the readers, stops the counter, ends the error frame and shows the
				// end message, even after an exception.
				Pms.Free();
				Hiki.Free();
				SActs.Free();
				AppStartup.Counter.Stop();
				SharedState.ErrF.EndF();
				ColorHelper.MsgEnd(AppGlobals.EndMsg);
			}
		}

		/// <summary>
		/// 生産計画表の数量と引当表の数量のチェック
		/// </summary>
		/// <param name="LogSw">確認メッセージと結果メッセージを表示する時true.</param>
		public void SeikHikiChk(Boolean LogSw) {
			HikiTable Hiki;
			SeikTable Seik;
			SlipTable PROrDT;
			// Krs holds the Seik row for the current code, section and next-section group; the
			// per-month plan values are read from it.
			AlneNix.TSeikRc Krs = default(AlneNix.TSeikRc);
			Boolean CaleFlag;
			Int32 TukiID;
			String TKkm = "",
					TBumo = "",
					TNextBumo = "";

			new SeikCalendarSync();

			// LogSw false skips both the confirmation and the final "no errors" message.
			if (LogSw) {
				if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(11594)
								 + "\r\n" + MessageTranslator.TransMsg(35722)
								 + AppGlobals.bs_SeibanMSG + MessageTranslator.TransMsg(19428))) {
					return;
				}
			}

			//カレンダーのチェック
			if (!LayoutManager.CaleCheck(true)) {
				// Stops if the calendar check fails, before anything is opened.
				return;
			}

			Hiki = new HikiTable();
			Seik = new SeikTable();
			PROrDT = new SlipTable();
			try {
				// The error frame is opened with the same caption it is closed with in finally.
				SharedState.ErrF.Begin(MessageTranslator.TransMsg(34702));

				ColorHelper.MouseH();
				AppGlobals.LogWritten = false;

				// Remaining allocation quantity from today onward, summed per code, date, section
				// and next section, excluding DOSEIBAN 2 and 4. It is ordered so that rows of one
				// code/section/next-section group arrive together.
				if (Hiki.GetSQL(""
								 + "Select CODE,PDATE,BUMO,NEXTBUMO,Sum(KVOL-TJITU) as KVOL from " + AppStartup.HikiTbl
								 + " where PDATE>=" + listHelper.MojiIns(AppGlobals.Today19S)
								 + " and not" + listHelper.SetKakko("DOSEIBAN in(2,4) ")
								 + " Group by CODE,PDATE,BUMO,NEXTBUMO Order by CODE,BUMO,NEXTBUMO", false
				)) {
					AppStartup.Counter.Start("Doing...", Hiki.RecordCount);
					do {
						AppStartup.Counter.Count();

						//品目・部署・次工程が変わったら生産計画表を読み直す
						if (TKkm != Hiki.Code || TBumo != Hiki.Bumo || TNextBumo != Hiki.NextBumo) {
							// The plan table is re-read only when the group changes. The lookup
							// takes the SKUBU 6 row for that group.
							if (!Seik.GetSQL("Select * from " + AppStartup.SeikTbl + " where CODE=" + listHelper.MojiIns(Hiki.Code) + " and BUMO=" + listHelper.MojiIns(Hiki.Bumo) + " and NEXTBUMO=" + listHelper.MojiIns(Hiki.NextBumo) + " and SKUBU=6", false)) {
								AppStartup.Err.Log(MessageTranslator.TransMsg(11595));
								AppStartup.Err.Log(""
												 + MessageTranslator.TransMsg(34695) + Hiki.Code + MessageTranslator.TransMsg(145) + Hiki.Bumo + MessageTranslator.TransMsg(13128) + Hiki.NextBumo + MessageTranslator.TransMsg(19376) + ColorHelper.CutYMD(Hiki.PDate)
								);
								// In a do-while, continue jumps to the Hiki.Next() test, so the
								// group keys below are not updated and the next row of the same
								// group repeats the lookup and logs again.
								continue;
							}

							// Keeps the whole plan row for the rest of the group.
							Krs = Seik.All;
						}

						//日付から対象の月を求める
						TukiID = ColorHelper.CaleFind(Hiki.PDate, -1, out CaleFlag);

						// CaleFind maps PDate to a month index into Krs.PV. A summed allocation of
						// 120 against a plan of 100 for that month is logged, followed by the
						// slips behind it.
						if (Hiki.KeyVolume > Krs.PV[TukiID]) {
							AppStartup.Err.Log(MessageTranslator.TransMsg(11598));
							AppStartup.Err.Log(MessageTranslator.TransMsg(34695) + Hiki.Code + MessageTranslator.TransMsg(145) + Hiki.Bumo + MessageTranslator.TransMsg(19376) + ColorHelper.CutYMD(Hiki.PDate) + MessageTranslator.TransMsg(11599) + ColorHelper.ConvS(Hiki.KeyVolume) + MessageTranslator.TransMsg(11600) + ColorHelper.ConvS(Krs.PV[TukiID]));

							//該当する注文書を記録する
							if (PROrDT.GetSQL(""
												 + "Select s.PORDER,s.PEDA,s.CODE from " + AppStartup.SlipTbl + " s," + AppStartup.HikiTbl + " h where h.CODE=" + listHelper.MojiIns(Hiki.Code) + " and h.BUMO=" + listHelper.MojiIns(Hiki.Bumo) + " and h.PDATE=" + listHelper.MojiIns(Hiki.PDate) + " and h.PORDER=s.PORDER and h.PEDA=s.PEDA  ", false
							)) {
								do {
									AppStartup.Err.Log(MessageTranslator.TransMsg(34696) + PROrDT.POrder + " " + MessageTranslator.TransMsg(34697) + PROrDT.ProcessBranch + " " + MessageTranslator.TransMsg(7054) + PROrDT.Code);
								} while (PROrDT.Next());
							}
						}

						// Records the group just handled, so the next row skips the lookup when
						// its keys are the same.
						TKkm = Hiki.Code;
						TBumo = Hiki.Bumo;
						TNextBumo = Hiki.NextBumo;
					} while (Hiki.Next());
				}

				// ErrLogCount is read after the loop to decide whether to report a clean run.
				if (LogSw) {
					if (AppStartup.Log.ErrLogCount <= 0) {
						ColorHelper.MsgS(MessageTranslator.TransMsg(11011));
					}
				}
			}
			finally {
				SharedState.ErrF.End(MessageTranslator.TransMsg(34702));

				Hiki.Free();
				Seik.Free();
				PROrDT.Free();
				AppStartup.Counter.Stop();
			}
		}

		private void HandleBtnSeikHikiCheck_Click(object sender, EventArgs e) {
			this.SeikHikiChk(true);
		}

		private void HandleBtnSActRirekiChk_Click(object sender, EventArgs e) {
			this.dPnlSActRirekiChk.Switch(this.dPnlChk);
		}


		/// <summary>
		/// 出庫履歴と引当側（SAct/PAct）の数量の整合性チェック
		/// </summary>
		private void HandlePnlSActRirekiChk_BtnDo_Click(object sender, EventArgs e) {
			DataRowEditor DB;
			String StrMSG = "";

			AccountingFormatter DpSq = new AccountingFormatter(DisplaySettings);
			//引当システムで実行中の処理がある時は処理しない
			if (DpSq.HikiTochuuAri(1)) {
				// Unlike the allocation check, this returns without closing the form.
				return;
			}

			// The prompt lists each selected check; with none selected the user is told and
			// nothing runs.
			if (this.cBxDoJitu0TUVolChk.Checked) {
				StrMSG = MessageTranslator.TransMsg(34698) + "\r\n";
			}
			if (this.cBxDoKariUVol_XHikiChk.Checked) {
				StrMSG = StrMSG + MessageTranslator.TransMsg(25515) + "\r\n";
			}

			if (TextExtensions.isNull(StrMSG)) {
				ColorHelper.MsgS(MessageTranslator.TransMsg(11004) + "\r\n" + MessageTranslator.TransMsg(11005));

				return;
			}

			if (!ColorHelper.MsgDlg(StrMSG)) {
				return;
			}

			DB = new DataRowEditor();
			try {
				AppGlobals.LogWritten = false;

				String sql;
				if (this.cBxDoJitu0TUVolChk.Checked) {
					// History SAct rows (DORIREKIKO=1) other than AKUBU 'A' whose JITU0 is below
					// TUVOL plus KARIUVOL. JITU0 5 with TUVOL 3 and KARIUVOL 4 is listed; JITU0 7
					// or more is not.
					sql = ""
						 + "Select CODE,PORDER,PEDA,BUN,AKUBU,JITU0,TUVOL,KARIUVOL \r\n"
						 + "from " + AppStartup.SActTbl + "\r\n"
						 + " where DORIREKIKO=1 and " + listHelper.NotEqOrNull("JITU0", "(TUVOL+KARIUVOL)") + " and " + AppStartup.LedgerDb.NotEqOrNull("AKUBU", listHelper.MojiIns("A")) + " and(JITU0<(TUVOL+KARIUVOL))";

					if (DB.GetSQL(sql, false)) {

						AppStartup.Log.Write(1, "●" + MessageTranslator.TransMsg(34699), true);

						do {
							AppStartup.Log.Write(1, ""
												 + MessageTranslator.TransMsg(11077) + DB.Code + " " + MessageTranslator.TransMsg(6) + DB.POrder + " " + MessageTranslator.TransMsg(2) + DB.ProcessBranch + " " + MessageTranslator.TransMsg(3) + DB.Portion + "   "
												 + MessageTranslator.TransMsg(30494) + ColorHelper.ConvS(DB.OriginalUnitPrice) + "   "
												 + MessageTranslator.TransMsg(25517) + ColorHelper.ConvS(DB.TotalVolume) + "   "
												 + MessageTranslator.TransMsg(25518) + ColorHelper.ConvS(DB.KariUVol), true);

						} while (DB.Next());
					}

					// The same test on the PAct table, which has no AKUBU filter.
					sql = ""
						 + "Select CODE,PORDER,PEDA,BUN,JITU0,TUVOL,KARIUVOL \r\n"
						 + "from " + AppStartup.PActTbl + "\r\n"
						 + " where DORIREKIKO=1 and JITU0<>(TUVOL+KARIUVOL) and(JITU0<(TUVOL+KARIUVOL))";

					if (DB.GetSQL(sql, false)) {

						AppStartup.Log.Write(1, "●" + MessageTranslator.TransMsg(34700), true);

						do {
							AppStartup.Log.Write(1, ""
												 + MessageTranslator.TransMsg(11077) + DB.Code + " " + MessageTranslator.TransMsg(13014) + DB.POrder + " " + MessageTranslator.TransMsg(2) + DB.ProcessBranch + " " + MessageTranslator.TransMsg(3) + DB.Portion + "   "
												 + MessageTranslator.TransMsg(49) + ColorHelper.ConvS(DB.OriginalUnitPrice) + "   "
												 + MessageTranslator.TransMsg(25517) + ColorHelper.ConvS(DB.TotalVolume) + "   "
												 + MessageTranslator.TransMsg(25518) + ColorHelper.ConvS(DB.KariUVol), true);

						} while (DB.Next());
					}
				}

				if (this.cBxDoKariUVol_XHikiChk.Checked) {
					// Compares each history row's KARIUVOL with the summed KVOL of open
					// allocations plus the KARIVOL of pick rows that point back to it through
					// IPORDER, IEDA and IBUN. The PAct half of the union labels its rows with the
					// literal 'P' in AKUBU.
					sql = listHelper.MakeJoinSQLStr(
						/* select */"Select s.CODE,s.PORDER,s.PEDA,s.BUN,s.AKUBU,s.JITU0,s.TUVOL,s.KARIUVOL,h.CODE as KCODE,h.KVOL,h.IPORDER,h.IEDA,h.IBUN,h.FROMPS "
						/* from */,
						/*			 pact+sact		*/"from (" + listHelper.MakeUnionSQLStr("Union all", new String[] {
							"Select CODE,PORDER,PEDA,BUN,AKUBU                         ,JITU0,TUVOL,KARIUVOL from " + AppStartup.SActTbl + " where DORIREKIKO=1",
							"Select CODE,PORDER,PEDA,BUN," + listHelper.MojiIns_Cast("P") + " as AKUBU,JITU0,TUVOL,KARIUVOL from " + AppStartup.PActTbl + " where DORIREKIKO=1"
						}, "") + ") s "
						/* join */,
						new String[] {
						/*			hiki+pick	*/"full outer join "
												+ "\r\n(Select Sum(p.KVOL) as KVOL,p.CODE,p.IPORDER,p.IEDA,p.IBUN,p.FROMPS \r\n"
												+ "from (" + listHelper.MakeUnionSQLStr("Union all", new String[] {
							"Select CODE,KVOL           ,IPORDER,IEDA,IBUN,FROMPS from " + AppStartup.HikiTbl + " where DORIREKIKO=1 and " + listHelper.IsNotNull("IPORDER") + " and KVOL>TJITU",
							"Select CODE,KARIVOL as KVOL,IPORDER,IEDA,IBUN,FROMPS from " + AppStartup.PickTbl + " where DORIREKIKO=1 and " + listHelper.IsNotNull("IPORDER")
						}, "") + ") p \r\n group by p.CODE,p.IPORDER,p.IEDA,p.IBUN,p.FROMPS) h \r\n" + "on h.IPORDER=s.PORDER and h.IEDA=s.PEDA and h.IBUN=s.BUN "
						}
						/* where */, "where (" + listHelper.NullFunc0("s.KARIUVOL") + "<>" + listHelper.NullFunc0("h.KVOL") + ")");

					// NullFunc0 wraps both sides of the comparison, so a history row with no
					// allocations or pick rows is listed whenever its KARIUVOL differs from the
					// NullFunc0 form of the missing sum.
					if (DB.GetSQL(sql, false)) {

						AppStartup.Log.Write(1, "●" + MessageTranslator.TransMsg(34701), true);

						do {
							// The full outer join yields rows that have only one side. Rows where
							// both order numbers are empty are skipped.
							if (!TextExtensions.isNull(DB.POrder) || !TextExtensions.isNull(DB.iPOrder)) {
								String sCode;
								String sOrder;
								String sEda;
								String sBun;
								String ssFrom;
								String ss;
								// When the history side exists its keys are shown. Otherwise the
								// allocation side's KCODE, IPORDER, IEDA and IBUN are shown, with
								// FROMPS deciding PACT or SACT.
								if (TextExtensions.isNotNull(DB.POrder)) {
									sCode = DB.Code;
									sOrder = DB.POrder;
									sEda = DB.ProcessBranch.ToString();
									sBun = DB.Portion.ToString();
									// AccountClass 'P' marks a PAct row from the union above;
									// anything else is shown as SACT.
									if (DB.AccountClass == "P") {
										ssFrom = "PACT";
									}
									else {
										ssFrom = "SACT";
									}
								}
								else {
									sCode = DB.KCode;
									sOrder = DB.iPOrder;
									sEda = DB.iEda.ToString();
									sBun = DB.iBun.ToString();
									if (DB.fromPS == "P") {
										ssFrom = "PACT";
									}
									else {
										ssFrom = "SACT";
									}
								}
								// The order label message differs between SACT and PACT rows.
								if (ssFrom == "SACT") {
									ss = MessageTranslator.TransMsg(6) + sOrder + " " + MessageTranslator.TransMsg(2) + sEda + " " + MessageTranslator.TransMsg(3) + sBun;
								}
								else
								{
									ss = MessageTranslator.TransMsg(13014) + sOrder + " " + MessageTranslator.TransMsg(2) + sEda + " " + MessageTranslator.TransMsg(3) + sBun;
								}
								AppStartup.Log.Write(1, ""
													 + MessageTranslator.TransMsg(11077) + sCode + " [" + ssFrom + "]" + ss + "   "
													 + MessageTranslator.TransMsg(25518) + ColorHelper.ConvS(DB.KariUVol) + "   "
													 + MessageTranslator.TransMsg(25522) + ColorHelper.ConvS(DB.KeyVolume), true);
							}
						} while (DB.Next());
					}
				}
			}
			finally {
				// Frees the reader and shows the end message even after an exception.
				DB.Free();
				ColorHelper.MsgEnd(AppGlobals.EndMsg);
			}
		}


		private void HandlePnlTaxHenkou_BtnDo_Click(object sender, EventArgs e) {
			this.dPanelTaxHenkou.Switch(this.dPnlChk);
			// Opens the tax panel and fills the tolerance box with ColorHelper.F45GosaStr applied
			// to PeriodGaku.
			this.NEdtTaxGosa.Text = ColorHelper.F45GosaStr(DisplaySettings.PeriodGaku);
		}

		/// <summary>
		/// 消費税率変更
		/// 指定期間の消費税額を、別の税率で計算し直した値に更新するSQL文を作成します。
		/// 現在の消費税額が NewTax で計算した値と誤差の範囲で一致する行だけが対象です。
		/// </summary>
		/// <seealso cref="HandleBtnChngTaxOldToNew_Click"/>
		private String MakeTaxSQL(Decimal NewTax, Decimal OldTax, String dS, String dE, Int32 MaeFlag, String TableName, Decimal TaxGosa) {
			// Gaku is the SQL expression for the new TAX value and Syouhi the expected current
			// value. KakkoGaku is the decimal scale and KakkoHasuu the matching tolerance.
			String Gaku = "";
			String Syouhi = "";
			String KakkoGaku = "";
			String HasuuStr = "";
			String Koumoku = "";
			String IndexName = "";
			String NEXTBUMO = "";
			String DateSql;
			String SQL = "";
			String KakkoHasuu = "";

			// Percent to fraction: 8 becomes 0.08.
			OldTax = OldTax * 1 / 100;
			NewTax = NewTax * 1 / 100;

			//データベース切替
			switch (listHelper.DBType) {
				// For the two recognised database types, HasuuStr is the ceiling function name and
				// KakkoGaku is 10 to the power PeriodGaku. With PeriodGaku 0 the scale is 1, so
				// amounts round to whole units.
				case AlneNix.TDBType.MSSQLType:
					HasuuStr = "CEILING";
					KakkoGaku = "POWER(10," + ColorHelper.ConvS(DisplaySettings.PeriodGaku) + ")";
					break;
				case AlneNix.TDBType.OracleType:
					HasuuStr = "CEIL";
					KakkoGaku = "POWER(10," + ColorHelper.ConvS(DisplaySettings.PeriodGaku) + ")";
					break;
				default:
					break;
			}

			// Actual and receipt tables take their stored amount column; slip and order tables
			// compute it below.
			if (TableName == AppStartup.SActTbl) {
				Koumoku = "KOUNYUUGAKU";
				IndexName = "FDATE";
			}
			else if (TableName == AppStartup.RActTbl) {
				Koumoku = "URIAGEGAKU";
				IndexName = "FDATE";
			}
			//注文書
			else if (TableName == AppStartup.SlipTbl) {
				// The slip amount is PRICE times KVOL, rounded by the vendor section's HASUUGAKU:
				// 1 rounds up, -1 down, anything else to nearest. PRICE 123.45 and KVOL 3 give
				// 370.35, which becomes 371, 370 or 370.
				Koumoku = "(case (select HASUUGAKU from " + AppStartup.SectTbl + " where BUMO=" + TableName + ".VENDOR) " +
							  "when 1 then " + HasuuStr + "(PRICE*KVOL*" + KakkoGaku + ")/" + KakkoGaku + " " +
							  "when -1 then FLOOR(PRICE*KVOL*" + KakkoGaku + ")/" + KakkoGaku + " " +
							  "else ROUND(PRICE*KVOL," + ColorHelper.ConvS(DisplaySettings.PeriodGaku) + ") " +
						 "end )";
				IndexName = "NDATE";
			}
			//受注
			else if (TableName == AppStartup.ReceTbl) {
				// For orders, the customer whose rounding rule applies is NOUBA when SearchByNouba
				// is on, otherwise CUST.
				if (DisplaySettings.SearchByNouba) {
					NEXTBUMO = "NOUBA";
				}
				else {
					NEXTBUMO = "CUST";
				}

				Koumoku = "(case (select HASUUGAKU from " + AppStartup.CustTbl + " where CUST=" + TableName + "." + NEXTBUMO + ") " +
							"when 1 then " + HasuuStr + "(PRICE*KVOL*" + KakkoGaku + ")/" + KakkoGaku + " " +
							"when -1 then FLOOR(PRICE*KVOL*" + KakkoGaku + ")/" + KakkoGaku + " " +
							"else ROUND(PRICE*KVOL," + ColorHelper.ConvS(DisplaySettings.PeriodGaku) + ") " +
						"end )";
				IndexName = "HDATE";
			}

			//期間の条件
			DateSql = IndexName + ">=" + listHelper.MojiIns(dS) + " and " + IndexName + "<=" + listHelper.MojiIns(dE);

			// 端数条件で分岐
			switch (MaeFlag) {
				// MaeFlag picks the tax rounding: -1 floor, 0 round, 1 ceiling. It also selects
				// which vendors or customers this statement touches.
				case -1:
					Gaku = "FLOOR(" + Koumoku + "*" + listHelper.KakkoF(OldTax) + "*" + KakkoGaku + ")/" + KakkoGaku;	//切り捨て
					Syouhi = "FLOOR(" + Koumoku + "*" + listHelper.KakkoF(NewTax) + "*" + KakkoGaku + ")/" + KakkoGaku;
					break;
				case 0:
					Gaku = "ROUND(" + Koumoku + "*" + listHelper.KakkoF(OldTax) + "," + ColorHelper.ConvS(DisplaySettings.PeriodGaku) + ")";		//四捨五入
					Syouhi = "ROUND(" + Koumoku + "*" + listHelper.KakkoF(NewTax) + "," + ColorHelper.ConvS(DisplaySettings.PeriodGaku) + ")";
					break;
				case 1:
					Gaku = HasuuStr + "(" + Koumoku + "*" + listHelper.KakkoF(OldTax) + "*" + KakkoGaku + ")/" + KakkoGaku;	//切り上げ
					Syouhi = HasuuStr + "(" + Koumoku + "*" + listHelper.KakkoF(NewTax) + "*" + KakkoGaku + ")/" + KakkoGaku;
					break;
				default:
					break;
			}

			//許容誤差が0の場合は最小単位を誤差とする
			if (TaxGosa == 0) {
				// A zero tolerance becomes one step of the scale, e.g. 1.0/POWER(10,0) = 1.
				KakkoHasuu = "(1.0/" + KakkoGaku + ")";
			}
			else {
				KakkoHasuu = listHelper.KakkoF(TaxGosa);
			}

			// Only rows with non-zero TAX in the date range, belonging to a section whose HASUUTAX
			// equals MaeFlag and whose TAX is within the tolerance of Syouhi, are set to Gaku.
			// Example, floor, scale 1, amount 1000, NewTax 8 and OldTax 10: Syouhi is 80 and Gaku
			// 100, so rows with TAX 79 to 81 become 100.
			if (TextExtensions.In(TableName, AppStartup.SActTbl, AppStartup.SlipTbl)) {
				SQL = "Update " + TableName + " set TAX=" + Gaku + "" + listHelper.SetInputDate(false) + "\r\n" +
							"where TAX<>0" +
							" and " + DateSql + "\r\n" +
							"and VENDOR in(Select BUMO from " + AppStartup.SectTbl + " where BUMO=" + TableName + ".VENDOR and HASUUTAX=" + ColorHelper.ConvS(MaeFlag) + ")\r\n" +
							"and (TAX>=((" + Syouhi + ")-" + KakkoHasuu + ") and TAX<=((" + Syouhi + ")+" + KakkoHasuu + "))";
			}
			else if (TextExtensions.In(TableName, AppStartup.RActTbl, AppStartup.ReceTbl)) {
				// Receipt-side tables match on the customer column instead of VENDOR, chosen as
				// above.
				if (DisplaySettings.SearchByNouba) {
					NEXTBUMO = "NOUBA";
				}
				else {
					NEXTBUMO = "CUST";
				}

				SQL = "Update " + TableName + " set TAX=" + Gaku + "" + listHelper.SetInputDate(false) + "\r\n" +
							"where TAX<>0" +
							" and " + DateSql + "\r\n" +
							"and " + NEXTBUMO + " in(Select CUST from " + AppStartup.CustTbl + " where CUST=" + TableName + "." + NEXTBUMO + " and HASUUTAX=" + ColorHelper.ConvS(MaeFlag) + ")\r\n" +
							"and (TAX>=((" + Syouhi + ")-" + KakkoHasuu + ") and TAX<=((" + Syouhi + ")+" + KakkoHasuu + "))";
			}

			// For a table outside the four handled here the result is empty.
			return SQL;
		}

		/// <summary>
		/// 消費税率変更を元に消費税額を計算して、更新する
		/// </summary>
		/// <seealso cref="MakeTaxSQL"/>
		private void HandleBtnChngTaxOldToNew_Click(object sender, EventArgs e) {
			String StartDate,
					EndDate;
			Decimal gosa,		//誤差を含めないと最大１違うのがあります。
					OldTax,
					NewTax;


			// The tolerance must parse as a decimal before anything else is read.
			if (!ColorHelper.IsDcm(this.NEdtTaxGosa.Text)) {//誤差入力判定
				ColorHelper.MsgS(MessageTranslator.TransMsg(46598));
				return;
			}

			decimal.TryParse(this.NEdtTaxGosa.Text, out gosa);

			// The tolerance must lie between 0 and 1.
			if (gosa > 1 || gosa < 0) { //誤差の範囲チェック
				ColorHelper.MsgS(MessageTranslator.TransMsg(46599));
				return;
			}

			if (!ColorHelper.MsgDlg(MessageTranslator.TransMsg(37716))) {
				return;
			}
			// ConvD reads the old and new rates as percentages.
			OldTax = ColorHelper.ConvD(this.NEdtTaxOld.Text);
			NewTax = ColorHelper.ConvD(this.NEdtTaxNew.Text);

			// Only the branch matching sender runs, since each button has its own field.
			if (sender == this.BtnChngTaxNewToOld) {
				StartDate = ColorHelper.SetYMD19S(this.EtSDateNewToOld.Text);
				EndDate = ColorHelper.SetYMD19S(this.EtEDateNewToOld.Text);

				// NewToOld passes the UI new rate as the match rate and the old rate as the
				// target, so rows taxed at the new rate are rewritten at the old one. Three
				// statements, one per rounding flag, cover sections whose HASUUTAX is -1, 0 or 1.
				listHelper.ExeSQL(this.MakeTaxSQL(NewTax, OldTax, StartDate, EndDate, -1, AppStartup.SActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(NewTax, OldTax, StartDate, EndDate, 0, AppStartup.SActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(NewTax, OldTax, StartDate, EndDate, 1, AppStartup.SActTbl, gosa));
			}
			if (sender == this.BtnChngTaxOldToNew) {
				StartDate = ColorHelper.SetYMD19S(this.EtSDateOldToNew.Text);
				EndDate = ColorHelper.SetYMD19S(this.EtEDateOldToNew.Text);

				// OldToNew swaps the arguments, so rows that match the old rate are rewritten at
				// the new rate.
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, -1, AppStartup.SActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 0, AppStartup.SActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 1, AppStartup.SActTbl, gosa));
			}
			if (sender == this.BtnChngTaxNewToOld_J) {
				StartDate = ColorHelper.SetYMD19S(this.EtSDateNewToOld_J.Text);
				EndDate = ColorHelper.SetYMD19S(this.EtEDateNewToOld_J.Text);

				// The _J buttons do the same on RActTbl, matching customers instead of vendor
				// sections.
				listHelper.ExeSQL(this.MakeTaxSQL(NewTax, OldTax, StartDate, EndDate, -1, AppStartup.RActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(NewTax, OldTax, StartDate, EndDate, 0, AppStartup.RActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(NewTax, OldTax, StartDate, EndDate, 1, AppStartup.RActTbl, gosa));
			}
			if (sender == this.BtnChngTaxOldToNew_J) {
				StartDate = ColorHelper.SetYMD19S(this.EtSDateOldToNew_J.Text);
				EndDate = ColorHelper.SetYMD19S(this.EtEDateOldToNew_J.Text);

				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, -1, AppStartup.RActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 0, AppStartup.RActTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 1, AppStartup.RActTbl, gosa));
			}
			if (sender == this.BtnChngTaxOldToNew_SL) {
				StartDate = ColorHelper.SetYMD19S(this.EtSDateOldToNew_SL.Text);
				EndDate = ColorHelper.SetYMD19S(this.EtEDateOldToNew_SL.Text);

				// Slip rows use the computed PRICE*KVOL amount and NDATE for the range.
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, -1, AppStartup.SlipTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 0, AppStartup.SlipTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 1, AppStartup.SlipTbl, gosa));
			}
			if (sender == this.BtnChngTaxOldToNew_RE) {
				StartDate = ColorHelper.SetYMD19S(this.EtSDateOldToNew_RE.Text);
				EndDate = ColorHelper.SetYMD19S(this.EtEDateOldToNew_RE.Text);

				// Order rows use the computed amount and HDATE, with the customer chosen by
				// SearchByNouba.
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, -1, AppStartup.ReceTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 0, AppStartup.ReceTbl, gosa));
				listHelper.ExeSQL(this.MakeTaxSQL(OldTax, NewTax, StartDate, EndDate, 1, AppStartup.ReceTbl, gosa));
			}
			// Shown after any button, even if no branch ran.
			ColorHelper.MsgS(AppGlobals.EndMsg);
		}

		/// <summary>
		/// マスタにないデータの情報をログに書き出します
		/// </summary>
		/// <param name="MainTableName">マスタテーブル名</param>
		/// <param name="TableName">対象テーブル名</param>
		/// <param name="bMast">対象データ</param>
		/// <param name="Fields">追加で出力する項目(カンマ区切り)</param>
		/// <param name="HenkouSaki">納入先でチェックした時true</param>
		/// <param name="Gap">項目の区切り文字</param>
		private void WriteLog(String MainTableName, String TableName, DataRowEditor bMast, String Fields = "", Boolean HenkouSaki = false, String Gap = "  ") {
			//処理内容：ログ書き出し
			//判    断：無し
			//変数修正：無し
			System.Collections.Generic.List<String> IndexList = new List<string>();
			// ss becomes the field=value list and ss2 the CUST-or-NOUBA note for order tables.
			string ss = "";
			string ss2 = "";

			// テーブルのIndexを一覧にして出力する
			if (listHelper.IDTbls.ContainsKey(TableName)) {
				// Hiki and HAct use Index2; other tables in IDTbls use Index1 when it is defined.
				// Primary-key fields are appended in both cases, and other tables use only the
				// primary key.
				if (TextExtensions.In(TableName, AppStartup.HikiTbl, AppStartup.HActTbl)) {
					IndexList = AppStartup.Teigi.GetTable(TableName).Index2.FieldStrs;
				}
				else if (AppStartup.Teigi.GetTable(TableName).Index1 != null) {
					IndexList = AppStartup.Teigi.GetTable(TableName).Index1.FieldStrs;
				}

				foreach (String sa in AppStartup.Teigi.GetTable(TableName).PrimaryIndex.FieldStrs) {
					IndexList.Add(sa);
				}
			}
			else {
				//なければKeyを使う
				IndexList = AppStartup.Teigi.GetTable(TableName).PrimaryIndex.FieldStrs;
			}

			// Extra requested fields are added only if the table defines them and they are not
			// already listed.
			if (TextExtensions.isNotNull(Fields)) {
				//指定された項目を追加で出力する。
				string ss3 = "";

				while (TextExtensions.isNotNull(Fields)) {
					ss3 = ColorHelper.CutStr(",", ref Fields, false);

					if (AppStartup.Teigi.GetTable(TableName).GetFieldNameList.Contains(ss3) && !IndexList.Contains(ss3)) {
						IndexList.Add(ss3);
					}
				}
			}

			// Values are read from bMast's current row, so the caller must position the reader on
			// the row to log.
			if (TextExtensions.isNotNull(IndexList)) {
				foreach (String ssTarget in IndexList) {
					ss += Gap + ssTarget + "=" + bMast.GetVal(ssTarget);
				}
			}

			// The leading Gap is removed so the list starts with its first field.
			ss = TextExtensions.RemoveStart(ss, Gap);
			ss = MessageTranslator.TransMsg(32417) + "  " + ss;		//該当データ一覧

			//受注系の得意先チェックは得意先か納入先かを付記する
			if (MainTableName == AppStartup.CustTbl && TextExtensions.In(TableName, AppStartup.ReceTbl, AppStartup.RActTbl)) {
				// For order tables checked against customers, the note says whether NOUBA or CUST
				// was the column checked.
				if (HenkouSaki) {
					ss2 = " " + MessageTranslator.TransMsg(45749);
				}
				else {
					ss2 = " " + MessageTranslator.TransMsg(45750);
				}
			}

			// Heading: master caption, a formatted line naming it, then "<table : caption>" and
			// the field list.
			ss = AppStartup.Teigi.GetTable(MainTableName).TableCaption + MessageTranslator.TransMsg(45751) + ss2 + "\r\n"
					 + string.Format(MessageTranslator.TransMsg(45752), AppStartup.Teigi.GetTable(MainTableName).TableCaption)
					 + "\r\n\r\n<" + TableName + " : " + AppStartup.Teigi.GetTable(TableName).TableCaption + ">\r\n" + ss;

			// For every master except the item table, a second line names the fields whose joined
			// S<field> value is empty, i.e. the columns with no master row.
			if (MainTableName != AppStartup.ItemTbl) {

				//マスタにない項目を一覧にする
				String ss4 = "";
				String ss5 = "";

				// Parent-item checks test CODE, plus NEWCODE for the change table or KCODE for the
				// parts table, matching the joins built in HeadDispData.
				if (MainTableName == AppStartup.HeadTbl) {
					if (TableName == AppStartup.ChngTbl) {
						ss4 = "CODE,NEWCODE";
					}
					else if (TableName == AppStartup.PrtsTbl) {
						ss4 = "CODE,KCODE";
					}
					else {
						ss4 = "CODE";
					}
				}
				else if (MainTableName == AppStartup.SectTbl) {
					// Section checks use the same table-to-column map as SectDispData and DelData.
					string HokanStr = ",HOKAN";
					if (!DisplaySettings.HokanCheck) {
						HokanStr = "";
					}

					if (TableName == AppStartup.TankTbl || TableName == AppStartup.BunkTbl || TableName == AppStartup.JikaTbl || TableName == AppStartup.WorkTbl) {
						ss4 = "VENDOR";
					}
					else if (TableName == AppStartup.ItemTbl || TableName == AppStartup.SlipTbl || TableName == AppStartup.SActTbl) {
						ss4 = "BUMO,VENDOR" + HokanStr;
					}
					else if (TableName == AppStartup.SeibTbl) {
						ss4 = "BUMO";
					}
					else if (TableName == AppStartup.HikiTbl || TableName == AppStartup.HActTbl) {
						ss4 = "BUMO" + HokanStr;
					}
					else if (TableName == AppStartup.ZaikTbl) {
						ss4 = "GENKA" + HokanStr;
					}
					else {
						ss4 = "BUMO";
					}
				}
				else if (MainTableName == AppStartup.CustTbl) {
					// Customer checks test NOUBA or CUST, matching the column CustDispData joined.
					if (HenkouSaki) {
						ss4 = "NOUBA";
					}
					else {
						ss4 = "CUST";
					}
				}

				string ss6 = ss4;
				string ss7 = "";
				while (TextExtensions.isNotNull(ss6)) {
					ss7 = ColorHelper.CutStr(ref ss6);

					// The S-prefixed alias comes from the caller's left join; a field is listed
					// only when its join found nothing.
					if (TextExtensions.isNull(bMast.GetVal("S" + ss7))) {
						ss5 += Gap + ss7 + "=" + bMast.GetVal(ss7);
					}
				}

				ss5 = MessageTranslator.TransMsg(45753) + " " + TextExtensions.RemoveStart(ss5, Gap);

				ss = ss + "\r\n" + "\r\n" + ss5;
			}

			// Every entry is written at the same log level as the other checks.
			AppStartup.Log.Write(1, ss, true);
		}

		/// <summary>
		/// Disposes components when disposing and it was created, then lets the base form dispose
		/// the rest.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates every control and the hub and sub-panels with their headers and button texts
		/// from the message table. It fills the four tab pages with checkboxes checked by default,
		/// and wires the designer events, including the shared handler of the six tax buttons and
		/// the form's Load event. Layout is suspended while the controls are added and resumed at
		/// the end.
		/// </summary>
		private void InitializeComponent() {
			this.dPnlChk = new TransactionPanel();
			this.BtnTaxHenkou = new MacroButton2();
			this.BtnHikiChk = new MacroButton2();
			this.BtnSActRirekiChk = new MacroButton2();
			this.BtnSeikHikiCheck = new MacroButton2();
			this.BtnMasterCheck = new MacroButton2();
			this.label1 = new Label();
			this.BtnZaikCheck = new MacroButton2();
			this.dPnlMasterCheck = new TransactionPanel();
			this.tabControl7 = new TabControl();
			this.tabPage1 = new TabPage();
			this.BtnDoCheckDelHead = new MacroButton2();
			this.BtnDoCheckDispHead = new MacroButton2();
			this.BtnAllCancelHead = new MacroButton2();
			this.BtnAllSelectHead = new MacroButton2();
			this.cBxHeadChkSlip = new BindingCheckBox();
			this.cBxHeadChkRece = new BindingCheckBox();
			this.cBxHeadChkHiki = new BindingCheckBox();
			this.cBxHeadChkKJob = new BindingCheckBox();
			this.cBxHeadChkSeib = new BindingCheckBox();
			this.cBxHeadChkSeik = new BindingCheckBox();
			this.cBxHeadChkDivi = new BindingCheckBox();
			this.cBxHeadChkTank = new BindingCheckBox();
			this.cBxHeadChkChng = new BindingCheckBox();
			this.cBxHeadChkBaik = new BindingCheckBox();
			this.cBxHeadChkBunk = new BindingCheckBox();
			this.cBxHeadChkJika = new BindingCheckBox();
			this.cBxHeadChkKout = new BindingCheckBox();
			this.cBxHeadChkZaik = new BindingCheckBox();
			this.cBxHeadChkPrts = new BindingCheckBox();
			this.cBxHeadChkItem = new BindingCheckBox();
			this.label2 = new Label();
			this.tabPage2 = new TabPage();
			this.BtnDoCheckDelItem = new MacroButton2();
			this.BtnDoCheckDispItem = new MacroButton2();
			this.BtnAllCancelItem = new MacroButton2();
			this.BtnAllSelectItem = new MacroButton2();
			this.cBxItemChkSlip = new BindingCheckBox();
			this.cBxItemChkHiki = new BindingCheckBox();
			this.cBxItemChkKJob = new BindingCheckBox();
			this.cBxItemChkSeib = new BindingCheckBox();
			this.cBxItemChkSeik = new BindingCheckBox();
			this.cBxItemChkDivi = new BindingCheckBox();
			this.cBxItemChkPrts = new BindingCheckBox();
			this.cBxItemChkHead = new BindingCheckBox();
			this.label3 = new Label();
			this.tabPage3 = new TabPage();
			this.BtnDoCheckDelBumo = new MacroButton2();
			this.BtnDoCheckDispBumo = new MacroButton2();
			this.BtnAllCancelBumo = new MacroButton2();
			this.BtnAllSelectBumo = new MacroButton2();
			this.cBxBumoChkSlip = new BindingCheckBox();
			this.cBxBumoChkHiki = new BindingCheckBox();
			this.cBxBumoChkKJob = new BindingCheckBox();
			this.cBxBumoChkSeib = new BindingCheckBox();
			this.cBxBumoChkDivi = new BindingCheckBox();
			this.cBxBumoChkTank = new BindingCheckBox();
			this.cBxBumoChkWork = new BindingCheckBox();
			this.cBxBumoChkSeik = new BindingCheckBox();
			this.cBxBumoChkBunk = new BindingCheckBox();
			this.cBxBumoChkJika = new BindingCheckBox();
			this.cBxBumoChkKout = new BindingCheckBox();
			this.cBxBumoChkZaik = new BindingCheckBox();
			this.cBxBumoChkPrts = new BindingCheckBox();
			this.cBxBumoChkItem = new BindingCheckBox();
			this.label4 = new Label();
			this.tabPage4 = new TabPage();
			this.BtnDoCheckDelCust = new MacroButton2();
			this.BtnDoCheckDispCust = new MacroButton2();
			this.BtnAllCancelCust = new MacroButton2();
			this.BtnAllSelectCust = new MacroButton2();
			this.cBxCustChkSkyu = new BindingCheckBox();
			this.cBxCustChkRece = new BindingCheckBox();
			this.cBxCustChkBaik = new BindingCheckBox();
			this.label5 = new Label();
			this.dPnlHikiChk = new TransactionPanel();
			this.statusStrip1 = new StatusStrip();
			this.cBxDoHikiChk = new BindingCheckBox();
			this.cBxDoHikiClose = new BindingCheckBox();
			this.cBxDoPrtsChk = new BindingCheckBox();
			this.cBxDoSlipChk = new BindingCheckBox();
			this.dPnlSActRirekiChk = new TransactionPanel();
			this.statusStrip2 = new StatusStrip();
			this.cBxDoKariUVol_XHikiChk = new BindingCheckBox();
			this.cBxDoJitu0TUVolChk = new BindingCheckBox();
			this.dPanelTaxHenkou = new TransactionPanel();
			this.label19 = new Label();
			this.label20 = new Label();
			this.label21 = new Label();
			this.EtEDateOldToNew_RE = new TTextBox();
			this.EtSDateOldToNew_RE = new TTextBox();
			this.label23 = new Label();
			this.EtEDateOldToNew_SL = new TTextBox();
			this.EtSDateOldToNew_SL = new TTextBox();
			this.LblChngTaxOldToNew_RE = new Label();
			this.LblChngTaxOldToNew_SL = new Label();
			this.label29 = new Label();
			this.label31 = new Label();
			this.BtnChngTaxOldToNew_RE = new MacroButton2();
			this.BtnChngTaxOldToNew_SL = new MacroButton2();
			this.panel6 = new Panel();
			this.panel8 = new Panel();
			this.label18 = new Label();
			this.label17 = new Label();
			this.label16 = new Label();
			this.label15 = new Label();
			this.label14 = new Label();
			this.NEdtTaxNew = new TTextBox();
			this.NEdtTaxOld = new TTextBox();
			this.label13 = new Label();
			this.EtEDateOldToNew_J = new TTextBox();
			this.EtSDateOldToNew_J = new TTextBox();
			this.label12 = new Label();
			this.EtEDateNewToOld_J = new TTextBox();
			this.EtSDateNewToOld_J = new TTextBox();
			this.label11 = new Label();
			this.EtEDateOldToNew = new TTextBox();
			this.EtSDateOldToNew = new TTextBox();
			this.label10 = new Label();
			this.EtEDateNewToOld = new TTextBox();
			this.EtSDateNewToOld = new TTextBox();
			this.LblChngTaxOldToNew_J = new Label();
			this.LblChngTaxNewToOld_J = new Label();
			this.LblChngTaxOldToNew = new Label();
			this.LblChngTaxNewToOld = new Label();
			this.label9 = new Label();
			this.label8 = new Label();
			this.label7 = new Label();
			this.BtnChngTaxOldToNew_J = new MacroButton2();
			this.BtnChngTaxNewToOld_J = new MacroButton2();
			this.BtnChngTaxOldToNew = new MacroButton2();
			this.BtnChngTaxNewToOld = new MacroButton2();
			this.label6 = new Label();
			this.statusStrip3 = new StatusStrip();
			this.panel4 = new Panel();
			this.panel1 = new Panel();
			this.panel2 = new Panel();
			this.panel3 = new Panel();
			this.NEdtTaxGosa = new TTextBox();
			this.label22 = new Label();
			((System.ComponentModel.ISupportInitialize)this.DataBinder).BeginInit();
			this.dPnlChk.SuspendLayout();
			this.dPnlMasterCheck.SuspendLayout();
			this.tabControl7.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.dPnlHikiChk.SuspendLayout();
			this.dPnlSActRirekiChk.SuspendLayout();
			this.dPanelTaxHenkou.SuspendLayout();
			this.SuspendLayout();
			// 
			// dPnlChk
			// 
			this.dPnlChk._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.dPnlChk._BtnDoText = MessageTranslator.TransMsg(3852);
			this.dPnlChk._CanClose = true;
			this.dPnlChk._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
			this.dPnlChk._HeaderText = MessageTranslator.TransMsg(26393);
			this.dPnlChk.BorderStyle = BorderStyle.FixedSingle;
			this.dPnlChk.Controls.Add(this.BtnTaxHenkou);
			this.dPnlChk.Controls.Add(this.BtnHikiChk);
			this.dPnlChk.Controls.Add(this.BtnSActRirekiChk);
			this.dPnlChk.Controls.Add(this.BtnSeikHikiCheck);
			this.dPnlChk.Controls.Add(this.BtnMasterCheck);
			this.dPnlChk.Controls.Add(this.label1);
			this.dPnlChk.Controls.Add(this.BtnZaikCheck);
			this.dPnlChk.Location = new Point(516, 16);
			this.dPnlChk.MinimumSize = new Size(100, 100);
			this.dPnlChk.Name = "dPnlChk";
			this.dPnlChk.OriginalHeight = 0;
			this.dPnlChk.OriginalWidth = 0;
			this.dPnlChk.Size = new Size(455, 208);
			this.dPnlChk.TabIndex = 0;
			this.dPnlChk.TabStop = true;
			this.dPnlChk.Visible = false;
			// 
			// BtnTaxHenkou
			// 
			this.BtnTaxHenkou.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.BtnTaxHenkou.Location = new Point(43, 144);
			this.BtnTaxHenkou.Margin = new Padding(2);
			this.BtnTaxHenkou.Name = "BtnTaxHenkou";
			this.BtnTaxHenkou.Size = new Size(178, 23);
			this.BtnTaxHenkou.TabIndex = 12;
			this.BtnTaxHenkou.Text = MessageTranslator.TransMsg(37702);
			this.BtnTaxHenkou.UseVisualStyleBackColor = true;
			this.BtnTaxHenkou.Click += new EventHandler(this.HandlePnlTaxHenkou_BtnDo_Click);
			// 
			// BtnHikiChk
			// 
			this.BtnHikiChk.Location = new Point(234, 80);
			this.BtnHikiChk.Margin = new Padding(2);
			this.BtnHikiChk.Name = "BtnHikiChk";
			this.BtnHikiChk.Size = new Size(178, 23);
			this.BtnHikiChk.TabIndex = 9;
			this.BtnHikiChk.Text = MessageTranslator.TransMsg(29174);
			this.BtnHikiChk.UseVisualStyleBackColor = true;
			this.BtnHikiChk.Click += new EventHandler(this.HandleBtnHikiChk_Click);
			// 
			// BtnSActRirekiChk
			// 
			this.BtnSActRirekiChk.Location = new Point(234, 144);
			this.BtnSActRirekiChk.Margin = new Padding(2);
			this.BtnSActRirekiChk.Name = "BtnSActRirekiChk";
			this.BtnSActRirekiChk.Size = new Size(178, 23);
			this.BtnSActRirekiChk.TabIndex = 11;
			this.BtnSActRirekiChk.Text = MessageTranslator.TransMsg(25510);
			this.BtnSActRirekiChk.UseVisualStyleBackColor = true;
			this.BtnSActRirekiChk.Click += new EventHandler(this.HandleBtnSActRirekiChk_Click);
			// 
			// BtnSeikHikiCheck
			// 
			this.BtnSeikHikiCheck.Location = new Point(234, 112);
			this.BtnSeikHikiCheck.Margin = new Padding(2);
			this.BtnSeikHikiCheck.Name = "BtnSeikHikiCheck";
			this.BtnSeikHikiCheck.Size = new Size(178, 23);
			this.BtnSeikHikiCheck.TabIndex = 10;
			this.BtnSeikHikiCheck.Text = MessageTranslator.TransMsg(34702);
			this.BtnSeikHikiCheck.UseVisualStyleBackColor = true;
			this.BtnSeikHikiCheck.Click += new EventHandler(this.HandleBtnSeikHikiCheck_Click);
			// 
			// BtnMasterCheck
			// 
			this.BtnMasterCheck.Location = new Point(43, 80);
			this.BtnMasterCheck.Margin = new Padding(2);
			this.BtnMasterCheck.Name = "BtnMasterCheck";
			this.BtnMasterCheck.Size = new Size(178, 23);
			this.BtnMasterCheck.TabIndex = 6;
			this.BtnMasterCheck.Text = MessageTranslator.TransMsg(4592);
			this.BtnMasterCheck.UseVisualStyleBackColor = true;
			this.BtnMasterCheck.Click += new EventHandler(this.HandleMasterCheck_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.label1.ForeColor = Color.Red;
			this.label1.Location = new Point(20, 37);
			this.label1.Margin = new Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(373, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = MessageTranslator.TransMsg(29136);
			// 
			// BtnZaikCheck
			// 
			this.BtnZaikCheck.Location = new Point(43, 112);
			this.BtnZaikCheck.Margin = new Padding(2);
			this.BtnZaikCheck.Name = "BtnZaikCheck";
			this.BtnZaikCheck.Size = new Size(178, 23);
			this.BtnZaikCheck.TabIndex = 7;
			this.BtnZaikCheck.Text = MessageTranslator.TransMsg(9000);
			this.BtnZaikCheck.UseVisualStyleBackColor = true;
			this.BtnZaikCheck.Click += new EventHandler(this.HandleBtnZaikCheck_Click);
			// 
			// dPnlMasterCheck
			// 
			this.dPnlMasterCheck._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.dPnlMasterCheck._BtnDoText = MessageTranslator.TransMsg(3852);
			this.dPnlMasterCheck._CanClose = true;
			this.dPnlMasterCheck._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
			this.dPnlMasterCheck._HeaderText = MessageTranslator.TransMsg(4592);
			this.dPnlMasterCheck.BackColor = SystemColors.Control;
			this.dPnlMasterCheck.BorderStyle = BorderStyle.FixedSingle;
			this.dPnlMasterCheck.Controls.Add(this.tabControl7);
			this.dPnlMasterCheck.Location = new Point(512, 163);
			this.dPnlMasterCheck.MinimumSize = new Size(100, 100);
			this.dPnlMasterCheck.Name = "dPnlMasterCheck";
			this.dPnlMasterCheck.OriginalHeight = 0;
			this.dPnlMasterCheck.OriginalWidth = 0;
			this.dPnlMasterCheck.Size = new Size(512, 343);
			this.dPnlMasterCheck.TabIndex = 8;
			this.dPnlMasterCheck.TabStop = true;
			this.dPnlMasterCheck.Visible = false;
			// 
			// tabControl7
			// 
			this.tabControl7.Controls.Add(this.tabPage1);
			this.tabControl7.Controls.Add(this.tabPage2);
			this.tabControl7.Controls.Add(this.tabPage3);
			this.tabControl7.Controls.Add(this.tabPage4);
			this.tabControl7.Location = new Point(-1, 25);
			this.tabControl7.Multiline = true;
			this.tabControl7.Name = "tabControl7";
			this.tabControl7.SelectedIndex = 0;
			this.tabControl7.Size = new Size(512, 314);
			this.tabControl7.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.BtnDoCheckDelHead);
			this.tabPage1.Controls.Add(this.BtnDoCheckDispHead);
			this.tabPage1.Controls.Add(this.BtnAllCancelHead);
			this.tabPage1.Controls.Add(this.BtnAllSelectHead);
			this.tabPage1.Controls.Add(this.cBxHeadChkSlip);
			this.tabPage1.Controls.Add(this.cBxHeadChkRece);
			this.tabPage1.Controls.Add(this.cBxHeadChkHiki);
			this.tabPage1.Controls.Add(this.cBxHeadChkKJob);
			this.tabPage1.Controls.Add(this.cBxHeadChkSeib);
			this.tabPage1.Controls.Add(this.cBxHeadChkSeik);
			this.tabPage1.Controls.Add(this.cBxHeadChkDivi);
			this.tabPage1.Controls.Add(this.cBxHeadChkTank);
			this.tabPage1.Controls.Add(this.cBxHeadChkChng);
			this.tabPage1.Controls.Add(this.cBxHeadChkBaik);
			this.tabPage1.Controls.Add(this.cBxHeadChkBunk);
			this.tabPage1.Controls.Add(this.cBxHeadChkJika);
			this.tabPage1.Controls.Add(this.cBxHeadChkKout);
			this.tabPage1.Controls.Add(this.cBxHeadChkZaik);
			this.tabPage1.Controls.Add(this.cBxHeadChkPrts);
			this.tabPage1.Controls.Add(this.cBxHeadChkItem);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Location = new Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new Size(504, 288);
			this.tabPage1.TabIndex = 7;
			this.tabPage1.Text = MessageTranslator.TransMsg(29175);
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// BtnDoCheckDelHead
			// 
			this.BtnDoCheckDelHead.Location = new Point(142, 238);
			this.BtnDoCheckDelHead.Name = "BtnDoCheckDelHead";
			this.BtnDoCheckDelHead.Size = new Size(74, 20);
			this.BtnDoCheckDelHead.TabIndex = 19;
			this.BtnDoCheckDelHead.Text = MessageTranslator.TransMsg(4466);
			this.BtnDoCheckDelHead.UseVisualStyleBackColor = true;
			this.BtnDoCheckDelHead.Click += new EventHandler(this.HandleBtnDoCheckDelHead_Click);
			// 
			// BtnDoCheckDispHead
			// 
			this.BtnDoCheckDispHead.Location = new Point(31, 238);
			this.BtnDoCheckDispHead.Name = "BtnDoCheckDispHead";
			this.BtnDoCheckDispHead.Size = new Size(74, 20);
			this.BtnDoCheckDispHead.TabIndex = 18;
			this.BtnDoCheckDispHead.Text = MessageTranslator.TransMsg(4467);
			this.BtnDoCheckDispHead.UseVisualStyleBackColor = true;
			this.BtnDoCheckDispHead.Click += new EventHandler(this.HandleBtnDoCheckDispHead_Click);
			// 
			// BtnAllCancelHead
			// 
			this.BtnAllCancelHead.ForeColor = Color.Navy;
			this.BtnAllCancelHead.Location = new Point(92, 212);
			this.BtnAllCancelHead.Name = "BtnAllCancelHead";
			this.BtnAllCancelHead.Size = new Size(50, 20);
			this.BtnAllCancelHead.TabIndex = 17;
			this.BtnAllCancelHead.Text = MessageTranslator.TransMsg(6635);
			this.BtnAllCancelHead.UseVisualStyleBackColor = true;
			this.BtnAllCancelHead.Click += new EventHandler(this.HandleBtnAllCancelHead_Click);
			// 
			// BtnAllSelectHead
			// 
			this.BtnAllSelectHead.ForeColor = Color.Navy;
			this.BtnAllSelectHead.Location = new Point(31, 212);
			this.BtnAllSelectHead.Name = "BtnAllSelectHead";
			this.BtnAllSelectHead.Size = new Size(50, 20);
			this.BtnAllSelectHead.TabIndex = 16;
			this.BtnAllSelectHead.Text = MessageTranslator.TransMsg(6634);
			this.BtnAllSelectHead.UseVisualStyleBackColor = true;
			this.BtnAllSelectHead.Click += new EventHandler(this.HandleBtnAllSelectHead_Click);
			// 
			// cBxHeadChkSlip
			// 
			this.cBxHeadChkSlip._PropertyName = "";
			this.cBxHeadChkSlip._Text = MessageTranslator.TransMsg(29176);
			this.cBxHeadChkSlip._UseSSBinding = false;
			this.cBxHeadChkSlip.AutoSize = true;
			this.cBxHeadChkSlip.Checked = true;
			this.cBxHeadChkSlip.CheckState = CheckState.Checked;
			this.cBxHeadChkSlip.Location = new Point(229, 102);
			this.cBxHeadChkSlip.Name = "cBxHeadChkSlip";
			this.cBxHeadChkSlip.Size = new Size(124, 16);
			this.cBxHeadChkSlip.TabIndex = 11;
			this.cBxHeadChkSlip.Text = MessageTranslator.TransMsg(29176);
			this.cBxHeadChkSlip.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkRece
			// 
			this.cBxHeadChkRece._PropertyName = "";
			this.cBxHeadChkRece._Text = MessageTranslator.TransMsg(238);
			this.cBxHeadChkRece._UseSSBinding = false;
			this.cBxHeadChkRece.AutoSize = true;
			this.cBxHeadChkRece.Checked = true;
			this.cBxHeadChkRece.CheckState = CheckState.Checked;
			this.cBxHeadChkRece.Location = new Point(229, 124);
			this.cBxHeadChkRece.Name = "cBxHeadChkRece";
			this.cBxHeadChkRece.Size = new Size(124, 16);
			this.cBxHeadChkRece.TabIndex = 12;
			this.cBxHeadChkRece.Text = MessageTranslator.TransMsg(238);
			this.cBxHeadChkRece.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkHiki
			// 
			this.cBxHeadChkHiki._PropertyName = "";
			this.cBxHeadChkHiki._Text = MessageTranslator.TransMsg(25455);
			this.cBxHeadChkHiki._UseSSBinding = false;
			this.cBxHeadChkHiki.AutoSize = true;
			this.cBxHeadChkHiki.Checked = true;
			this.cBxHeadChkHiki.CheckState = CheckState.Checked;
			this.cBxHeadChkHiki.Location = new Point(229, 146);
			this.cBxHeadChkHiki.Name = "cBxHeadChkHiki";
			this.cBxHeadChkHiki.Size = new Size(128, 16);
			this.cBxHeadChkHiki.TabIndex = 13;
			this.cBxHeadChkHiki.Text = MessageTranslator.TransMsg(25455);
			this.cBxHeadChkHiki.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkKJob
			// 
			this.cBxHeadChkKJob._PropertyName = "";
			this.cBxHeadChkKJob._Text = MessageTranslator.TransMsg(25456);
			this.cBxHeadChkKJob._UseSSBinding = false;
			this.cBxHeadChkKJob.AutoSize = true;
			this.cBxHeadChkKJob.Checked = true;
			this.cBxHeadChkKJob.CheckState = CheckState.Checked;
			this.cBxHeadChkKJob.Location = new Point(317, 235);
			this.cBxHeadChkKJob.Name = "cBxHeadChkKJob";
			this.cBxHeadChkKJob.Size = new Size(128, 16);
			this.cBxHeadChkKJob.TabIndex = 14;
			this.cBxHeadChkKJob.Text = MessageTranslator.TransMsg(25456);
			this.cBxHeadChkKJob.UseVisualStyleBackColor = true;
			this.cBxHeadChkKJob.Visible = false;
			// 
			// cBxHeadChkSeib
			// 
			this.cBxHeadChkSeib._PropertyName = "";
			this.cBxHeadChkSeib._Text = MessageTranslator.TransMsg(9747);
			this.cBxHeadChkSeib._UseSSBinding = false;
			this.cBxHeadChkSeib.AutoSize = true;
			this.cBxHeadChkSeib.Checked = true;
			this.cBxHeadChkSeib.CheckState = CheckState.Checked;
			this.cBxHeadChkSeib.Location = new Point(229, 168);
			this.cBxHeadChkSeib.Name = "cBxHeadChkSeib";
			this.cBxHeadChkSeib.Size = new Size(100, 16);
			this.cBxHeadChkSeib.TabIndex = 15;
			this.cBxHeadChkSeib.Text = MessageTranslator.TransMsg(9747);
			this.cBxHeadChkSeib.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkSeik
			// 
			this.cBxHeadChkSeik._PropertyName = "";
			this.cBxHeadChkSeik._Text = MessageTranslator.TransMsg(772);
			this.cBxHeadChkSeik._UseSSBinding = false;
			this.cBxHeadChkSeik.AutoSize = true;
			this.cBxHeadChkSeik.Checked = true;
			this.cBxHeadChkSeik.CheckState = CheckState.Checked;
			this.cBxHeadChkSeik.Location = new Point(229, 80);
			this.cBxHeadChkSeik.Name = "cBxHeadChkSeik";
			this.cBxHeadChkSeik.Size = new Size(84, 16);
			this.cBxHeadChkSeik.TabIndex = 10;
			this.cBxHeadChkSeik.Text = MessageTranslator.TransMsg(772);
			this.cBxHeadChkSeik.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkDivi
			// 
			this.cBxHeadChkDivi._PropertyName = "";
			this.cBxHeadChkDivi._Text = MessageTranslator.TransMsg(13057);
			this.cBxHeadChkDivi._UseSSBinding = false;
			this.cBxHeadChkDivi.AutoSize = true;
			this.cBxHeadChkDivi.Checked = true;
			this.cBxHeadChkDivi.CheckState = CheckState.Checked;
			this.cBxHeadChkDivi.Location = new Point(31, 146);
			this.cBxHeadChkDivi.Name = "cBxHeadChkDivi";
			this.cBxHeadChkDivi.Size = new Size(108, 16);
			this.cBxHeadChkDivi.TabIndex = 6;
			this.cBxHeadChkDivi.Text = MessageTranslator.TransMsg(13057);
			this.cBxHeadChkDivi.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkTank
			// 
			this.cBxHeadChkTank._PropertyName = "";
			this.cBxHeadChkTank._Text = MessageTranslator.TransMsg(759);
			this.cBxHeadChkTank._UseSSBinding = false;
			this.cBxHeadChkTank.AutoSize = true;
			this.cBxHeadChkTank.Checked = true;
			this.cBxHeadChkTank.CheckState = CheckState.Checked;
			this.cBxHeadChkTank.Location = new Point(31, 168);
			this.cBxHeadChkTank.Name = "cBxHeadChkTank";
			this.cBxHeadChkTank.Size = new Size(84, 16);
			this.cBxHeadChkTank.TabIndex = 7;
			this.cBxHeadChkTank.Text = MessageTranslator.TransMsg(759);
			this.cBxHeadChkTank.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkChng
			// 
			this.cBxHeadChkChng._PropertyName = "";
			this.cBxHeadChkChng._Text = MessageTranslator.TransMsg(766);
			this.cBxHeadChkChng._UseSSBinding = false;
			this.cBxHeadChkChng.AutoSize = true;
			this.cBxHeadChkChng.Checked = true;
			this.cBxHeadChkChng.CheckState = CheckState.Checked;
			this.cBxHeadChkChng.Location = new Point(229, 38);
			this.cBxHeadChkChng.Name = "cBxHeadChkChng";
			this.cBxHeadChkChng.Size = new Size(93, 16);
			this.cBxHeadChkChng.TabIndex = 8;
			this.cBxHeadChkChng.Text = MessageTranslator.TransMsg(766);
			this.cBxHeadChkChng.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkBaik
			// 
			this.cBxHeadChkBaik._PropertyName = "";
			this.cBxHeadChkBaik._Text = MessageTranslator.TransMsg(768);
			this.cBxHeadChkBaik._UseSSBinding = false;
			this.cBxHeadChkBaik.AutoSize = true;
			this.cBxHeadChkBaik.Checked = true;
			this.cBxHeadChkBaik.CheckState = CheckState.Checked;
			this.cBxHeadChkBaik.Location = new Point(229, 59);
			this.cBxHeadChkBaik.Name = "cBxHeadChkBaik";
			this.cBxHeadChkBaik.Size = new Size(84, 16);
			this.cBxHeadChkBaik.TabIndex = 9;
			this.cBxHeadChkBaik.Text = MessageTranslator.TransMsg(768);
			this.cBxHeadChkBaik.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkBunk
			// 
			this.cBxHeadChkBunk._PropertyName = "";
			this.cBxHeadChkBunk._Text = MessageTranslator.TransMsg(4468);
			this.cBxHeadChkBunk._UseSSBinding = false;
			this.cBxHeadChkBunk.AutoSize = true;
			this.cBxHeadChkBunk.Checked = true;
			this.cBxHeadChkBunk.CheckState = CheckState.Checked;
			this.cBxHeadChkBunk.Location = new Point(31, 124);
			this.cBxHeadChkBunk.Name = "cBxHeadChkBunk";
			this.cBxHeadChkBunk.Size = new Size(108, 16);
			this.cBxHeadChkBunk.TabIndex = 5;
			this.cBxHeadChkBunk.Text = MessageTranslator.TransMsg(4468);
			this.cBxHeadChkBunk.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkJika
			// 
			this.cBxHeadChkJika._PropertyName = "";
			this.cBxHeadChkJika._Text = MessageTranslator.TransMsg(13056);
			this.cBxHeadChkJika._UseSSBinding = false;
			this.cBxHeadChkJika.AutoSize = true;
			this.cBxHeadChkJika.Checked = true;
			this.cBxHeadChkJika.CheckState = CheckState.Checked;
			this.cBxHeadChkJika.Location = new Point(31, 102);
			this.cBxHeadChkJika.Name = "cBxHeadChkJika";
			this.cBxHeadChkJika.Size = new Size(108, 16);
			this.cBxHeadChkJika.TabIndex = 4;
			this.cBxHeadChkJika.Text = MessageTranslator.TransMsg(13056);
			this.cBxHeadChkJika.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkKout
			// 
			this.cBxHeadChkKout._PropertyName = "";
			this.cBxHeadChkKout._Text = MessageTranslator.TransMsg(13055);
			this.cBxHeadChkKout._UseSSBinding = false;
			this.cBxHeadChkKout.AutoSize = true;
			this.cBxHeadChkKout.Checked = true;
			this.cBxHeadChkKout.CheckState = CheckState.Checked;
			this.cBxHeadChkKout.Location = new Point(317, 211);
			this.cBxHeadChkKout.Name = "cBxHeadChkKout";
			this.cBxHeadChkKout.Size = new Size(84, 16);
			this.cBxHeadChkKout.TabIndex = 3;
			this.cBxHeadChkKout.Text = MessageTranslator.TransMsg(13055);
			this.cBxHeadChkKout.UseVisualStyleBackColor = true;
			this.cBxHeadChkKout.Visible = false;
			// 
			// cBxHeadChkZaik
			// 
			this.cBxHeadChkZaik._PropertyName = "";
			this.cBxHeadChkZaik._Text = MessageTranslator.TransMsg(8552);
			this.cBxHeadChkZaik._UseSSBinding = false;
			this.cBxHeadChkZaik.AutoSize = true;
			this.cBxHeadChkZaik.Checked = true;
			this.cBxHeadChkZaik.CheckState = CheckState.Checked;
			this.cBxHeadChkZaik.Location = new Point(31, 80);
			this.cBxHeadChkZaik.Name = "cBxHeadChkZaik";
			this.cBxHeadChkZaik.Size = new Size(72, 16);
			this.cBxHeadChkZaik.TabIndex = 2;
			this.cBxHeadChkZaik.Text = MessageTranslator.TransMsg(8552);
			this.cBxHeadChkZaik.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkPrts
			// 
			this.cBxHeadChkPrts._PropertyName = "";
			this.cBxHeadChkPrts._Text = MessageTranslator.TransMsg(756);
			this.cBxHeadChkPrts._UseSSBinding = false;
			this.cBxHeadChkPrts.AutoSize = true;
			this.cBxHeadChkPrts.Checked = true;
			this.cBxHeadChkPrts.CheckState = CheckState.Checked;
			this.cBxHeadChkPrts.Location = new Point(31, 59);
			this.cBxHeadChkPrts.Name = "cBxHeadChkPrts";
			this.cBxHeadChkPrts.Size = new Size(84, 16);
			this.cBxHeadChkPrts.TabIndex = 1;
			this.cBxHeadChkPrts.Text = MessageTranslator.TransMsg(756);
			this.cBxHeadChkPrts.UseVisualStyleBackColor = true;
			// 
			// cBxHeadChkItem
			// 
			this.cBxHeadChkItem._PropertyName = "";
			this.cBxHeadChkItem._Text = MessageTranslator.TransMsg(31933);
			this.cBxHeadChkItem._UseSSBinding = false;
			this.cBxHeadChkItem.AutoSize = true;
			this.cBxHeadChkItem.Checked = true;
			this.cBxHeadChkItem.CheckState = CheckState.Checked;
			this.cBxHeadChkItem.Location = new Point(31, 38);
			this.cBxHeadChkItem.Name = "cBxHeadChkItem";
			this.cBxHeadChkItem.Size = new Size(121, 16);
			this.cBxHeadChkItem.TabIndex = 0;
			this.cBxHeadChkItem.Text = MessageTranslator.TransMsg(31933);
			this.cBxHeadChkItem.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(16, 15);
			this.label2.Name = "label2";
			this.label2.Size = new Size(84, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = MessageTranslator.TransMsg(4465);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.BtnDoCheckDelItem);
			this.tabPage2.Controls.Add(this.BtnDoCheckDispItem);
			this.tabPage2.Controls.Add(this.BtnAllCancelItem);
			this.tabPage2.Controls.Add(this.BtnAllSelectItem);
			this.tabPage2.Controls.Add(this.cBxItemChkSlip);
			this.tabPage2.Controls.Add(this.cBxItemChkHiki);
			this.tabPage2.Controls.Add(this.cBxItemChkKJob);
			this.tabPage2.Controls.Add(this.cBxItemChkSeib);
			this.tabPage2.Controls.Add(this.cBxItemChkSeik);
			this.tabPage2.Controls.Add(this.cBxItemChkDivi);
			this.tabPage2.Controls.Add(this.cBxItemChkPrts);
			this.tabPage2.Controls.Add(this.cBxItemChkHead);
			this.tabPage2.Controls.Add(this.label3);
			this.tabPage2.Location = new Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new Size(504, 288);
			this.tabPage2.TabIndex = 6;
			this.tabPage2.Text = MessageTranslator.TransMsg(29177);
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// BtnDoCheckDelItem
			// 
			this.BtnDoCheckDelItem.Location = new Point(142, 238);
			this.BtnDoCheckDelItem.Name = "BtnDoCheckDelItem";
			this.BtnDoCheckDelItem.Size = new Size(74, 20);
			this.BtnDoCheckDelItem.TabIndex = 11;
			this.BtnDoCheckDelItem.Text = MessageTranslator.TransMsg(4466);
			this.BtnDoCheckDelItem.UseVisualStyleBackColor = true;
			this.BtnDoCheckDelItem.Click += new EventHandler(this.HandleBtnDoCheckDelItem_Click);
			// 
			// BtnDoCheckDispItem
			// 
			this.BtnDoCheckDispItem.Location = new Point(31, 238);
			this.BtnDoCheckDispItem.Name = "BtnDoCheckDispItem";
			this.BtnDoCheckDispItem.Size = new Size(74, 20);
			this.BtnDoCheckDispItem.TabIndex = 10;
			this.BtnDoCheckDispItem.Text = MessageTranslator.TransMsg(4467);
			this.BtnDoCheckDispItem.UseVisualStyleBackColor = true;
			this.BtnDoCheckDispItem.Click += new EventHandler(this.HandleBtnDoCheckDispItem_Click);
			// 
			// BtnAllCancelItem
			// 
			this.BtnAllCancelItem.ForeColor = Color.Navy;
			this.BtnAllCancelItem.Location = new Point(92, 212);
			this.BtnAllCancelItem.Name = "BtnAllCancelItem";
			this.BtnAllCancelItem.Size = new Size(50, 20);
			this.BtnAllCancelItem.TabIndex = 9;
			this.BtnAllCancelItem.Text = MessageTranslator.TransMsg(6635);
			this.BtnAllCancelItem.UseVisualStyleBackColor = true;
			this.BtnAllCancelItem.Click += new EventHandler(this.HandleBtnAllCancelItem_Click);
			// 
			// BtnAllSelectItem
			// 
			this.BtnAllSelectItem.ForeColor = Color.Navy;
			this.BtnAllSelectItem.Location = new Point(31, 212);
			this.BtnAllSelectItem.Name = "BtnAllSelectItem";
			this.BtnAllSelectItem.Size = new Size(50, 20);
			this.BtnAllSelectItem.TabIndex = 8;
			this.BtnAllSelectItem.Text = MessageTranslator.TransMsg(6634);
			this.BtnAllSelectItem.UseVisualStyleBackColor = true;
			this.BtnAllSelectItem.Click += new EventHandler(this.HandleBtnAllSelectItem_Click);
			// 
			// cBxItemChkSlip
			// 
			this.cBxItemChkSlip._PropertyName = "";
			this.cBxItemChkSlip._Text = MessageTranslator.TransMsg(29176);
			this.cBxItemChkSlip._UseSSBinding = false;
			this.cBxItemChkSlip.AutoSize = true;
			this.cBxItemChkSlip.Checked = true;
			this.cBxItemChkSlip.CheckState = CheckState.Checked;
			this.cBxItemChkSlip.Location = new Point(227, 38);
			this.cBxItemChkSlip.Name = "cBxItemChkSlip";
			this.cBxItemChkSlip.Size = new Size(124, 16);
			this.cBxItemChkSlip.TabIndex = 4;
			this.cBxItemChkSlip.Text = MessageTranslator.TransMsg(29176);
			this.cBxItemChkSlip.UseVisualStyleBackColor = true;
			// 
			// cBxItemChkHiki
			// 
			this.cBxItemChkHiki._PropertyName = "";
			this.cBxItemChkHiki._Text = MessageTranslator.TransMsg(25455);
			this.cBxItemChkHiki._UseSSBinding = false;
			this.cBxItemChkHiki.AutoSize = true;
			this.cBxItemChkHiki.Checked = true;
			this.cBxItemChkHiki.CheckState = CheckState.Checked;
			this.cBxItemChkHiki.Location = new Point(227, 59);
			this.cBxItemChkHiki.Name = "cBxItemChkHiki";
			this.cBxItemChkHiki.Size = new Size(128, 16);
			this.cBxItemChkHiki.TabIndex = 5;
			this.cBxItemChkHiki.Text = MessageTranslator.TransMsg(25455);
			this.cBxItemChkHiki.UseVisualStyleBackColor = true;
			// 
			// cBxItemChkKJob
			// 
			this.cBxItemChkKJob._PropertyName = "";
			this.cBxItemChkKJob._Text = MessageTranslator.TransMsg(25456);
			this.cBxItemChkKJob._UseSSBinding = false;
			this.cBxItemChkKJob.AutoSize = true;
			this.cBxItemChkKJob.Checked = true;
			this.cBxItemChkKJob.CheckState = CheckState.Checked;
			this.cBxItemChkKJob.Location = new Point(270, 162);
			this.cBxItemChkKJob.Name = "cBxItemChkKJob";
			this.cBxItemChkKJob.Size = new Size(128, 16);
			this.cBxItemChkKJob.TabIndex = 6;
			this.cBxItemChkKJob.Text = MessageTranslator.TransMsg(25456);
			this.cBxItemChkKJob.UseVisualStyleBackColor = true;
			this.cBxItemChkKJob.Visible = false;
			// 
			// cBxItemChkSeib
			// 
			this.cBxItemChkSeib._PropertyName = "";
			this.cBxItemChkSeib._Text = MessageTranslator.TransMsg(9747);
			this.cBxItemChkSeib._UseSSBinding = false;
			this.cBxItemChkSeib.AutoSize = true;
			this.cBxItemChkSeib.Checked = true;
			this.cBxItemChkSeib.CheckState = CheckState.Checked;
			this.cBxItemChkSeib.Location = new Point(227, 81);
			this.cBxItemChkSeib.Name = "cBxItemChkSeib";
			this.cBxItemChkSeib.Size = new Size(100, 16);
			this.cBxItemChkSeib.TabIndex = 7;
			this.cBxItemChkSeib.Text = MessageTranslator.TransMsg(9747);
			this.cBxItemChkSeib.UseVisualStyleBackColor = true;
			// 
			// cBxItemChkSeik
			// 
			this.cBxItemChkSeik._PropertyName = "";
			this.cBxItemChkSeik._Text = MessageTranslator.TransMsg(772);
			this.cBxItemChkSeik._UseSSBinding = false;
			this.cBxItemChkSeik.AutoSize = true;
			this.cBxItemChkSeik.Checked = true;
			this.cBxItemChkSeik.CheckState = CheckState.Checked;
			this.cBxItemChkSeik.Location = new Point(31, 101);
			this.cBxItemChkSeik.Name = "cBxItemChkSeik";
			this.cBxItemChkSeik.Size = new Size(84, 16);
			this.cBxItemChkSeik.TabIndex = 3;
			this.cBxItemChkSeik.Text = MessageTranslator.TransMsg(772);
			this.cBxItemChkSeik.UseVisualStyleBackColor = true;
			// 
			// cBxItemChkDivi
			// 
			this.cBxItemChkDivi._PropertyName = "";
			this.cBxItemChkDivi._Text = MessageTranslator.TransMsg(13057);
			this.cBxItemChkDivi._UseSSBinding = false;
			this.cBxItemChkDivi.AutoSize = true;
			this.cBxItemChkDivi.Checked = true;
			this.cBxItemChkDivi.CheckState = CheckState.Checked;
			this.cBxItemChkDivi.Location = new Point(31, 80);
			this.cBxItemChkDivi.Name = "cBxItemChkDivi";
			this.cBxItemChkDivi.Size = new Size(108, 16);
			this.cBxItemChkDivi.TabIndex = 2;
			this.cBxItemChkDivi.Text = MessageTranslator.TransMsg(13057);
			this.cBxItemChkDivi.UseVisualStyleBackColor = true;
			// 
			// cBxItemChkPrts
			// 
			this.cBxItemChkPrts._PropertyName = "";
			this.cBxItemChkPrts._Text = MessageTranslator.TransMsg(756);
			this.cBxItemChkPrts._UseSSBinding = false;
			this.cBxItemChkPrts.AutoSize = true;
			this.cBxItemChkPrts.Checked = true;
			this.cBxItemChkPrts.CheckState = CheckState.Checked;
			this.cBxItemChkPrts.Location = new Point(31, 59);
			this.cBxItemChkPrts.Name = "cBxItemChkPrts";
			this.cBxItemChkPrts.Size = new Size(84, 16);
			this.cBxItemChkPrts.TabIndex = 1;
			this.cBxItemChkPrts.Text = MessageTranslator.TransMsg(756);
			this.cBxItemChkPrts.UseVisualStyleBackColor = true;
			// 
			// cBxItemChkHead
			// 
			this.cBxItemChkHead._PropertyName = "";
			this.cBxItemChkHead._Text = MessageTranslator.TransMsg(26776);
			this.cBxItemChkHead._UseSSBinding = false;
			this.cBxItemChkHead.AutoSize = true;
			this.cBxItemChkHead.Checked = true;
			this.cBxItemChkHead.CheckState = CheckState.Checked;
			this.cBxItemChkHead.Location = new Point(31, 38);
			this.cBxItemChkHead.Name = "cBxItemChkHead";
			this.cBxItemChkHead.Size = new Size(121, 16);
			this.cBxItemChkHead.TabIndex = 0;
			this.cBxItemChkHead.Text = MessageTranslator.TransMsg(26776);
			this.cBxItemChkHead.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(16, 15);
			this.label3.Name = "label3";
			this.label3.Size = new Size(84, 12);
			this.label3.TabIndex = 21;
			this.label3.Text = MessageTranslator.TransMsg(4465);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.BtnDoCheckDelBumo);
			this.tabPage3.Controls.Add(this.BtnDoCheckDispBumo);
			this.tabPage3.Controls.Add(this.BtnAllCancelBumo);
			this.tabPage3.Controls.Add(this.BtnAllSelectBumo);
			this.tabPage3.Controls.Add(this.cBxBumoChkSlip);
			this.tabPage3.Controls.Add(this.cBxBumoChkHiki);
			this.tabPage3.Controls.Add(this.cBxBumoChkKJob);
			this.tabPage3.Controls.Add(this.cBxBumoChkSeib);
			this.tabPage3.Controls.Add(this.cBxBumoChkDivi);
			this.tabPage3.Controls.Add(this.cBxBumoChkTank);
			this.tabPage3.Controls.Add(this.cBxBumoChkWork);
			this.tabPage3.Controls.Add(this.cBxBumoChkSeik);
			this.tabPage3.Controls.Add(this.cBxBumoChkBunk);
			this.tabPage3.Controls.Add(this.cBxBumoChkJika);
			this.tabPage3.Controls.Add(this.cBxBumoChkKout);
			this.tabPage3.Controls.Add(this.cBxBumoChkZaik);
			this.tabPage3.Controls.Add(this.cBxBumoChkPrts);
			this.tabPage3.Controls.Add(this.cBxBumoChkItem);
			this.tabPage3.Controls.Add(this.label4);
			this.tabPage3.Location = new Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new Padding(3);
			this.tabPage3.Size = new Size(504, 288);
			this.tabPage3.TabIndex = 1;
			this.tabPage3.Text = MessageTranslator.TransMsg(3837);
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// BtnDoCheckDelBumo
			// 
			this.BtnDoCheckDelBumo.Location = new Point(142, 238);
			this.BtnDoCheckDelBumo.Name = "BtnDoCheckDelBumo";
			this.BtnDoCheckDelBumo.Size = new Size(74, 20);
			this.BtnDoCheckDelBumo.TabIndex = 17;
			this.BtnDoCheckDelBumo.Text = MessageTranslator.TransMsg(4466);
			this.BtnDoCheckDelBumo.UseVisualStyleBackColor = true;
			this.BtnDoCheckDelBumo.Click += new EventHandler(this.HandleBtnDoCheckDelBumo_Click);
			// 
			// BtnDoCheckDispBumo
			// 
			this.BtnDoCheckDispBumo.Location = new Point(31, 238);
			this.BtnDoCheckDispBumo.Name = "BtnDoCheckDispBumo";
			this.BtnDoCheckDispBumo.Size = new Size(74, 20);
			this.BtnDoCheckDispBumo.TabIndex = 16;
			this.BtnDoCheckDispBumo.Text = MessageTranslator.TransMsg(4467);
			this.BtnDoCheckDispBumo.UseVisualStyleBackColor = true;
			this.BtnDoCheckDispBumo.Click += new EventHandler(this.HandleBtnDoCheckDispBumo_Click);
			// 
			// BtnAllCancelBumo
			// 
			this.BtnAllCancelBumo.ForeColor = Color.Navy;
			this.BtnAllCancelBumo.Location = new Point(92, 212);
			this.BtnAllCancelBumo.Name = "BtnAllCancelBumo";
			this.BtnAllCancelBumo.Size = new Size(50, 20);
			this.BtnAllCancelBumo.TabIndex = 15;
			this.BtnAllCancelBumo.Text = MessageTranslator.TransMsg(6635);
			this.BtnAllCancelBumo.UseVisualStyleBackColor = true;
			this.BtnAllCancelBumo.Click += new EventHandler(this.HandleBtnAllCancelBumo_Click);
			// 
			// BtnAllSelectBumo
			// 
			this.BtnAllSelectBumo.ForeColor = Color.Navy;
			this.BtnAllSelectBumo.Location = new Point(31, 212);
			this.BtnAllSelectBumo.Name = "BtnAllSelectBumo";
			this.BtnAllSelectBumo.Size = new Size(50, 20);
			this.BtnAllSelectBumo.TabIndex = 14;
			this.BtnAllSelectBumo.Text = MessageTranslator.TransMsg(6634);
			this.BtnAllSelectBumo.UseVisualStyleBackColor = true;
			this.BtnAllSelectBumo.Click += new EventHandler(this.HandleBtnAllSelectBumo_Click);
			// 
			// cBxBumoChkSlip
			// 
			this.cBxBumoChkSlip._PropertyName = "";
			this.cBxBumoChkSlip._Text = MessageTranslator.TransMsg(29176);
			this.cBxBumoChkSlip._UseSSBinding = false;
			this.cBxBumoChkSlip.AutoSize = true;
			this.cBxBumoChkSlip.Checked = true;
			this.cBxBumoChkSlip.CheckState = CheckState.Checked;
			this.cBxBumoChkSlip.Location = new Point(223, 102);
			this.cBxBumoChkSlip.Name = "cBxBumoChkSlip";
			this.cBxBumoChkSlip.Size = new Size(124, 16);
			this.cBxBumoChkSlip.TabIndex = 10;
			this.cBxBumoChkSlip.Text = MessageTranslator.TransMsg(29176);
			this.cBxBumoChkSlip.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkHiki
			// 
			this.cBxBumoChkHiki._PropertyName = "";
			this.cBxBumoChkHiki._Text = MessageTranslator.TransMsg(25455);
			this.cBxBumoChkHiki._UseSSBinding = false;
			this.cBxBumoChkHiki.AutoSize = true;
			this.cBxBumoChkHiki.Checked = true;
			this.cBxBumoChkHiki.CheckState = CheckState.Checked;
			this.cBxBumoChkHiki.Location = new Point(223, 124);
			this.cBxBumoChkHiki.Name = "cBxBumoChkHiki";
			this.cBxBumoChkHiki.Size = new Size(128, 16);
			this.cBxBumoChkHiki.TabIndex = 11;
			this.cBxBumoChkHiki.Text = MessageTranslator.TransMsg(25455);
			this.cBxBumoChkHiki.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkKJob
			// 
			this.cBxBumoChkKJob._PropertyName = "";
			this.cBxBumoChkKJob._Text = MessageTranslator.TransMsg(25456);
			this.cBxBumoChkKJob._UseSSBinding = false;
			this.cBxBumoChkKJob.AutoSize = true;
			this.cBxBumoChkKJob.Checked = true;
			this.cBxBumoChkKJob.CheckState = CheckState.Checked;
			this.cBxBumoChkKJob.Location = new Point(335, 207);
			this.cBxBumoChkKJob.Name = "cBxBumoChkKJob";
			this.cBxBumoChkKJob.Size = new Size(128, 16);
			this.cBxBumoChkKJob.TabIndex = 12;
			this.cBxBumoChkKJob.Text = MessageTranslator.TransMsg(25456);
			this.cBxBumoChkKJob.UseVisualStyleBackColor = true;
			this.cBxBumoChkKJob.Visible = false;
			// 
			// cBxBumoChkSeib
			// 
			this.cBxBumoChkSeib._PropertyName = "";
			this.cBxBumoChkSeib._Text = MessageTranslator.TransMsg(9747);
			this.cBxBumoChkSeib._UseSSBinding = false;
			this.cBxBumoChkSeib.AutoSize = true;
			this.cBxBumoChkSeib.Checked = true;
			this.cBxBumoChkSeib.CheckState = CheckState.Checked;
			this.cBxBumoChkSeib.Location = new Point(223, 146);
			this.cBxBumoChkSeib.Name = "cBxBumoChkSeib";
			this.cBxBumoChkSeib.Size = new Size(100, 16);
			this.cBxBumoChkSeib.TabIndex = 13;
			this.cBxBumoChkSeib.Text = MessageTranslator.TransMsg(9747);
			this.cBxBumoChkSeib.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkDivi
			// 
			this.cBxBumoChkDivi._PropertyName = "";
			this.cBxBumoChkDivi._Text = MessageTranslator.TransMsg(13057);
			this.cBxBumoChkDivi._UseSSBinding = false;
			this.cBxBumoChkDivi.AutoSize = true;
			this.cBxBumoChkDivi.Checked = true;
			this.cBxBumoChkDivi.CheckState = CheckState.Checked;
			this.cBxBumoChkDivi.Location = new Point(31, 146);
			this.cBxBumoChkDivi.Name = "cBxBumoChkDivi";
			this.cBxBumoChkDivi.Size = new Size(108, 16);
			this.cBxBumoChkDivi.TabIndex = 6;
			this.cBxBumoChkDivi.Text = MessageTranslator.TransMsg(13057);
			this.cBxBumoChkDivi.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkTank
			// 
			this.cBxBumoChkTank._PropertyName = "";
			this.cBxBumoChkTank._Text = MessageTranslator.TransMsg(759);
			this.cBxBumoChkTank._UseSSBinding = false;
			this.cBxBumoChkTank.AutoSize = true;
			this.cBxBumoChkTank.Checked = true;
			this.cBxBumoChkTank.CheckState = CheckState.Checked;
			this.cBxBumoChkTank.Location = new Point(223, 37);
			this.cBxBumoChkTank.Name = "cBxBumoChkTank";
			this.cBxBumoChkTank.Size = new Size(84, 16);
			this.cBxBumoChkTank.TabIndex = 7;
			this.cBxBumoChkTank.Text = MessageTranslator.TransMsg(759);
			this.cBxBumoChkTank.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkWork
			// 
			this.cBxBumoChkWork._PropertyName = "";
			this.cBxBumoChkWork._Text = MessageTranslator.TransMsg(765);
			this.cBxBumoChkWork._UseSSBinding = false;
			this.cBxBumoChkWork.AutoSize = true;
			this.cBxBumoChkWork.Checked = true;
			this.cBxBumoChkWork.CheckState = CheckState.Checked;
			this.cBxBumoChkWork.Location = new Point(223, 59);
			this.cBxBumoChkWork.Name = "cBxBumoChkWork";
			this.cBxBumoChkWork.Size = new Size(84, 16);
			this.cBxBumoChkWork.TabIndex = 8;
			this.cBxBumoChkWork.Text = MessageTranslator.TransMsg(765);
			this.cBxBumoChkWork.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkSeik
			// 
			this.cBxBumoChkSeik._PropertyName = "";
			this.cBxBumoChkSeik._Text = MessageTranslator.TransMsg(772);
			this.cBxBumoChkSeik._UseSSBinding = false;
			this.cBxBumoChkSeik.AutoSize = true;
			this.cBxBumoChkSeik.Checked = true;
			this.cBxBumoChkSeik.CheckState = CheckState.Checked;
			this.cBxBumoChkSeik.Location = new Point(223, 80);
			this.cBxBumoChkSeik.Name = "cBxBumoChkSeik";
			this.cBxBumoChkSeik.Size = new Size(84, 16);
			this.cBxBumoChkSeik.TabIndex = 9;
			this.cBxBumoChkSeik.Text = MessageTranslator.TransMsg(772);
			this.cBxBumoChkSeik.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkBunk
			// 
			this.cBxBumoChkBunk._PropertyName = "";
			this.cBxBumoChkBunk._Text = MessageTranslator.TransMsg(4468);
			this.cBxBumoChkBunk._UseSSBinding = false;
			this.cBxBumoChkBunk.AutoSize = true;
			this.cBxBumoChkBunk.Checked = true;
			this.cBxBumoChkBunk.CheckState = CheckState.Checked;
			this.cBxBumoChkBunk.Location = new Point(31, 124);
			this.cBxBumoChkBunk.Name = "cBxBumoChkBunk";
			this.cBxBumoChkBunk.Size = new Size(108, 16);
			this.cBxBumoChkBunk.TabIndex = 5;
			this.cBxBumoChkBunk.Text = MessageTranslator.TransMsg(4468);
			this.cBxBumoChkBunk.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkJika
			// 
			this.cBxBumoChkJika._PropertyName = "";
			this.cBxBumoChkJika._Text = MessageTranslator.TransMsg(13056);
			this.cBxBumoChkJika._UseSSBinding = false;
			this.cBxBumoChkJika.AutoSize = true;
			this.cBxBumoChkJika.Checked = true;
			this.cBxBumoChkJika.CheckState = CheckState.Checked;
			this.cBxBumoChkJika.Location = new Point(31, 102);
			this.cBxBumoChkJika.Name = "cBxBumoChkJika";
			this.cBxBumoChkJika.Size = new Size(108, 16);
			this.cBxBumoChkJika.TabIndex = 4;
			this.cBxBumoChkJika.Text = MessageTranslator.TransMsg(13056);
			this.cBxBumoChkJika.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkKout
			// 
			this.cBxBumoChkKout._PropertyName = "";
			this.cBxBumoChkKout._Text = MessageTranslator.TransMsg(13055);
			this.cBxBumoChkKout._UseSSBinding = false;
			this.cBxBumoChkKout.AutoSize = true;
			this.cBxBumoChkKout.Checked = true;
			this.cBxBumoChkKout.CheckState = CheckState.Checked;
			this.cBxBumoChkKout.Location = new Point(335, 185);
			this.cBxBumoChkKout.Name = "cBxBumoChkKout";
			this.cBxBumoChkKout.Size = new Size(84, 16);
			this.cBxBumoChkKout.TabIndex = 3;
			this.cBxBumoChkKout.Text = MessageTranslator.TransMsg(13055);
			this.cBxBumoChkKout.UseVisualStyleBackColor = true;
			this.cBxBumoChkKout.Visible = false;
			// 
			// cBxBumoChkZaik
			// 
			this.cBxBumoChkZaik._PropertyName = "";
			this.cBxBumoChkZaik._Text = MessageTranslator.TransMsg(8552);
			this.cBxBumoChkZaik._UseSSBinding = false;
			this.cBxBumoChkZaik.AutoSize = true;
			this.cBxBumoChkZaik.Checked = true;
			this.cBxBumoChkZaik.CheckState = CheckState.Checked;
			this.cBxBumoChkZaik.Location = new Point(31, 80);
			this.cBxBumoChkZaik.Name = "cBxBumoChkZaik";
			this.cBxBumoChkZaik.Size = new Size(72, 16);
			this.cBxBumoChkZaik.TabIndex = 2;
			this.cBxBumoChkZaik.Text = MessageTranslator.TransMsg(8552);
			this.cBxBumoChkZaik.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkPrts
			// 
			this.cBxBumoChkPrts._PropertyName = "";
			this.cBxBumoChkPrts._Text = MessageTranslator.TransMsg(756);
			this.cBxBumoChkPrts._UseSSBinding = false;
			this.cBxBumoChkPrts.AutoSize = true;
			this.cBxBumoChkPrts.Checked = true;
			this.cBxBumoChkPrts.CheckState = CheckState.Checked;
			this.cBxBumoChkPrts.Location = new Point(31, 59);
			this.cBxBumoChkPrts.Name = "cBxBumoChkPrts";
			this.cBxBumoChkPrts.Size = new Size(84, 16);
			this.cBxBumoChkPrts.TabIndex = 1;
			this.cBxBumoChkPrts.Text = MessageTranslator.TransMsg(756);
			this.cBxBumoChkPrts.UseVisualStyleBackColor = true;
			// 
			// cBxBumoChkItem
			// 
			this.cBxBumoChkItem._PropertyName = "";
			this.cBxBumoChkItem._Text = MessageTranslator.TransMsg(31933);
			this.cBxBumoChkItem._UseSSBinding = false;
			this.cBxBumoChkItem.AutoSize = true;
			this.cBxBumoChkItem.Checked = true;
			this.cBxBumoChkItem.CheckState = CheckState.Checked;
			this.cBxBumoChkItem.Location = new Point(31, 38);
			this.cBxBumoChkItem.Name = "cBxBumoChkItem";
			this.cBxBumoChkItem.Size = new Size(121, 16);
			this.cBxBumoChkItem.TabIndex = 0;
			this.cBxBumoChkItem.Text = MessageTranslator.TransMsg(31933);
			this.cBxBumoChkItem.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(16, 15);
			this.label4.Name = "label4";
			this.label4.Size = new Size(84, 12);
			this.label4.TabIndex = 21;
			this.label4.Text = MessageTranslator.TransMsg(4465);
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.BtnDoCheckDelCust);
			this.tabPage4.Controls.Add(this.BtnDoCheckDispCust);
			this.tabPage4.Controls.Add(this.BtnAllCancelCust);
			this.tabPage4.Controls.Add(this.BtnAllSelectCust);
			this.tabPage4.Controls.Add(this.cBxCustChkSkyu);
			this.tabPage4.Controls.Add(this.cBxCustChkRece);
			this.tabPage4.Controls.Add(this.cBxCustChkBaik);
			this.tabPage4.Controls.Add(this.label5);
			this.tabPage4.Location = new Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new Padding(3);
			this.tabPage4.Size = new Size(504, 288);
			this.tabPage4.TabIndex = 5;
			this.tabPage4.Text = MessageTranslator.TransMsg(5322);
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// BtnDoCheckDelCust
			// 
			this.BtnDoCheckDelCust.Location = new Point(142, 238);
			this.BtnDoCheckDelCust.Name = "BtnDoCheckDelCust";
			this.BtnDoCheckDelCust.Size = new Size(74, 20);
			this.BtnDoCheckDelCust.TabIndex = 6;
			this.BtnDoCheckDelCust.Text = MessageTranslator.TransMsg(4466);
			this.BtnDoCheckDelCust.UseVisualStyleBackColor = true;
			this.BtnDoCheckDelCust.Click += new EventHandler(this.HandleBtnDoCheckDelCust_Click);
			// 
			// BtnDoCheckDispCust
			// 
			this.BtnDoCheckDispCust.Location = new Point(31, 238);
			this.BtnDoCheckDispCust.Name = "BtnDoCheckDispCust";
			this.BtnDoCheckDispCust.Size = new Size(74, 20);
			this.BtnDoCheckDispCust.TabIndex = 5;
			this.BtnDoCheckDispCust.Text = MessageTranslator.TransMsg(4467);
			this.BtnDoCheckDispCust.UseVisualStyleBackColor = true;
			this.BtnDoCheckDispCust.Click += new EventHandler(this.HandleBtnDoCheckDispCust_Click);
			// 
			// BtnAllCancelCust
			// 
			this.BtnAllCancelCust.ForeColor = Color.Navy;
			this.BtnAllCancelCust.Location = new Point(92, 212);
			this.BtnAllCancelCust.Name = "BtnAllCancelCust";
			this.BtnAllCancelCust.Size = new Size(50, 20);
			this.BtnAllCancelCust.TabIndex = 4;
			this.BtnAllCancelCust.Text = MessageTranslator.TransMsg(6635);
			this.BtnAllCancelCust.UseVisualStyleBackColor = true;
			this.BtnAllCancelCust.Click += new EventHandler(this.HandleBtnAllCancelCust_Click);
			// 
			// BtnAllSelectCust
			// 
			this.BtnAllSelectCust.ForeColor = Color.Navy;
			this.BtnAllSelectCust.Location = new Point(31, 212);
			this.BtnAllSelectCust.Name = "BtnAllSelectCust";
			this.BtnAllSelectCust.Size = new Size(50, 20);
			this.BtnAllSelectCust.TabIndex = 3;
			this.BtnAllSelectCust.Text = MessageTranslator.TransMsg(6634);
			this.BtnAllSelectCust.UseVisualStyleBackColor = true;
			this.BtnAllSelectCust.Click += new EventHandler(this.HandleBtnAllSelectCust_Click);
			// 
			// cBxCustChkSkyu
			// 
			this.cBxCustChkSkyu._PropertyName = "";
			this.cBxCustChkSkyu._Text = MessageTranslator.TransMsg(3984);
			this.cBxCustChkSkyu._UseSSBinding = false;
			this.cBxCustChkSkyu.AutoSize = true;
			this.cBxCustChkSkyu.Checked = true;
			this.cBxCustChkSkyu.CheckState = CheckState.Checked;
			this.cBxCustChkSkyu.Location = new Point(31, 80);
			this.cBxCustChkSkyu.Name = "cBxCustChkSkyu";
			this.cBxCustChkSkyu.Size = new Size(86, 16);
			this.cBxCustChkSkyu.TabIndex = 2;
			this.cBxCustChkSkyu.Text = MessageTranslator.TransMsg(3984);
			this.cBxCustChkSkyu.UseVisualStyleBackColor = true;
			// 
			// cBxCustChkRece
			// 
			this.cBxCustChkRece._PropertyName = "";
			this.cBxCustChkRece._Text = MessageTranslator.TransMsg(238);
			this.cBxCustChkRece._UseSSBinding = false;
			this.cBxCustChkRece.AutoSize = true;
			this.cBxCustChkRece.Checked = true;
			this.cBxCustChkRece.CheckState = CheckState.Checked;
			this.cBxCustChkRece.Location = new Point(31, 59);
			this.cBxCustChkRece.Name = "cBxCustChkRece";
			this.cBxCustChkRece.Size = new Size(124, 16);
			this.cBxCustChkRece.TabIndex = 1;
			this.cBxCustChkRece.Text = MessageTranslator.TransMsg(238);
			this.cBxCustChkRece.UseVisualStyleBackColor = true;
			// 
			// cBxCustChkBaik
			// 
			this.cBxCustChkBaik._PropertyName = "";
			this.cBxCustChkBaik._Text = MessageTranslator.TransMsg(768);
			this.cBxCustChkBaik._UseSSBinding = false;
			this.cBxCustChkBaik.AutoSize = true;
			this.cBxCustChkBaik.Checked = true;
			this.cBxCustChkBaik.CheckState = CheckState.Checked;
			this.cBxCustChkBaik.Location = new Point(31, 38);
			this.cBxCustChkBaik.Name = "cBxCustChkBaik";
			this.cBxCustChkBaik.Size = new Size(84, 16);
			this.cBxCustChkBaik.TabIndex = 0;
			this.cBxCustChkBaik.Text = MessageTranslator.TransMsg(768);
			this.cBxCustChkBaik.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(16, 15);
			this.label5.Name = "label5";
			this.label5.Size = new Size(84, 12);
			this.label5.TabIndex = 36;
			this.label5.Text = MessageTranslator.TransMsg(4465);
			// 
			// dPnlHikiChk
			// 
			this.dPnlHikiChk._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.dPnlHikiChk._BtnDoText = MessageTranslator.TransMsg(3988);
			this.dPnlHikiChk._CanClose = true;
			this.dPnlHikiChk._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			this.dPnlHikiChk._HeaderText = MessageTranslator.TransMsg(10997);
			this.dPnlHikiChk.BorderStyle = BorderStyle.FixedSingle;
			this.dPnlHikiChk.Controls.Add(this.statusStrip1);
			this.dPnlHikiChk.Controls.Add(this.cBxDoHikiChk);
			this.dPnlHikiChk.Controls.Add(this.cBxDoHikiClose);
			this.dPnlHikiChk.Controls.Add(this.cBxDoPrtsChk);
			this.dPnlHikiChk.Controls.Add(this.cBxDoSlipChk);
			this.dPnlHikiChk.Location = new Point(539, 137);
			this.dPnlHikiChk.MinimumSize = new Size(100, 100);
			this.dPnlHikiChk.Name = "dPnlHikiChk";
			this.dPnlHikiChk.OriginalHeight = 0;
			this.dPnlHikiChk.OriginalWidth = 0;
			this.dPnlHikiChk.Size = new Size(481, 164);
			this.dPnlHikiChk.TabIndex = 9;
			this.dPnlHikiChk.TabStop = true;
			this.dPnlHikiChk.Visible = false;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Location = new Point(0, 140);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new Size(479, 22);
			this.statusStrip1.TabIndex = 5;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// cBxDoHikiChk
			// 
			this.cBxDoHikiChk._PropertyName = "";
			this.cBxDoHikiChk._Text = MessageTranslator.TransMsg(29178);
			this.cBxDoHikiChk._UseSSBinding = false;
			this.cBxDoHikiChk.AutoSize = true;
			this.cBxDoHikiChk.Checked = true;
			this.cBxDoHikiChk.CheckState = CheckState.Checked;
			this.cBxDoHikiChk.Location = new Point(13, 100);
			this.cBxDoHikiChk.Name = "cBxDoHikiChk";
			this.cBxDoHikiChk.Size = new Size(447, 16);
			this.cBxDoHikiChk.TabIndex = 3;
			this.cBxDoHikiChk.Text = MessageTranslator.TransMsg(29178);
			this.cBxDoHikiChk.UseVisualStyleBackColor = true;
			// 
			// cBxDoHikiClose
			// 
			this.cBxDoHikiClose._PropertyName = "";
			this.cBxDoHikiClose._Text = MessageTranslator.TransMsg(29179);
			this.cBxDoHikiClose._UseSSBinding = false;
			this.cBxDoHikiClose.AutoSize = true;
			this.cBxDoHikiClose.Checked = true;
			this.cBxDoHikiClose.CheckState = CheckState.Checked;
			this.cBxDoHikiClose.Location = new Point(13, 79);
			this.cBxDoHikiClose.Name = "cBxDoHikiClose";
			this.cBxDoHikiClose.Size = new Size(422, 16);
			this.cBxDoHikiClose.TabIndex = 2;
			this.cBxDoHikiClose.Text = MessageTranslator.TransMsg(29179);
			this.cBxDoHikiClose.UseVisualStyleBackColor = true;
			// 
			// cBxDoPrtsChk
			// 
			this.cBxDoPrtsChk._PropertyName = "";
			this.cBxDoPrtsChk._Text = MessageTranslator.TransMsg(12202);
			this.cBxDoPrtsChk._UseSSBinding = false;
			this.cBxDoPrtsChk.AutoSize = true;
			this.cBxDoPrtsChk.Checked = true;
			this.cBxDoPrtsChk.CheckState = CheckState.Checked;
			this.cBxDoPrtsChk.Location = new Point(13, 58);
			this.cBxDoPrtsChk.Name = "cBxDoPrtsChk";
			this.cBxDoPrtsChk.Size = new Size(375, 16);
			this.cBxDoPrtsChk.TabIndex = 1;
			this.cBxDoPrtsChk.Text = MessageTranslator.TransMsg(12202);
			this.cBxDoPrtsChk.UseVisualStyleBackColor = true;
			// 
			// cBxDoSlipChk
			// 
			this.cBxDoSlipChk._PropertyName = "";
			this.cBxDoSlipChk._Text = MessageTranslator.TransMsg(10998);
			this.cBxDoSlipChk._UseSSBinding = false;
			this.cBxDoSlipChk.AutoSize = true;
			this.cBxDoSlipChk.Checked = true;
			this.cBxDoSlipChk.CheckState = CheckState.Checked;
			this.cBxDoSlipChk.Location = new Point(13, 37);
			this.cBxDoSlipChk.Name = "cBxDoSlipChk";
			this.cBxDoSlipChk.Size = new Size(355, 16);
			this.cBxDoSlipChk.TabIndex = 0;
			this.cBxDoSlipChk.Text = MessageTranslator.TransMsg(10998);
			this.cBxDoSlipChk.UseVisualStyleBackColor = true;
			// 
			// dPnlSActRirekiChk
			// 
			this.dPnlSActRirekiChk._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.dPnlSActRirekiChk._BtnDoText = MessageTranslator.TransMsg(3988);
			this.dPnlSActRirekiChk._CanClose = true;
			this.dPnlSActRirekiChk._DPnlStyle = AppGlobals.DPnlStyle.Normal;
			this.dPnlSActRirekiChk._HeaderText = MessageTranslator.TransMsg(25511);
			this.dPnlSActRirekiChk.BorderStyle = BorderStyle.FixedSingle;
			this.dPnlSActRirekiChk.Controls.Add(this.statusStrip2);
			this.dPnlSActRirekiChk.Controls.Add(this.cBxDoKariUVol_XHikiChk);
			this.dPnlSActRirekiChk.Controls.Add(this.cBxDoJitu0TUVolChk);
			this.dPnlSActRirekiChk.Location = new Point(559, 103);
			this.dPnlSActRirekiChk.MinimumSize = new Size(100, 100);
			this.dPnlSActRirekiChk.Name = "dPnlSActRirekiChk";
			this.dPnlSActRirekiChk.OriginalHeight = 0;
			this.dPnlSActRirekiChk.OriginalWidth = 0;
			this.dPnlSActRirekiChk.Size = new Size(453, 121);
			this.dPnlSActRirekiChk.TabIndex = 10;
			this.dPnlSActRirekiChk.TabStop = true;
			this.dPnlSActRirekiChk.Visible = false;
			// 
			// statusStrip2
			// 
			this.statusStrip2.Location = new Point(0, 97);
			this.statusStrip2.Name = "statusStrip2";
			this.statusStrip2.Size = new Size(451, 22);
			this.statusStrip2.TabIndex = 3;
			this.statusStrip2.Text = "statusStrip2";
			// 
			// cBxDoKariUVol_XHikiChk
			// 
			this.cBxDoKariUVol_XHikiChk._PropertyName = "";
			this.cBxDoKariUVol_XHikiChk._Text = MessageTranslator.TransMsg(25513);
			this.cBxDoKariUVol_XHikiChk._UseSSBinding = false;
			this.cBxDoKariUVol_XHikiChk.AutoSize = true;
			this.cBxDoKariUVol_XHikiChk.Checked = true;
			this.cBxDoKariUVol_XHikiChk.CheckState = CheckState.Checked;
			this.cBxDoKariUVol_XHikiChk.Location = new Point(13, 58);
			this.cBxDoKariUVol_XHikiChk.Name = "cBxDoKariUVol_XHikiChk";
			this.cBxDoKariUVol_XHikiChk.Size = new Size(329, 16);
			this.cBxDoKariUVol_XHikiChk.TabIndex = 1;
			this.cBxDoKariUVol_XHikiChk.Text = MessageTranslator.TransMsg(25513);
			this.cBxDoKariUVol_XHikiChk.UseVisualStyleBackColor = true;
			// 
			// cBxDoJitu0TUVolChk
			// 
			this.cBxDoJitu0TUVolChk._PropertyName = "";
			this.cBxDoJitu0TUVolChk._Text = MessageTranslator.TransMsg(34703);
			this.cBxDoJitu0TUVolChk._UseSSBinding = false;
			this.cBxDoJitu0TUVolChk.AutoSize = true;
			this.cBxDoJitu0TUVolChk.Checked = true;
			this.cBxDoJitu0TUVolChk.CheckState = CheckState.Checked;
			this.cBxDoJitu0TUVolChk.Location = new Point(13, 37);
			this.cBxDoJitu0TUVolChk.Name = "cBxDoJitu0TUVolChk";
			this.cBxDoJitu0TUVolChk.Size = new Size(379, 16);
			this.cBxDoJitu0TUVolChk.TabIndex = 0;
			this.cBxDoJitu0TUVolChk.Text = MessageTranslator.TransMsg(34703);
			this.cBxDoJitu0TUVolChk.UseVisualStyleBackColor = true;
			// 
			// dPanelTaxHenkou
			// 
			this.dPanelTaxHenkou._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.dPanelTaxHenkou._BtnDoText = MessageTranslator.TransMsg(3988);
			this.dPanelTaxHenkou._CanClose = true;
			this.dPanelTaxHenkou._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
			this.dPanelTaxHenkou._HeaderText = MessageTranslator.TransMsg(37702);
			this.dPanelTaxHenkou.BorderStyle = BorderStyle.FixedSingle;
			this.dPanelTaxHenkou.Controls.Add(this.label22);
			this.dPanelTaxHenkou.Controls.Add(this.NEdtTaxGosa);
			this.dPanelTaxHenkou.Controls.Add(this.label19);
			this.dPanelTaxHenkou.Controls.Add(this.label20);
			this.dPanelTaxHenkou.Controls.Add(this.label21);
			this.dPanelTaxHenkou.Controls.Add(this.EtEDateOldToNew_RE);
			this.dPanelTaxHenkou.Controls.Add(this.EtSDateOldToNew_RE);
			this.dPanelTaxHenkou.Controls.Add(this.label23);
			this.dPanelTaxHenkou.Controls.Add(this.EtEDateOldToNew_SL);
			this.dPanelTaxHenkou.Controls.Add(this.EtSDateOldToNew_SL);
			this.dPanelTaxHenkou.Controls.Add(this.LblChngTaxOldToNew_RE);
			this.dPanelTaxHenkou.Controls.Add(this.LblChngTaxOldToNew_SL);
			this.dPanelTaxHenkou.Controls.Add(this.label29);
			this.dPanelTaxHenkou.Controls.Add(this.label31);
			this.dPanelTaxHenkou.Controls.Add(this.BtnChngTaxOldToNew_RE);
			this.dPanelTaxHenkou.Controls.Add(this.BtnChngTaxOldToNew_SL);
			this.dPanelTaxHenkou.Controls.Add(this.panel6);
			this.dPanelTaxHenkou.Controls.Add(this.panel8);
			this.dPanelTaxHenkou.Controls.Add(this.label18);
			this.dPanelTaxHenkou.Controls.Add(this.label17);
			this.dPanelTaxHenkou.Controls.Add(this.label16);
			this.dPanelTaxHenkou.Controls.Add(this.label15);
			this.dPanelTaxHenkou.Controls.Add(this.label14);
			this.dPanelTaxHenkou.Controls.Add(this.NEdtTaxNew);
			this.dPanelTaxHenkou.Controls.Add(this.NEdtTaxOld);
			this.dPanelTaxHenkou.Controls.Add(this.label13);
			this.dPanelTaxHenkou.Controls.Add(this.EtEDateOldToNew_J);
			this.dPanelTaxHenkou.Controls.Add(this.EtSDateOldToNew_J);
			this.dPanelTaxHenkou.Controls.Add(this.label12);
			this.dPanelTaxHenkou.Controls.Add(this.EtEDateNewToOld_J);
			this.dPanelTaxHenkou.Controls.Add(this.EtSDateNewToOld_J);
			this.dPanelTaxHenkou.Controls.Add(this.label11);
			this.dPanelTaxHenkou.Controls.Add(this.EtEDateOldToNew);
			this.dPanelTaxHenkou.Controls.Add(this.EtSDateOldToNew);
			this.dPanelTaxHenkou.Controls.Add(this.label10);
			this.dPanelTaxHenkou.Controls.Add(this.EtEDateNewToOld);
			this.dPanelTaxHenkou.Controls.Add(this.EtSDateNewToOld);
			this.dPanelTaxHenkou.Controls.Add(this.LblChngTaxOldToNew_J);
			this.dPanelTaxHenkou.Controls.Add(this.LblChngTaxNewToOld_J);
			this.dPanelTaxHenkou.Controls.Add(this.LblChngTaxOldToNew);
			this.dPanelTaxHenkou.Controls.Add(this.LblChngTaxNewToOld);
			this.dPanelTaxHenkou.Controls.Add(this.label9);
			this.dPanelTaxHenkou.Controls.Add(this.label8);
			this.dPanelTaxHenkou.Controls.Add(this.label7);
			this.dPanelTaxHenkou.Controls.Add(this.BtnChngTaxOldToNew_J);
			this.dPanelTaxHenkou.Controls.Add(this.BtnChngTaxNewToOld_J);
			this.dPanelTaxHenkou.Controls.Add(this.BtnChngTaxOldToNew);
			this.dPanelTaxHenkou.Controls.Add(this.BtnChngTaxNewToOld);
			this.dPanelTaxHenkou.Controls.Add(this.label6);
			this.dPanelTaxHenkou.Controls.Add(this.statusStrip3);
			this.dPanelTaxHenkou.Controls.Add(this.panel4);
			this.dPanelTaxHenkou.Controls.Add(this.panel1);
			this.dPanelTaxHenkou.Controls.Add(this.panel2);
			this.dPanelTaxHenkou.Controls.Add(this.panel3);
			this.dPanelTaxHenkou.Location = new Point(12, 47);
			this.dPanelTaxHenkou.MinimumSize = new Size(100, 100);
			this.dPanelTaxHenkou.Name = "dPanelTaxHenkou";
			this.dPanelTaxHenkou.OriginalHeight = 0;
			this.dPanelTaxHenkou.OriginalWidth = 0;
			this.dPanelTaxHenkou.Size = new Size(473, 624);
			this.dPanelTaxHenkou.TabIndex = 11;
			this.dPanelTaxHenkou.TabStop = true;
			this.dPanelTaxHenkou.Visible = false;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.label19.Location = new Point(24, 400);
			this.label19.Name = "label19";
			this.label19.Size = new Size(151, 12);
			this.label19.TabIndex = 79;
			this.label19.Text = MessageTranslator.TransMsg(37828);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.label20.Location = new Point(24, 489);
			this.label20.Name = "label20";
			this.label20.Size = new Size(125, 12);
			this.label20.TabIndex = 78;
			this.label20.Text = MessageTranslator.TransMsg(37829);
			// 
			// label21
			// 
			this.label21.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label21.AutoSize = true;
			this.label21.Location = new Point(254, 534);
			this.label21.Name = "label21";
			this.label21.Size = new Size(17, 12);
			this.label21.TabIndex = 77;
			this.label21.Text = "～";
			// 
			// EtEDateOldToNew_RE
			// 
			this.EtEDateOldToNew_RE.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtEDateOldToNew_RE.Location = new Point(275, 530);
			this.EtEDateOldToNew_RE.Name = "EtEDateOldToNew_RE";
			this.EtEDateOldToNew_RE.Size = new Size(64, 19);
			this.EtEDateOldToNew_RE.TabIndex = 76;
			this.EtEDateOldToNew_RE.Text = "99999999";
			// 
			// EtSDateOldToNew_RE
			// 
			this.EtSDateOldToNew_RE.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtSDateOldToNew_RE.Location = new Point(186, 530);
			this.EtSDateOldToNew_RE.Name = "EtSDateOldToNew_RE";
			this.EtSDateOldToNew_RE.Size = new Size(64, 19);
			this.EtSDateOldToNew_RE.TabIndex = 75;
			this.EtSDateOldToNew_RE.Text = "20191001";
			// 
			// label23
			// 
			this.label23.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label23.AutoSize = true;
			this.label23.Location = new Point(254, 447);
			this.label23.Name = "label23";
			this.label23.Size = new Size(17, 12);
			this.label23.TabIndex = 71;
			this.label23.Text = "～";
			// 
			// EtEDateOldToNew_SL
			// 
			this.EtEDateOldToNew_SL.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtEDateOldToNew_SL.Location = new Point(275, 443);
			this.EtEDateOldToNew_SL.Name = "EtEDateOldToNew_SL";
			this.EtEDateOldToNew_SL.Size = new Size(64, 19);
			this.EtEDateOldToNew_SL.TabIndex = 70;
			this.EtEDateOldToNew_SL.Text = "99999999";
			// 
			// EtSDateOldToNew_SL
			// 
			this.EtSDateOldToNew_SL.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtSDateOldToNew_SL.Location = new Point(186, 443);
			this.EtSDateOldToNew_SL.Name = "EtSDateOldToNew_SL";
			this.EtSDateOldToNew_SL.Size = new Size(64, 19);
			this.EtSDateOldToNew_SL.TabIndex = 69;
			this.EtSDateOldToNew_SL.Text = "20191001";
			// 
			// LblChngTaxOldToNew_RE
			// 
			this.LblChngTaxOldToNew_RE.AutoSize = true;
			this.LblChngTaxOldToNew_RE.Location = new Point(24, 514);
			this.LblChngTaxOldToNew_RE.Name = "LblChngTaxOldToNew_RE";
			this.LblChngTaxOldToNew_RE.Size = new Size(313, 12);
			this.LblChngTaxOldToNew_RE.TabIndex = 65;
			this.LblChngTaxOldToNew_RE.Text = MessageTranslator.TransMsg(46023);
			// 
			// LblChngTaxOldToNew_SL
			// 
			this.LblChngTaxOldToNew_SL.AutoSize = true;
			this.LblChngTaxOldToNew_SL.Location = new Point(24, 425);
			this.LblChngTaxOldToNew_SL.Name = "LblChngTaxOldToNew_SL";
			this.LblChngTaxOldToNew_SL.Size = new Size(337, 12);
			this.LblChngTaxOldToNew_SL.TabIndex = 63;
			this.LblChngTaxOldToNew_SL.Text = MessageTranslator.TransMsg(46024);
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new Point(24, 534);
			this.label29.Name = "label29";
			this.label29.Size = new Size(153, 12);
			this.label29.TabIndex = 61;
			this.label29.Text = MessageTranslator.TransMsg(37832);
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new Point(24, 446);
			this.label31.Name = "label31";
			this.label31.Size = new Size(153, 12);
			this.label31.TabIndex = 59;
			this.label31.Text = MessageTranslator.TransMsg(37833);
			// 
			// BtnChngTaxOldToNew_RE
			// 
			this.BtnChngTaxOldToNew_RE.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.BtnChngTaxOldToNew_RE.Location = new Point(357, 530);
			this.BtnChngTaxOldToNew_RE.Name = "BtnChngTaxOldToNew_RE";
			this.BtnChngTaxOldToNew_RE.Size = new Size(68, 20);
			this.BtnChngTaxOldToNew_RE.TabIndex = 58;
			this.BtnChngTaxOldToNew_RE.Text = MessageTranslator.TransMsg(3988);
			this.BtnChngTaxOldToNew_RE.UseVisualStyleBackColor = true;
			this.BtnChngTaxOldToNew_RE.Click += new EventHandler(this.HandleBtnChngTaxOldToNew_Click);
			// 
			// BtnChngTaxOldToNew_SL
			// 
			this.BtnChngTaxOldToNew_SL.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.BtnChngTaxOldToNew_SL.Location = new Point(357, 443);
			this.BtnChngTaxOldToNew_SL.Name = "BtnChngTaxOldToNew_SL";
			this.BtnChngTaxOldToNew_SL.Size = new Size(68, 20);
			this.BtnChngTaxOldToNew_SL.TabIndex = 56;
			this.BtnChngTaxOldToNew_SL.Text = MessageTranslator.TransMsg(3988);
			this.BtnChngTaxOldToNew_SL.UseVisualStyleBackColor = true;
			this.BtnChngTaxOldToNew_SL.Click += new EventHandler(this.HandleBtnChngTaxOldToNew_Click);
			// 
			// panel6
			// 
			this.panel6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel6.BorderStyle = BorderStyle.Fixed3D;
			this.panel6.Location = new Point(15, 415);
			this.panel6.MinimumSize = new Size(428, 55);
			this.panel6.Name = "panel6";
			this.panel6.Size = new Size(428, 55);
			this.panel6.TabIndex = 81;
			// 
			// panel8
			// 
			this.panel8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel8.BorderStyle = BorderStyle.Fixed3D;
			this.panel8.Location = new Point(15, 504);
			this.panel8.MinimumSize = new Size(428, 55);
			this.panel8.Name = "panel8";
			this.panel8.Size = new Size(428, 55);
			this.panel8.TabIndex = 83;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.label18.ForeColor = Color.Red;
			this.label18.Location = new Point(74, 34);
			this.label18.Margin = new Padding(2, 0, 2, 0);
			this.label18.Name = "label18";
			this.label18.Size = new Size(303, 12);
			this.label18.TabIndex = 53;
			this.label18.Text = MessageTranslator.TransMsg(37703);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.label17.Location = new Point(24, 119);
			this.label17.Name = "label17";
			this.label17.Size = new Size(151, 12);
			this.label17.TabIndex = 48;
			this.label17.Text = MessageTranslator.TransMsg(37704);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.label16.Location = new Point(24, 259);
			this.label16.Name = "label16";
			this.label16.Size = new Size(151, 12);
			this.label16.TabIndex = 47;
			this.label16.Text = MessageTranslator.TransMsg(37705);
			// 
			// label15
			// 
			this.label15.Location = new Point(227, 61);
			this.label15.Name = "label15";
			this.label15.Size = new Size(145, 24);
			this.label15.TabIndex = 46;
			this.label15.Text = MessageTranslator.TransMsg(37706);
			// 
			// label14
			// 
			this.label14.Location = new Point(24, 61);
			this.label14.Name = "label14";
			this.label14.Size = new Size(145, 24);
			this.label14.TabIndex = 45;
			this.label14.Text = MessageTranslator.TransMsg(37707);
			// 
			// NEdtTaxNew
			// 
			this.NEdtTaxNew.Location = new Point(375, 58);
			this.NEdtTaxNew.Name = "NEdtTaxNew";
			this.NEdtTaxNew.Size = new Size(30, 19);
			this.NEdtTaxNew.TabIndex = 44;
			this.NEdtTaxNew.Text = "10";
			// 
			// NEdtTaxOld
			// 
			this.NEdtTaxOld.Location = new Point(172, 58);
			this.NEdtTaxOld.Name = "NEdtTaxOld";
			this.NEdtTaxOld.Size = new Size(30, 19);
			this.NEdtTaxOld.TabIndex = 43;
			this.NEdtTaxOld.Text = "8";
			// 
			// label13
			// 
			this.label13.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label13.AutoSize = true;
			this.label13.Location = new Point(254, 357);
			this.label13.Name = "label13";
			this.label13.Size = new Size(17, 12);
			this.label13.TabIndex = 42;
			this.label13.Text = "～";
			// 
			// EtEDateOldToNew_J
			// 
			this.EtEDateOldToNew_J.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtEDateOldToNew_J.Location = new Point(275, 353);
			this.EtEDateOldToNew_J.Name = "EtEDateOldToNew_J";
			this.EtEDateOldToNew_J.Size = new Size(64, 19);
			this.EtEDateOldToNew_J.TabIndex = 41;
			this.EtEDateOldToNew_J.Text = "20191031";
			// 
			// EtSDateOldToNew_J
			// 
			this.EtSDateOldToNew_J.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtSDateOldToNew_J.Location = new Point(186, 353);
			this.EtSDateOldToNew_J.Name = "EtSDateOldToNew_J";
			this.EtSDateOldToNew_J.Size = new Size(64, 19);
			this.EtSDateOldToNew_J.TabIndex = 40;
			this.EtSDateOldToNew_J.Text = "20191001";
			// 
			// label12
			// 
			this.label12.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label12.AutoSize = true;
			this.label12.Location = new Point(254, 304);
			this.label12.Name = "label12";
			this.label12.Size = new Size(17, 12);
			this.label12.TabIndex = 39;
			this.label12.Text = "～";
			// 
			// EtEDateNewToOld_J
			// 
			this.EtEDateNewToOld_J.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtEDateNewToOld_J.Location = new Point(275, 300);
			this.EtEDateNewToOld_J.Name = "EtEDateNewToOld_J";
			this.EtEDateNewToOld_J.Size = new Size(64, 19);
			this.EtEDateNewToOld_J.TabIndex = 38;
			this.EtEDateNewToOld_J.Text = "20190930";
			// 
			// EtSDateNewToOld_J
			// 
			this.EtSDateNewToOld_J.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtSDateNewToOld_J.Location = new Point(186, 300);
			this.EtSDateNewToOld_J.Name = "EtSDateNewToOld_J";
			this.EtSDateNewToOld_J.Size = new Size(64, 19);
			this.EtSDateNewToOld_J.TabIndex = 37;
			this.EtSDateNewToOld_J.Text = "20190901";
			// 
			// label11
			// 
			this.label11.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label11.AutoSize = true;
			this.label11.Location = new Point(254, 217);
			this.label11.Name = "label11";
			this.label11.Size = new Size(17, 12);
			this.label11.TabIndex = 36;
			this.label11.Text = "～";
			// 
			// EtEDateOldToNew
			// 
			this.EtEDateOldToNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtEDateOldToNew.Location = new Point(275, 213);
			this.EtEDateOldToNew.Name = "EtEDateOldToNew";
			this.EtEDateOldToNew.Size = new Size(64, 19);
			this.EtEDateOldToNew.TabIndex = 35;
			this.EtEDateOldToNew.Text = "20191031";
			// 
			// EtSDateOldToNew
			// 
			this.EtSDateOldToNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtSDateOldToNew.Location = new Point(186, 213);
			this.EtSDateOldToNew.Name = "EtSDateOldToNew";
			this.EtSDateOldToNew.Size = new Size(64, 19);
			this.EtSDateOldToNew.TabIndex = 34;
			this.EtSDateOldToNew.Text = "20191001";
			// 
			// label10
			// 
			this.label10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label10.AutoSize = true;
			this.label10.Location = new Point(254, 163);
			this.label10.Name = "label10";
			this.label10.Size = new Size(17, 12);
			this.label10.TabIndex = 33;
			this.label10.Text = "～";
			// 
			// EtEDateNewToOld
			// 
			this.EtEDateNewToOld.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtEDateNewToOld.Location = new Point(275, 159);
			this.EtEDateNewToOld.Name = "EtEDateNewToOld";
			this.EtEDateNewToOld.Size = new Size(64, 19);
			this.EtEDateNewToOld.TabIndex = 32;
			this.EtEDateNewToOld.Text = "20190930";
			// 
			// EtSDateNewToOld
			// 
			this.EtSDateNewToOld.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.EtSDateNewToOld.Location = new Point(186, 159);
			this.EtSDateNewToOld.Name = "EtSDateNewToOld";
			this.EtSDateNewToOld.Size = new Size(64, 19);
			this.EtSDateNewToOld.TabIndex = 31;
			this.EtSDateNewToOld.Text = "20190901";
			// 
			// LblChngTaxOldToNew_J
			// 
			this.LblChngTaxOldToNew_J.AutoSize = true;
			this.LblChngTaxOldToNew_J.Location = new Point(24, 337);
			this.LblChngTaxOldToNew_J.Name = "LblChngTaxOldToNew_J";
			this.LblChngTaxOldToNew_J.Size = new Size(369, 12);
			this.LblChngTaxOldToNew_J.TabIndex = 30;
			this.LblChngTaxOldToNew_J.Text = MessageTranslator.TransMsg(46025);
			// 
			// LblChngTaxNewToOld_J
			// 
			this.LblChngTaxNewToOld_J.AutoSize = true;
			this.LblChngTaxNewToOld_J.Location = new Point(24, 284);
			this.LblChngTaxNewToOld_J.Name = "LblChngTaxNewToOld_J";
			this.LblChngTaxNewToOld_J.Size = new Size(369, 12);
			this.LblChngTaxNewToOld_J.TabIndex = 29;
			this.LblChngTaxNewToOld_J.Text = MessageTranslator.TransMsg(46026);
			// 
			// LblChngTaxOldToNew
			// 
			this.LblChngTaxOldToNew.AutoSize = true;
			this.LblChngTaxOldToNew.Location = new Point(24, 196);
			this.LblChngTaxOldToNew.Name = "LblChngTaxOldToNew";
			this.LblChngTaxOldToNew.Size = new Size(345, 12);
			this.LblChngTaxOldToNew.TabIndex = 28;
			this.LblChngTaxOldToNew.Text = MessageTranslator.TransMsg(46027);
			// 
			// LblChngTaxNewToOld
			// 
			this.LblChngTaxNewToOld.AutoSize = true;
			this.LblChngTaxNewToOld.Location = new Point(24, 142);
			this.LblChngTaxNewToOld.Name = "LblChngTaxNewToOld";
			this.LblChngTaxNewToOld.Size = new Size(345, 12);
			this.LblChngTaxNewToOld.TabIndex = 27;
			this.LblChngTaxNewToOld.Text = MessageTranslator.TransMsg(46028);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new Point(24, 357);
			this.label9.Name = "label9";
			this.label9.Size = new Size(129, 12);
			this.label9.TabIndex = 26;
			this.label9.Text = MessageTranslator.TransMsg(37712);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new Point(24, 304);
			this.label8.Name = "label8";
			this.label8.Size = new Size(129, 12);
			this.label8.TabIndex = 25;
			this.label8.Text = MessageTranslator.TransMsg(37712);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(24, 217);
			this.label7.Name = "label7";
			this.label7.Size = new Size(129, 12);
			this.label7.TabIndex = 24;
			this.label7.Text = MessageTranslator.TransMsg(37712);
			// 
			// BtnChngTaxOldToNew_J
			// 
			this.BtnChngTaxOldToNew_J.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.BtnChngTaxOldToNew_J.Location = new Point(357, 353);
			this.BtnChngTaxOldToNew_J.Name = "BtnChngTaxOldToNew_J";
			this.BtnChngTaxOldToNew_J.Size = new Size(68, 20);
			this.BtnChngTaxOldToNew_J.TabIndex = 23;
			this.BtnChngTaxOldToNew_J.Text = MessageTranslator.TransMsg(3988);
			this.BtnChngTaxOldToNew_J.UseVisualStyleBackColor = true;
			this.BtnChngTaxOldToNew_J.Click += new EventHandler(this.HandleBtnChngTaxOldToNew_Click);
			// 
			// BtnChngTaxNewToOld_J
			// 
			this.BtnChngTaxNewToOld_J.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.BtnChngTaxNewToOld_J.Location = new Point(357, 300);
			this.BtnChngTaxNewToOld_J.Name = "BtnChngTaxNewToOld_J";
			this.BtnChngTaxNewToOld_J.Size = new Size(68, 20);
			this.BtnChngTaxNewToOld_J.TabIndex = 22;
			this.BtnChngTaxNewToOld_J.Text = MessageTranslator.TransMsg(3988);
			this.BtnChngTaxNewToOld_J.UseVisualStyleBackColor = true;
			this.BtnChngTaxNewToOld_J.Click += new EventHandler(this.HandleBtnChngTaxOldToNew_Click);
			// 
			// BtnChngTaxOldToNew
			// 
			this.BtnChngTaxOldToNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.BtnChngTaxOldToNew.Location = new Point(357, 213);
			this.BtnChngTaxOldToNew.Name = "BtnChngTaxOldToNew";
			this.BtnChngTaxOldToNew.Size = new Size(68, 20);
			this.BtnChngTaxOldToNew.TabIndex = 21;
			this.BtnChngTaxOldToNew.Text = MessageTranslator.TransMsg(3988);
			this.BtnChngTaxOldToNew.UseVisualStyleBackColor = true;
			this.BtnChngTaxOldToNew.Click += new EventHandler(this.HandleBtnChngTaxOldToNew_Click);
			// 
			// BtnChngTaxNewToOld
			// 
			this.BtnChngTaxNewToOld.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.BtnChngTaxNewToOld.Location = new Point(357, 159);
			this.BtnChngTaxNewToOld.Name = "BtnChngTaxNewToOld";
			this.BtnChngTaxNewToOld.Size = new Size(68, 20);
			this.BtnChngTaxNewToOld.TabIndex = 20;
			this.BtnChngTaxNewToOld.Text = MessageTranslator.TransMsg(3988);
			this.BtnChngTaxNewToOld.UseVisualStyleBackColor = true;
			this.BtnChngTaxNewToOld.Click += new EventHandler(this.HandleBtnChngTaxOldToNew_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(24, 162);
			this.label6.Name = "label6";
			this.label6.Size = new Size(129, 12);
			this.label6.TabIndex = 4;
			this.label6.Text = MessageTranslator.TransMsg(37712);
			// 
			// statusStrip3
			// 
			this.statusStrip3.Location = new Point(0, 600);
			this.statusStrip3.Name = "statusStrip3";
			this.statusStrip3.Size = new Size(471, 22);
			this.statusStrip3.TabIndex = 3;
			this.statusStrip3.Text = "statusStrip3";
			// 
			// panel4
			// 
			this.panel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel4.BorderStyle = BorderStyle.Fixed3D;
			this.panel4.Location = new Point(15, 132);
			this.panel4.MinimumSize = new Size(428, 55);
			this.panel4.Name = "panel4";
			this.panel4.Size = new Size(428, 55);
			this.panel4.TabIndex = 49;
			// 
			// panel1
			// 
			this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Location = new Point(15, 186);
			this.panel1.MinimumSize = new Size(428, 55);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(428, 55);
			this.panel1.TabIndex = 50;
			// 
			// panel2
			// 
			this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel2.BorderStyle = BorderStyle.Fixed3D;
			this.panel2.Location = new Point(15, 273);
			this.panel2.MinimumSize = new Size(428, 55);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(428, 55);
			this.panel2.TabIndex = 51;
			// 
			// panel3
			// 
			this.panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel3.BorderStyle = BorderStyle.Fixed3D;
			this.panel3.Location = new Point(15, 327);
			this.panel3.MinimumSize = new Size(428, 55);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(428, 55);
			this.panel3.TabIndex = 52;
			// 
			// NEdtTaxGosa
			// 
			this.NEdtTaxGosa.Location = new Point(172, 90);
			this.NEdtTaxGosa.Name = "NEdtTaxGosa";
			this.NEdtTaxGosa.Size = new Size(100, 19);
			this.NEdtTaxGosa.TabIndex = 84;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new Point(24, 92);
			this.label22.Name = "label22";
			this.label22.Size = new Size(87, 12);
			this.label22.TabIndex = 85;
			this.label22.Text = MessageTranslator.TransMsg(46597);
			// 
			// EnvDataCheckForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.ClientSize = new Size(1036, 765);
			this.Controls.Add(this.dPanelTaxHenkou);
			this.Controls.Add(this.dPnlMasterCheck);
			this.Controls.Add(this.dPnlHikiChk);
			this.Controls.Add(this.dPnlSActRirekiChk);
			this.Controls.Add(this.dPnlChk);
			this.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.Name = "EnvDataCheck";
			this.Text = "EnvDataCheck";
			this.Load += new EventHandler(this.HandleLoad);
			((System.ComponentModel.ISupportInitialize)this.DataBinder).EndInit();
			this.dPnlChk.ResumeLayout(false);
			this.dPnlChk.PerformLayout();
			this.dPnlMasterCheck.ResumeLayout(false);
			this.dPnlMasterCheck.PerformLayout();
			this.tabControl7.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.dPnlHikiChk.ResumeLayout(false);
			this.dPnlHikiChk.PerformLayout();
			this.dPnlSActRirekiChk.ResumeLayout(false);
			this.dPnlSActRirekiChk.PerformLayout();
			this.dPanelTaxHenkou.ResumeLayout(false);
			this.dPanelTaxHenkou.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Runtime type of this form, exposed through a public static field.
		/// </summary>
		public static Type FormType = typeof(EnvDataCheckForm);
	}

}

/*
 * Shows stock in/out records grouped by code and storage location, computes running balances for
 * four quantity columns, flags rows whose own inbound value differs from that balance, and on
 * closing writes per-location balances into the ZOld table. Each_Load reads the closed-date range
 * with 日付範囲取得. PrepareSQL filters rows by the month toggles. AfterGetData runs rZaikosyuukei in
 * Refresh mode, and On_CalcFields and Call_CellFormatting colour and annotate the result. The
 * panel's Do button runs x締め, which sums in Commit mode unless IsSummed is already set, then runs
 * x入庫数量修正 inside one transaction. IsSummed, YYMMDD and YYMMDDm are the state these steps share.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using AlneNix;
using BRABERIO.Properties;
using static AlneNix.AppGlobals;
using static AlneNix.TextExtensions;
using static AlneNix.MessageTranslator;

namespace OrderEntry {
	/// <summary>
	/// 入出庫・棚卸
	/// </summary>
	public class ClosingForm : DataEntryForm {
		public static ClosingForm Instance;
		public ClosingFormLib FrmLib;
		/// <summary>
		/// Set true once a Commit or Preview pass of rZaikosyuukei finishes its loop, and cleared
		/// at the start of every pass, Refresh included. While it is true, x締め and rSimetatexAri
		/// skip their own summation.
		/// </summary>
		private bool IsSummed;
		private System.ComponentModel.IContainer components;
		private StatefulToolStrip BarTougetu;
		private MacroButton BtnTougetu;
		private MacroButton BtnZengetu;
		private MacroMenuItem MenuMakeZOld;
		private TransactionPanel PnlMakeZOld;
		private System.Windows.Forms.Label label1;
		private TTextBox EditOldDate;
		private BindingCheckBox CbxMemtDefData;
		private MacroButton BtnUe;
		private MacroButton BtnSita;
		/// <summary>
		/// Filled by 日付範囲取得: YYMMDD is the latest closing date and YYMMDDm the one before it. Each
		/// is blanked when ZOld holds no row with that Y4MMDD, and an empty value disables the
		/// matching month filter in PrepareSQL.
		/// </summary>
		private string YYMMDDm="";
		private string YYMMDD="";
		/// <summary>
		/// rZaikosyuukei writes these four strings into NOTE, and On_CalcFields finds them again
		/// with Contains to colour the ZAIK, ZAIKK, ZAIKS or ZAIKM cell, so both sides depend on
		/// the same texts.
		/// </summary>
		private string ZaiKingaku相違=TransMsg(38502);
		private string ZaiKingk相違=TransMsg(38503);
		private string ZaiKings相違=TransMsg(38504);
		private string ZaiKingm相違=TransMsg(38505);
		/// <summary>
		/// Used both for the NOTE column text and for the quantity cells flagged by On_CalcFields.
		/// </summary>
		private Color 註_備考の色=Color.Red;

		/// <summary>
		/// Sets the base-form layout flags, builds this form's own toolbar and panel, then installs
		/// a ClosingFormLib as the shared Lib.
		/// </summary>
		public ClosingForm() {
			FrmCnt.UseMainMei = true;		// 明細を使用するか・しないか？
			FrmCnt.UseSubDh = false;		// 上段のデータ部を使用するかしないか？
			FrmCnt.UseTabCnt = false;		// 右パネル タブは使う？使わない？

			FrmCnt.UseLeftPanel = false;		// 左パネル使う・使わない？

			FrmCnt.UseSubMei = false;	// 抽出で使用

			FrmCnt.UseRightPanel = false;	// 右パネルを使う・使わない

			FrmCnt.UseTreeView = true;	// ツリーを使うか

			FrmCnt.UseBarDesName = false;	// BarDesを使うか・使わないか

			Tx画面部品_MD();
			FrmLib = new ClosingFormLib();
			Lib = FrmLib;
		}

		public override void Each_Load(object sender, EventArgs e) {
			MainDh.Grid.AlternatingRowsDefaultCellStyle.BackColor = Color.Empty;

			Color cc3 = AppGlobals.Gray3;
			Color cc1 = AppGlobals.Gray1;

			// Balance columns get Gray3; the inbound and outbound columns below get Gray1.
			MainDh.Grid.Columns["ZAIK"].DefaultCellStyle.BackColor = cc3;
			MainDh.Grid.Columns["ZAIKK"].DefaultCellStyle.BackColor = cc3;
			MainDh.Grid.Columns["ZAIKS"].DefaultCellStyle.BackColor = cc3;
			MainDh.Grid.Columns["ZAIKM"].DefaultCellStyle.BackColor = cc3;

			MainDh.Grid.Columns["ZAIKIN"].DefaultCellStyle.BackColor = cc1;
			MainDh.Grid.Columns["ZAIKKIN"].DefaultCellStyle.BackColor = cc1;
			MainDh.Grid.Columns["ZAIKSIN"].DefaultCellStyle.BackColor = cc1;
			MainDh.Grid.Columns["ZAIKMIN"].DefaultCellStyle.BackColor = cc1;

			MainDh.Grid.Columns["ZAIKOUT"].DefaultCellStyle.BackColor = cc1;
			MainDh.Grid.Columns["ZAIKKOUT"].DefaultCellStyle.BackColor = cc1;
			MainDh.Grid.Columns["ZAIKSOUT"].DefaultCellStyle.BackColor = cc1;
			MainDh.Grid.Columns["ZAIKMOUT"].DefaultCellStyle.BackColor = cc1;

			MainDh.Grid.Columns["NOTE"].DefaultCellStyle.ForeColor = 註_備考の色;

			// The range must be read first, because the check below uses YYMMDD.
			日付範囲取得();
			// If no closed date exists yet but records are loaded, the creation panel opens at
			// once.
			if (TextExtensions.isNull(YYMMDD) && MainData.ExistRecord) {
				rZennou作成(sender, e);
			}

			MenuDataKanri.DropDownItems.Insert(0, MenuMakeZOld);
			// The closing itself runs from the panel's Do button, not from the menu item.
			PnlMakeZOld.BtnDo.Click += new System.EventHandler(this.x締め);

			BtnUe.Image=Resources.Up;
			BtnSita.Image=Resources.Down;

			if (SystemSettings.SikaZaikMentType == 1) {					// 科目残高で共用のＶＢと合わせる為に、処理区分　2.3 は年越し
				// The other setting excludes kubu 22 and 33 instead, so kubu 2 and 3 rows stay in
				// the base query.
				MainDh.WhereOrgStr="((u.kubu<>2) and (u.kubu<>3))";
			} else {
				MainDh.WhereOrgStr="((u.kubu<>22) and (u.kubu<>33))";
			}
		}

		public override void Each_Shown(object sender, EventArgs e) {
			MenuMakeZOld.Enabled = TextExtensions.isNull(YYMMDD);
			BarTougetu.Enabled = true;

			// The result of the line above is overwritten here. The menu is enabled only when ZOld
			// changes are allowed and the user's right on fcQUkeb is not ReadOnly2.
			if (!SystemSettings.CanModifyZOld || AppStartup.Sessions.MyKengen(Fields.fcQUkeb) == TKengen.ReadOnly2) {
				MenuMakeZOld.Enabled = false;
			} else {
				MenuMakeZOld.Enabled = true;
			}
		}
		
		/// <summary>
		/// Does nothing when ZengetuStartDate equals the literal shown; the fields then keep their
		/// previous values, which start empty. Otherwise YYMMDD takes GetZengetu of an empty
		/// string, and YYMMDDm takes GetZengetu of YYMMDD. A missing YYMMDD in ZOld clears both
		/// values; a missing YYMMDDm clears only that one.
		/// </summary>
		private void 日付範囲取得() {
			if (TextExtensions.NotIn(SystemSettings.ZengetuStartDate,new string[] {"000000011"})) {
				YYMMDD=SqlHelper.GetZengetu("",false);
				YYMMDDm=SqlHelper.GetZengetu(YYMMDD,false);

				if (!SqlHelper.ExistsSQL("select Y4MMDD from "+AppStartup.ZOldTbl+" where Y4MMDD="+SqlHelper.MojiIns(YYMMDD))) {
					YYMMDD="";
					YYMMDDm="";
				}
				if (!SqlHelper.ExistsSQL("select Y4MMDD from "+AppStartup.ZOldTbl+" where Y4MMDD="+SqlHelper.MojiIns(YYMMDDm))) {
					YYMMDDm="";
				}
			}
		}

		/// <summary>
		/// Called with the base query parts, and adds only to WhereStr.
		/// </summary>
		public override void PrepareSQL(DataHouseControl Dh,ref string SelectStr,ref string FromStr,ref string WhereStr,ref string UnionStr,ref string OrderByStr) {
			base.PrepareSQL(Dh,ref SelectStr,ref FromStr,ref WhereStr,ref UnionStr,ref OrderByStr);

			// A toggle counts only when its date is set. If BtnZengetu is checked but YYMMDDm is
			// empty while BtnTougetu has YYMMDD, the else-if below uses YYMMDD.
			if ((BtnZengetu.Checked && TextExtensions.isNotNull(YYMMDDm)) || (BtnTougetu.Checked && TextExtensions.isNotNull(YYMMDD))) {
				string ZenRyou="";
				if (BtnZengetu.Checked && TextExtensions.isNotNull(YYMMDDm)) {
					ZenRyou=" u.FDATE >= "+SqlHelper.MojiIns(YYMMDDm);
				} else if (TextExtensions.isNotNull(YYMMDD)) {
					ZenRyou=" u.FDATE >= "+SqlHelper.MojiIns(YYMMDD);
				}
				WhereStr=SqlHelper.BetweenAnd(WhereStr,ZenRyou);
			} else {
				// With no usable month, rows whose PORDER equals ZengetuZ_1 or ZengetuZ0 are
				// dropped; NotEqOrNull keeps the rows where it is null.
				WhereStr=SqlHelper.BetweenAnd(WhereStr,SqlHelper.NotEqOrNull("u.PORDER",SqlHelper.MojiIns(ZengetuZ_1))+" and "+SqlHelper.NotEqOrNull("u.PORDER",SqlHelper.MojiIns(ZengetuZ0)));
			}
			// kubu 1 rows appear only when at least one month toggle is checked.
			if (!BtnZengetu.Checked && !BtnTougetu.Checked) {
				WhereStr=SqlHelper.BetweenAnd(WhereStr,"(u.kubu<>1)");
			}
		}

		public override void On_CalcFields(OrderGrid g,int StartRow,int LastRow,DataRowEditor Db) {
			base.On_CalcFields(g,StartRow,LastRow,Db);

			// Visits StartRow up to but not including LastRow.
			for (int kk=StartRow;kk<LastRow;kk++) {
				// These are the c-prefixed codes that rZaikosyuukei writes into POrder, so the
				// shading shows only after a summation pass.
				if (TextExtensions.In(g["PORDER",kk].Value.ToString(),new string[] { cZengetuZ_1,cZengetuZ0 })) {
					g.Rows[kk].DefaultCellStyle.BackColor = BGray1;
				}
				if (TextExtensions.In(g["PORDER",kk].Value.ToString(),new string[] { cZengetuZ1 })) {
					g.Rows[kk].DefaultCellStyle.BackColor = BGray2;
					// ZAIKIN text gets the same colour as its row background.
					g["ZAIKIN",kk].Style.ForeColor = BGray2;
				}
				// Each discrepancy message found in NOTE marks its own quantity column, so one row
				// can have several red cells.
				if (g["NOTE",kk].Value.ToString().Contains(ZaiKingaku相違)) {
					g["ZAIK",kk].Style.BackColor = 註_備考の色;
				}
				if (g["NOTE",kk].Value.ToString().Contains(ZaiKingk相違)) {
					g["ZAIKK",kk].Style.BackColor = 註_備考の色;
				}
				if (g["NOTE",kk].Value.ToString().Contains(ZaiKings相違)) {
					g["ZAIKS",kk].Style.BackColor = 註_備考の色;
				}
				if (g["NOTE",kk].Value.ToString().Contains(ZaiKingm相違)) {
					g["ZAIKM",kk].Style.BackColor = 註_備考の色;
				}
			}
		}

		public override void Call_CellFormatting(object sender,DataGridViewCellFormattingEventArgs e) {
			// Formats only cells of the grid that is currently active.
			if (!(sender is EnhancedGrid) || (EnhancedGrid)sender != ActiveDh.Grid) {
				return;
			}

			// 表示値を変更したくないときは、不要な部分を返す
			int Col=e.ColumnIndex;
			int Row=e.RowIndex;
			OrderGrid Grid;
			if (sender is EnhancedGrid) {
				Grid=(OrderGrid)sender;
			} else {
				UiMessages.MsgS("in CellFormatting sender is not TxGrid");
				return;
			}

			// Only the AKUBU column of rows with no OyaCode and an AKUBU outside HikiKubuSet. A
			// non-empty POrder with AKUBU outside KubuSet, jKubuSet and "Q" gets one suffix; an
			// empty POrder with AKUBU outside KubuSet and jKubuSet gets the other. This branch
			// leaves FormattingApplied unset.
			if (TextExtensions.isNull(Grid.OyaCodeR(Row)) && TextExtensions.isNotNull(Grid.RowAKubuAt(Row)) && TextExtensions.NotIn(Grid.RowAKubuAt(Row),HikiKubuSet) && Grid.Columns[Col].DataPropertyName=="AKUBU") {
				if (TextExtensions.isNotNull(Grid.POrderR(Row)) && TextExtensions.NotIn(Grid.RowAKubuAt(Row),KubuSet) && TextExtensions.NotIn(Grid.RowAKubuAt(Row),jKubuSet) && TextExtensions.NotIn(Grid.RowAKubuAt(Row),new string[] { "Q" })) {
													// 締日付
					e.Value=e.Value.ToString()+TransMsg(38664);		// "■締前"
				} else if (TextExtensions.isNull(Grid.POrderR(Row)) && TextExtensions.NotIn(Grid.RowAKubuAt(Row),KubuSet) && TextExtensions.NotIn(Grid.RowAKubuAt(Row),jKubuSet)) {
					e.Value=e.Value.ToString()+TransMsg(38665);		// "■締後"
				}
			}

			// Rows with an OyaCode and an AKUBU outside HikiKubuSet get the 38657 suffix, and
			// formatting is marked as applied.
			if (TextExtensions.isNotNull(Grid.OyaCodeR(Row)) && TextExtensions.isNotNull(Grid.RowAKubuAt(Row)) && Grid.Columns[Col].DataPropertyName=="AKUBU") {
				if (TextExtensions.NotIn(Grid.RowAKubuAt(Row),HikiKubuSet)) {
					e.Value=e.Value.ToString()+TransMsg(38657);		// 処理	"(+)"
					e.FormattingApplied=true;
				}
			}
		}

		/// <summary>
		/// Walks MainData in its current order and keeps a running balance per code and storage
		/// location for four quantities, writing it into ZAIK, ZAIKK, ZAIKS and ZAIKM. Example: a
		/// group's first row has ZAIKIN 10 and ZAIKOUT 0, giving 10; a following kubu 2 row with in
		/// 5 and out 3 gives 12. Only Commit writes to ZOld, through TaToZaikoAdd. closingDate
		/// becomes ZOld's Y4MMDD, and updateExisting decides whether existing ZOld rows are
		/// overwritten.
		/// </summary>
		private void rZaikosyuukei(DataHouseControl Dh,ClosingMode mode,string closingDate,bool updateExisting) {
			string prevCode="",prevHokan="";								// 前行ｺｰﾄﾞ・前行保管場所
			decimal ZaiK額=0,ZaiKK額=0,ZaiKS額=0,ZaiKM額=0;
			decimal ZaiK他取=0,ZaiKK他取=0,ZaiKS他取=0,ZaiKM他取=0,ZaiK他付=0,ZaiKK他付=0,ZaiKS他付=0,ZaiKM他付=0;

			int ZOLD行列数=SystemSettings.ColorRowCount;
			int Norow=0;
			// 99999 means that neither month toggle is checked; every group then counts as
			// SameKubu.
			int ZoeKb=99999;				// 前行のKUBU
			bool SameKubu=false;
			IsSummed=false;

			// Writes one ZOld row for prevCode and prevHokan at closingDate. When no such row
			// exists, it inserts one whose GENKA is selected from the Zaik table; no row is
			// inserted if Zaik has no match. zaiks goes into SIKAZAIK. An existing row is updated
			// only when updateExisting is true.
			Action<decimal,decimal,decimal,decimal> TaToZaikoAdd=delegate(decimal zaik,decimal zaikk,decimal zaiks,decimal zaikm) {
				string ZaikWhere=" Y4MMDD="+SqlHelper.MojiIns(closingDate)+" and CODE="+SqlHelper.MojiIns(prevCode)+" and HOKAN="+SqlHelper.MojiIns(prevHokan);
				if (SqlHelper.GetStr("select CODE from "+AppStartup.ZOldTbl+" where "+ZaikWhere)!=prevCode) {
					SqlHelper.ExeSQL_for_InsertWithUserSql("insert into "+AppStartup.ZOldTbl+" (Y4MMDD,CODE,HOKAN,GENKA,ZAIK,ZAIKK,SIKAZAIK,ZAIKM"+SqlHelper.DateUserStr(false)+") "
								+"Select "+SqlHelper.MojiIns(closingDate)+","+SqlHelper.MojiIns(prevCode)+","+SqlHelper.MojiIns(prevHokan)+",z.GENKA,"+zaik.ToString()+","+zaikk.ToString()+","+zaiks.ToString()+","+zaikm.ToString()+SqlHelper.DateUserVal(false)+" "
								+"from "+AppStartup.ZaikTbl+" z where z.CODE="+SqlHelper.MojiIns(prevCode)+" and z.HOKAN="+SqlHelper.MojiIns(prevHokan),true);
					return;
				}
				if (updateExisting) {
					SqlHelper.ExeSQL("update "+AppStartup.ZOldTbl+" set ZAIK="+zaik.ToString()+",ZAIKK="+zaikk.ToString()+",SIKAZAIK="+zaiks.ToString()+",ZAIKM="+zaikm.ToString()+SqlHelper.SetInputDate(false)+" where "+ZaikWhere);
				}
			};

			// Refresh is capped at ColorRowCount records; Commit and Preview count every record.
			int CounterMax=ZOLD行列数;
			string CounterTitle=TransMsg(39821);			// 締日の再計算処理
			string CounterMsg=UiMessages.MakeSetteiMsg(TransMsg(39822),AppStartup.Pipeline.ColorRowCount,true,true);
			if (mode==ClosingMode.Commit) {
				CounterTitle=TransMsg(39840);			// 締処理を開始します。
				CounterMsg="";
				CounterMax=MainData.RecordCount;
			} else if (mode==ClosingMode.Preview) {
				CounterMsg="";
				CounterMax=MainData.RecordCount;
			}
			AppStartup.Counter.Start(CounterTitle,CounterMax,"",true);
			if (mode==ClosingMode.Refresh) {
				AppStartup.Counter.CMsg1(CounterMsg,true);
			}
			// The do-while handles the current record before calling Next, so at least one record
			// is required; AfterGetData checks ExistRecord before calling.
			MainData.First();
			// ZoeKb is the kubu a group's first row must have to count as SameKubu: -1 for the
			// previous month, 0 for the current one.
			if (BtnZengetu.Checked) {								// CBXｾｯﾄ
				ZoeKb=-1;
			} else if (BtnTougetu.Checked) {
				ZoeKb=0;
			}
			try {
				do {
					// Norow only advances in Refresh, and the Norow<ZOLD行列数 bound in the loop
					// condition applies to Refresh alone, so Commit and Preview walk every
					// record.
					if (mode==ClosingMode.Refresh) {
						Norow++;
					}

					AppStartup.Counter.Count_CancelExit();
																// 科目残・仕切外区分
					int KUBU=MainData.GetInt("kubu");
					// A new group starts when either Code or Hokan changes from the previous row.
					if (MainData.Code!=prevCode || MainData.Hokan!=prevHokan) {			// ｺｰﾄﾞ・保管場所ﾌﾞﾚｲｸ

						// SameKubu is recomputed for the new group's first row before the test
						// below, while prevCode, prevHokan and the 他 totals still hold the
						// previous group's values.
						SameKubu=((KUBU==ZoeKb) || (ZoeKb==99999));

						if (mode==ClosingMode.Commit && !SameKubu && TextExtensions.isNotNull(prevCode)){
							TaToZaikoAdd(ZaiK他取+ZaiK他付,ZaiKK他取+ZaiKK他付,ZaiKS他取+ZaiKS他付,ZaiKM他取+ZaiKM他付);
						}

						// The first row of a group starts the balance from its own in minus out.
						// This opening amount goes to 他取 when SameKubu and to 他付 otherwise, and
						// the other is zeroed.
						ZaiK額=((decimal)MainData.GetDcm("ZAIKIN"))-((decimal)MainData.GetDcm("ZAIKOUT"));
						MainData.SetDcm("ZAIK",ZaiK額);
						if (SameKubu) {
							ZaiK他取=ZaiK額;
							ZaiK他付=0;
						} else {
							ZaiK他取=0;
							ZaiK他付=ZaiK額;
						}

						ZaiKK額=((decimal)MainData.GetDcm("ZAIKKIN"))-((decimal)MainData.GetDcm("ZAIKKOUT"));
						MainData.SetDcm("ZAIKK",ZaiKK額);
						if (SameKubu) {
							ZaiKK他取=ZaiKK額;
							ZaiKK他付=0;
						} else {
							ZaiKK他取=0;
							ZaiKK他付=ZaiKK額;
						}

						ZaiKS額=((decimal)MainData.GetDcm("ZAIKSIN"))-((decimal)MainData.GetDcm("ZAIKSOUT"));
						MainData.SetDcm("ZAIKS",ZaiKS額);
						if (SameKubu) {
							ZaiKS他取=ZaiKS額;
							ZaiKS他付=0;
						} else {
							ZaiKS他取=0;
							ZaiKS他付=ZaiKS額;
						}

						ZaiKM額=((decimal)MainData.GetDcm("ZAIKMIN"))-((decimal)MainData.GetDcm("ZAIKMOUT"));
						MainData.SetDcm("ZAIKM",ZaiKM額);
						if (SameKubu) {
							ZaiKM他取=ZaiKM額;
							ZaiKM他付=0;
						} else {
							ZaiKM他取=0;
							ZaiKM他付=ZaiKM額;
						}

						prevCode=MainData.Code;
						prevHokan=MainData.Hokan;
					} else {
						// Rows with kubu 0 or 1 inside a group do not change the running total.
						if (KUBU>1) {							// 繰越以外
							ZaiK額=ZaiK額+((decimal)MainData.GetDcm("ZAIKIN"))-((decimal)MainData.GetDcm("ZAIKOUT"));
							MainData.SetDcm("ZAIK",ZaiK額);

							ZaiKK額=ZaiKK額+((decimal)MainData.GetDcm("ZAIKKIN"))-((decimal)MainData.GetDcm("ZAIKKOUT"));
							MainData.SetDcm("ZAIKK",ZaiKK額);

							ZaiKS額=ZaiKS額+((decimal)MainData.GetDcm("ZAIKSIN"))-((decimal)MainData.GetDcm("ZAIKSOUT"));
							MainData.SetDcm("ZAIKS",ZaiKS額);

							ZaiKM額=ZaiKM額+((decimal)MainData.GetDcm("ZAIKMIN"))-((decimal)MainData.GetDcm("ZAIKMOUT"));
							MainData.SetDcm("ZAIKM",ZaiKM額);
						}

						// && binds tighter than ||, so this reads (kubu 0 or 1 with BtnZengetu) or
						// (kubu 1 with BtnTougetu).
						if (TextExtensions.In(KUBU,new int[] { 0,1 }) && BtnZengetu.Checked || KUBU==1 && BtnTougetu.Checked) {
							// The displayed balance becomes the row's own inbound value, but the
							// running totals are not reset and later rows continue from them.
							// Example: running ZAIK 12 with ZAIKIN 15 shows 15 and adds the
							// ZaiKingaku相違 text, and the next row adds to 12.
							MainData.SetDcm("ZAIK",MainData.GetDcm("ZAIKIN"));
							MainData.SetDcm("ZAIKK",MainData.GetDcm("ZAIKKIN"));
							MainData.SetDcm("ZAIKS",MainData.GetDcm("ZAIKSIN"));
							MainData.SetDcm("ZAIKM",MainData.GetDcm("ZAIKMIN"));
							string NOTE="";
							if (MainData.GetDcm("ZAIKIN")!=ZaiK額) {
								NOTE=ZaiKingaku相違+TransMsg(38508);
							}
							if (MainData.GetDcm("ZAIKKIN")!=ZaiKK額) {
								NOTE+=ZaiKingk相違+TransMsg(38508);
							}
							if (MainData.GetDcm("ZAIKSIN")!=ZaiKS額) {
								NOTE+=ZaiKings相違+TransMsg(38508);
							}
							if (MainData.GetDcm("ZAIKMIN")!=ZaiKM額) {
								NOTE+=ZaiKingm相違+TransMsg(38508);
							}
							// In Commit and Preview NOTE is always written, so an empty NOTE
							// clears an old one. Refresh writes NOTE only when there is a
							// discrepancy.
							if (TextExtensions.isNotNull(NOTE) || TextExtensions.In((object)mode,new object[] { ClosingMode.Commit,ClosingMode.Preview })) {
								MainData.Note=NOTE;
								if (TextExtensions.In((object)mode,new object[] { ClosingMode.Commit,ClosingMode.Preview })) {
									if (!SameKubu){
										// For a group that is not SameKubu, 他付 becomes the row's
										// inbound value minus the running balance. With 15 against
										// 12 that is 3, and Commit then writes 他取 plus 3.
										ZaiK他付=MainData.GetDcm("ZAIKIN")-ZaiK額;
										ZaiKK他付=MainData.GetDcm("ZAIKKIN")-ZaiKK額;
										ZaiKS他付=MainData.GetDcm("ZAIKSIN")-ZaiKS額;
										ZaiKM他付=MainData.GetDcm("ZAIKMIN")-ZaiKM額;
	
										if (mode==ClosingMode.Commit) {
											TaToZaikoAdd(ZaiK他取+ZaiK他付,ZaiKK他取+ZaiKK他付,ZaiKS他取+ZaiKS他付,ZaiKM他取+ZaiKM他付);
										}
									}
								}
							}
						}
					}
					// The Zengetu codes are replaced by their c-prefixed forms, which
					// On_CalcFields shades.
					if (MainData.POrder==ZengetuZ_1) {
						MainData.POrder=cZengetuZ_1;
					}
					if (MainData.POrder==ZengetuZ0) {
						MainData.POrder=cZengetuZ0;
					}
					if (MainData.POrder==ZengetuZ1) {
						MainData.POrder=cZengetuZ1;
					}
				} while ((mode!=ClosingMode.Refresh || Norow<ZOLD行列数) && MainData.Next());

				// Set only after the loop ends without an exception.
				if (mode==ClosingMode.Commit) {
					IsSummed=true;
				} else if (mode==ClosingMode.Preview) {
					IsSummed=true;
				}
			} catch (Exception a0) {
				// A failure during Commit is passed on to x締め, which rolls back the transaction
				// it opened. Refresh and Preview failures are swallowed.
				if (mode==ClosingMode.Commit) {
					throw;
				}
			} finally {
				// In finally, so the counter stops on success, on a swallowed error and on a
				// rethrow.
				AppStartup.Counter.Stop();
			}
			
			// After the finally block, so it is skipped when a Commit failure is rethrown.
			MainDh.CallCalcFields(false);
		}

		/// <summary>
		/// Writes StockQuantity2 into ZOld rows for kyoiku_Y4MMDD in two passes. The first pass
		/// covers Zaik entries with no movement of non-null AKUBU on or after YYMMDD. The second
		/// applies differences found in the loaded rows.
		/// </summary>
		private void x入庫数量修正(string kyoiku_Y4MMDD) {
			StockEntity MyVb=new StockEntity();
			ZoldTable VOrd=new ZoldTable();
			// Writes the date, code, location and the negative quantity to the error log.
			Action<string,string,string,decimal> LogNegative=delegate(string Y4MMDD_,string Code,string Hokan,decimal Zaik) {
				AppStartup.Err.Log(TransMsg(39517)+"\r\n"
						+TransMsg(35905)+Y4MMDD_+TransMsg(118)+Code+TransMsg(11)+Hokan+TransMsg(39518)+Zaik.ToString());
			};
			// If a ZOld row exists, it changes only while CbxMemtDefData is checked. A 他減 of 0
			// sets StockQuantity2 to ZaiVal when it differs; otherwise 他減 is added and negatives
			// are logged (5 plus -7 gives -2, logged). If no row exists, the Zaik row is copied,
			// dated and inserted, with StockQuantity2 replaced only by a non-zero 他減.
			Action<StockEntity,decimal,decimal> ZaiChk=delegate(StockEntity ZaiQuery,decimal ZaiVal,decimal 他減) {
				if (VOrd.GetSQL("select o.* from "+AppStartup.ZOldTbl+" o where Y4MMDD="+SqlHelper.MojiIns(kyoiku_Y4MMDD)+" and o.CODE="+SqlHelper.MojiIns(ZaiQuery.Code)+" and o.HOKAN="+SqlHelper.MojiIns(ZaiQuery.Hokan),false,null)) {
					if (CbxMemtDefData.Checked) {
						if (他減==0) {
							if (VOrd.StockQuantity2!=ZaiVal) {
								VOrd.StockQuantity2=ZaiVal;
								VOrd.Post(true,false,true);
							}
						} else {
							VOrd.StockQuantity2+=他減;
							VOrd.Post(true,false,true);
							if (VOrd.StockQuantity2<0) {
								LogNegative(kyoiku_Y4MMDD,ZaiQuery.Code,ZaiQuery.Hokan,VOrd.StockQuantity2);
							}
						}
					}
				} else {
					SqlHelper.CopyDt2Dt(ZaiQuery,VOrd,null,false,null,true,true);
					VOrd.DateText=kyoiku_Y4MMDD;
					if (他減!=0) {
						VOrd.StockQuantity2=他減;
						if (VOrd.StockQuantity2<0) {
							LogNegative(kyoiku_Y4MMDD,ZaiQuery.Code,ZaiQuery.Hokan,VOrd.StockQuantity2);
						}
					}
					VOrd.Insert(VOrd.All);
				}
			};

			// The first pass selects Zaik rows for which no movement with non-null AKUBU exists on
			// or after YYMMDD.
			string SQL="select distinct "+AppStartup.ZaikTbl+".* from "+AppStartup.ZaikTbl+" where not exists(select CODE from "+AppStartup.UkebTbl+" u where "+AppStartup.ZaikTbl+".CODE=u.CODE and "+AppStartup.ZaikTbl+".HOKAN=u.HOKAN and "+SqlHelper.IsNotNull("AKUBU",false)+" and u.FDATE >= "+SqlHelper.MojiIns(YYMMDD)+")";
			if (MyVb.GetSQL(SQL,false,null)) {
				AppStartup.Counter.Start(TransMsg(39841),MyVb.RecordCount,"",true);
				do {						// 単純にコード保管場所Masterによる更新
					AppStartup.Counter.Count_CancelExit();
					// A 他減 of 0 makes ZaiChk use the entry's own StockQuantity2.
					ZaiChk(MyVb,MyVb.StockQuantity2,0);
				} while (MyVb.Next());
			}

			// 棚卸入庫数量と年末入庫数(次年度D16欄)に相違があった場合の整合性対応を併せて行う。
			MainData.Table.DefaultView.Sort="CODE,HOKAN,FDATE,kubu";
			string zc,zh,xc,xh;
			decimal kz,rz;
			int r;
			DataRow [] DF1=MainData.Table.Select("FDATE='999999999'");

			AppStartup.Counter.Start(TransMsg(39842),DF1.Length,"",true);
			foreach (DataRow DR in DF1) {
				AppStartup.Counter.Count_CancelExit();
				zc=DR["CODE"].ToString();
				zh=DR["HOKAN"].ToString();
				kz=UiMessages.ConvD(DR["ZAIK"].ToString());
				// Takes the position just before the row keyed by this code, location, date and
				// kubu 1. A Find miss returns -1, so r becomes -2, and a match at 0 gives -1; the
				// r>=0 test skips both.
				r=MainData.Table.DefaultView.Find(new object[] {zc,zh,"999999999",1})-1;
				if (r>=0 && MainData.GetInt("kubu",r)>0) {
					xc=MainData.GetStr("CODE",r);
					xh=MainData.GetStr("HOKAN",r);
					if (zc==xc && zh==xh) {
						rz=MainData.GetDcm("ZAIK",r);
						// Example: kz 20 and rz 18 pass 2 as 他減 for that code and location.
						if (kz!=rz) {
							if (MyVb.GetSQL("select * from "+AppStartup.ZaikTbl+" where CODE="+SqlHelper.MojiIns(zc)+" and HOKAN="+SqlHelper.MojiIns(zh),false,null)) {
								ZaiChk(MyVb,0,kz-rz);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Recomputes the balances after each main data load. Refresh mode writes nothing to ZOld.
		/// </summary>
		public override void AfterGetData(DataHouseControl Dh) {
			if (Dh==MainDh && MainData!=null && MainData.ExistRecord) {
				rZaikosyuukei(Dh,ClosingMode.Refresh,EditOldDate.Text,CbxMemtDefData.Checked);
			}
		}

		private void x締め(object sender,EventArgs e) {
			// Applies only when MaxDataCount is positive and the movement table holds more rows
			// than that; a true answer from the dialog cancels the closing.
			if (SystemSettings.MaxDataCount>0 && SqlHelper.GetInt("select count(*) from "+AppStartup.UkebTbl)>SystemSettings.MaxDataCount){
				if (UiMessages.MsgDlg(
					TransMsg(39519)+"\r\n"
					+TransMsg(39520)+"\r\n"
					+TransMsg(39521)+"\r\n"
					+TransMsg(39522)+TransMsg(39523)+"\r\n"
					+TransMsg(39524)+"\r\n"
					+UiMessages.MakeSetteiMsg("",AppStartup.Pipeline.MaxDataCount,false,true)+TransMsg(39525)+SystemSettings.MaxDataCount.ToString()+"\r\n\r\n"
					+TransMsg(39534)+"\r\n"
					+TransMsg(39527)+"\r\n"
					+TransMsg(39535)
					)){
					return;
				}
			}
			// Closing needs the current-month toggle and at least one loaded record.
			if (!BtnTougetu.Checked || ActiveData.RecordCount==0) {
				UiMessages.MsgS(TransMsg(39550)); // 入出庫データがありませんので、処理を中止します。
				return;
			}

			if (!UiMessages.MsgDlg(TransMsg(39428))) { // 締め処理を実行します
				return;
			}

			try {
				// Everything up to EndTrans shares one transaction. A Commit summation failure is
				// rethrown into the catch below and rolled back through RBTransErr.
				SharedState.LocalLabels.BeginTrans(TransMsg(38557),false);

				// When a Preview pass has already set IsSummed, no Commit pass runs here.
				if (!IsSummed) {
					rZaikosyuukei(MainDh,ClosingMode.Commit,EditOldDate.Text,CbxMemtDefData.Checked);
				}

				x入庫数量修正(EditOldDate.Text);

				Redisplay(0);
				// Reloaded after the writes so that YYMMDD and YYMMDDm reflect the new ZOld rows.
				日付範囲取得();
				PnlMakeZOld.Switch(-1);

				SharedState.LocalLabels.EndTrans(TransMsg(38557));
			} catch (Exception e2) {
				SharedState.LocalLabels.RBTransErr(TransMsg(38557),e2);
			}
		}

		/// <summary>
		/// Needs all records loaded (BtnAll), then opens the panel on EditOldDate with a default
		/// date. That date is the first six characters of ZengetuStartDate plus "99". When the
		/// setting equals the literal, it comes from today moved back by MaxDay for the current
		/// month, cut to six characters, plus "99".
		/// </summary>
		private void rZennou作成(object sender,EventArgs e) {
			if (!MainDh.BtnAll.Checked) {
				UiMessages.MsgS(TransMsg(39519)+"\r\n"
					+TransMsg(39858)+"\r\n"	// 前年度データを作成するには、
					+TransMsg(39859)
					);	// 抽出を全件にしてください。
				return;
			}
			PnlMakeZOld.Switch(EditOldDate);
			if (SystemSettings.ZengetuStartDate!="000000011") {
				EditOldDate.Text=TextExtensions.Substr(SystemSettings.ZengetuStartDate,0,6)+"99";
			} else {
				EditOldDate.Text=TextExtensions.Substr(UiMessages.CalcYYMMDD(AppGlobals.Today19S,-UiMessages.MaxDay(TextExtensions.Substr(AppGlobals.Today19S,0,6)),""),0,6)+"99";
			}
		}

		/// <summary>
		/// Warns when the clicked month has no closed date, but redisplays anyway, so PrepareSQL
		/// uses its PORDER fallback.
		/// </summary>
		private void BtnDo_Switch(object sender,EventArgs e) {
			if (sender==BtnZengetu && TextExtensions.isNull(YYMMDDm)) {
				UiMessages.MsgS(TransMsg(38509)+"\r\n"
					+TransMsg(38510));
			}
			if (sender==BtnTougetu && TextExtensions.isNull(YYMMDD)) {
				UiMessages.MsgS(TransMsg(38511)+"\r\n"
					+TransMsg(39623)+"\r\n"
					+TransMsg(39624));
			}
			Redisplay(0);
		}

		/// <summary>
		/// Shared by BtnUe and BtnSita. Runs a Preview pass once so that NOTE values exist, then
		/// moves the current cell to the next row in that direction whose first column is
		/// non-empty.
		/// </summary>
		private void rSimetatexAri(object sender,EventArgs e) {
			if (!BtnTougetu.Checked || ActiveData.RecordCount==0) {
				UiMessages.MsgS(TransMsg(39550)); // 入出庫データがありませんので、処理を中止します。
				return;
			}
			if (!IsSummed) {
				rZaikosyuukei(MainDh,ClosingMode.Preview,EditOldDate.Text,CbxMemtDefData.Checked);
			}
			int jump=0;
			int currentrowindex = MainDh.Grid.CurrentRow.Index;
			if (sender == BtnUe) {
				jump = -1;
			} else {
				jump = 1;
			}
			var grid = MainDh.Grid;

			// The > 0 bound stops before row 0, so moving up never lands on the first row; when no
			// row matches, a message is shown.
			while ((currentrowindex + jump) > 0 && (currentrowindex + jump) < grid.RowCount) {
				currentrowindex = currentrowindex + jump;
				if (TextExtensions.isNotNull(MainDh.Grid[0,currentrowindex].Value.ToString())) {
					MainDh.Grid.CurrentCell = MainDh.Grid[0,currentrowindex];
					return;
				}
			}

			UiMessages.MsgS(TransMsg(39824));
		}

		protected override void Dispose(bool disposing){
			if(disposing&&(components!=null))components.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the month toolbar, the up/down buttons, the menu item and the hidden creation
		/// panel. Layout is suspended on every container at the start and resumed at the end.
		/// </summary>
		private void Tx画面部品_MD(){
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(typeof(ClosingForm));
			BarTougetu=new StatefulToolStrip();
			BtnZengetu = new MacroButton();
			BtnTougetu = new MacroButton();
			BtnSita=new MacroButton();
			BtnUe=new MacroButton();
			MenuMakeZOld=new MacroMenuItem();
			PnlMakeZOld=new TransactionPanel();
			CbxMemtDefData=new BindingCheckBox();
			label1=new System.Windows.Forms.Label();
			EditOldDate=new TTextBox();
			((System.ComponentModel.ISupportInitialize)SourceBinding).BeginInit();
			DPanelSQL.SuspendLayout();
			PnlHeader.SuspendLayout();
			TabCntMain.SuspendLayout();
			TabMain.SuspendLayout();
			TabSub.SuspendLayout();
			DPnlTrans.SuspendLayout();
			BatchPanel.SuspendLayout();
			DPnlCale.SuspendLayout();
			SplitBase.SuspendLayout();
			DPnlSort.SuspendLayout();
			plSort.SuspendLayout();
			BarTougetu.SuspendLayout();
			PnlMakeZOld.SuspendLayout();
			SuspendLayout();
			// 
			// PanelSql
			// 
			DPanelSQL.Controls.SetChildIndex(SqlPanel,0);
			// 
			// PnlHeader
			// 
			PnlHeader.Controls.Add(BarTougetu);
			PnlHeader.Size=new System.Drawing.Size(997,38);
			PnlHeader.Controls.SetChildIndex(BarTougetu,0);
			// 
			// DPnlTrans
			// 
			DPnlTrans.Controls.SetChildIndex(LabelTrans0,0);
			DPnlTrans.Controls.SetChildIndex(LabelTrans1,0);
			// 
			// BatchPanel
			// 
			BatchPanel.Controls.SetChildIndex(CBxDelete,0);
			BatchPanel.Controls.SetChildIndex(ECValue,0);
			BatchPanel.Controls.SetChildIndex(BtnDoHenkan00,0);
			BatchPanel.Controls.SetChildIndex(EditKoumoku00,0);
			// 
			// DPnlCale
			// 
			DPnlCale.Controls.SetChildIndex(Calendar,0);
			// 
			// DPnlSort
			// 
			DPnlSort.Controls.SetChildIndex(plSort,0);
			// 
			// BarTougetu
			// 
			BarTougetu._AllUpOnClosing=false;
			BarTougetu.Dock=System.Windows.Forms.DockStyle.None;
			BarTougetu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									BtnZengetu,
									BtnTougetu,
									BtnSita,
									BtnUe});
			BarTougetu.Location=new System.Drawing.Point(640,2);
			BarTougetu.Name="BarTougetu";
			BarTougetu.Size=new System.Drawing.Size(161,25);
			BarTougetu.TabIndex=21;
			BarTougetu.Text="BarTougetu";
			// 
			// BtnZengetu
			// 
			BtnZengetu.AccessibleName="tk";
			// Both toggles check independently, so both can be on at once; PrepareSQL then gives
			// the previous month precedence.
			BtnZengetu.CheckOnClick=true;
			BtnZengetu.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnZengetu.ForeColor=System.Drawing.Color.MediumBlue;
			BtnZengetu.Image=(System.Drawing.Image)(resources.GetObject("BtnZengetu.Image"));
			BtnZengetu.ImageTransparentColor=System.Drawing.Color.Magenta;
			BtnZengetu.Name="BtnZengetu";
			BtnZengetu.Size=new System.Drawing.Size(36,22);
			BtnZengetu.Text=TransMsg(4606);
			BtnZengetu.ToolTipText=TransMsg(38513);
			BtnZengetu.Click+=new System.EventHandler(this.BtnDo_Switch);
			// 
			// BtnTougetu
			// 
			BtnTougetu.AccessibleName="tk";
			BtnTougetu.CheckOnClick=true;
			BtnTougetu.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			BtnTougetu.ForeColor=System.Drawing.Color.MediumBlue;
			BtnTougetu.Image=(System.Drawing.Image)(resources.GetObject("BtnTougetu.Image"));
			BtnTougetu.ImageTransparentColor=System.Drawing.Color.Magenta;
			BtnTougetu.Name="BtnTougetu";
			BtnTougetu.Size=new System.Drawing.Size(36,22);
			BtnTougetu.Text=TransMsg(4608);
			BtnTougetu.ToolTipText=TransMsg(38514);
			BtnTougetu.Click+=new System.EventHandler(this.BtnDo_Switch);
			// 
			// BtnSita
			// 
			BtnSita.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			BtnSita.Image=(System.Drawing.Image)(resources.GetObject("BtnSita.Image"));
			BtnSita.ImageTransparentColor=System.Drawing.Color.Magenta;
			BtnSita.Name="BtnSita";
			BtnSita.Size=new System.Drawing.Size(23,22);
			BtnSita.Text="toolStripButton2";
			BtnSita.ToolTipText=TransMsg(39827);
			// BtnUe uses the same handler, which tells the two apart by sender.
			BtnSita.Click+=new System.EventHandler(this.rSimetatexAri);
			// 
			// BtnUe
			// 
			BtnUe.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			BtnUe.Image=(System.Drawing.Image)(resources.GetObject("BtnUe.Image"));
			BtnUe.ImageTransparentColor=System.Drawing.Color.Magenta;
			BtnUe.Name="BtnUe";
			BtnUe.Size=new System.Drawing.Size(23,22);
			BtnUe.Text="toolStripButton1";
			BtnUe.ToolTipText=TransMsg(39827);
			BtnUe.Click+=new System.EventHandler(this.rSimetatexAri);
			// 
			// MenuMakeZOld
			// 
			MenuMakeZOld.Name="MenuMakeZOld";
			MenuMakeZOld.Size=new System.Drawing.Size(198,22);
			MenuMakeZOld.Text=TransMsg(38561); // 前年度データを新規作成(&K)
			MenuMakeZOld.Click+=new System.EventHandler(this.rZennou作成);
			// 
			// PnlMakeZOld
			// 
			PnlMakeZOld._BtnCancelText=TransMsg(3770); // やめる
			PnlMakeZOld._BtnDoText=TransMsg(3988); // 実行
			PnlMakeZOld._CanClose=true;
			PnlMakeZOld._DPnlStyle=AppGlobals.DPnlStyle.Normal;
			PnlMakeZOld._HeaderText=TransMsg(38562); // 前年度集計作業
			PnlMakeZOld.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			PnlMakeZOld.Controls.Add(CbxMemtDefData);
			PnlMakeZOld.Controls.Add(label1);
			PnlMakeZOld.Controls.Add(EditOldDate);
			PnlMakeZOld.Location=new System.Drawing.Point(432,133);
			PnlMakeZOld.MinimumSize=new System.Drawing.Size(100,28);
			PnlMakeZOld.Name="PnlMakeZOld";
			PnlMakeZOld.Size=new System.Drawing.Size(319,129);
			PnlMakeZOld.TabIndex=42;
			// Hidden until rZennou作成 switches it in; x締め switches it away with -1.
			PnlMakeZOld.Visible=false;
			// 
			// CbxMemtDefData
			// 
			CbxMemtDefData._PropertyName="";
			CbxMemtDefData._Text=TransMsg(39425); // 当月 前年度履歴を行単位で置き換える
			CbxMemtDefData._UseSSBinding=false;
			CbxMemtDefData.AutoSize=true;
			CbxMemtDefData.Location=new System.Drawing.Point(27,89);
			CbxMemtDefData.Name="CbxMemtDefData";
			CbxMemtDefData.Size=new System.Drawing.Size(182,16);
			CbxMemtDefData.TabIndex=3;
			CbxMemtDefData.Text=TransMsg(39425);
			Hint00.SetToolTip(CbxMemtDefData,TransMsg(39426));
			CbxMemtDefData.UseVisualStyleBackColor=true;
			// 
			// label1
			// 
			label1.AutoSize=true;
			label1.Location=new System.Drawing.Point(24,54);
			label1.Name="label1";
			label1.Size=new System.Drawing.Size(96,12);
			label1.TabIndex=2;
			label1.Text=TransMsg(39427);	// YYYYMMDD →　当月（YYYYMM)
			// 
			// EditOldDate
			// 
			EditOldDate.Location=new System.Drawing.Point(164,54);
			EditOldDate.Name="EditOldDate";
			EditOldDate.Size=new System.Drawing.Size(128,19);
			EditOldDate.TabIndex=1;
			// 
			// ClosingForm
			// 
			AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
			ClientSize=new System.Drawing.Size(997,599);
			Controls.Add(PnlMakeZOld);
			// The form's Name and Text are set to "QUkeb", not the class name.
			Name="QUkeb";
			Text="QUkeb";
			Controls.SetChildIndex(SplitBase,0);
			Controls.SetChildIndex(DPnlSort,0);
			Controls.SetChildIndex(DPnlCale,0);
			Controls.SetChildIndex(DPnl10Key,0);
			Controls.SetChildIndex(BatchPanel,0);
			Controls.SetChildIndex(DPnlTxMessage,0);
			Controls.SetChildIndex(DPnlTrans,0);
			Controls.SetChildIndex(PnlHeader,0);
			Controls.SetChildIndex(DPanelSQL,0);
			Controls.SetChildIndex(DockPanelCondition,0);
			Controls.SetChildIndex(PnlMakeZOld,0);
			((System.ComponentModel.ISupportInitialize)SourceBinding).EndInit();
			DPanelSQL.ResumeLayout(false);
			DPanelSQL.PerformLayout();
			PnlHeader.ResumeLayout(false);
			PnlHeader.PerformLayout();
			TabCntMain.ResumeLayout(false);
			TabMain.ResumeLayout(false);
			TabSub.ResumeLayout(false);
			DPnlTrans.ResumeLayout(false);
			DPnlTrans.PerformLayout();
			BatchPanel.ResumeLayout(false);
			BatchPanel.PerformLayout();
			DPnlCale.ResumeLayout(false);
			DPnlCale.PerformLayout();
			SplitBase.ResumeLayout(false);
			DPnlSort.ResumeLayout(false);
			DPnlSort.PerformLayout();
			plSort.ResumeLayout(false);
			plSort.PerformLayout();
			BarTougetu.ResumeLayout(false);
			BarTougetu.PerformLayout();
			PnlMakeZOld.ResumeLayout(false);
			PnlMakeZOld.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		public static Type FormType=typeof(ClosingForm);

		/// <summary>
		/// Refresh is capped at ColorRowCount records and never writes ZOld. Commit writes through
		/// TaToZaikoAdd and rethrows failures. Preview computes the same values without writing and
		/// swallows failures.
		/// </summary>
		private enum ClosingMode {
			Refresh = 0,
			Commit = 1,
			Preview = 2,
		}
	}
}

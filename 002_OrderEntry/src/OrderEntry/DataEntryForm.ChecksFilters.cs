/*
 * Extends the docking data-entry form with the shared editing, validation and filtering behaviour
 * that derived screens build on. SetBtnAndSkipFlg switches the screen between locked and free
 * states by toggling toolbars and making visible grid cells read-only and recoloured.
 * On_CheckUpdateRecord runs before a row is written: first the derived screen's hooks, then
 * lookups that pool one error per unknown code, then ID numbering, and finally the new-record or
 * modified-record hook, any of which can turn the write into a cancel. MakeFilter joins the user
 * filter buttons with " or " and hands the result to DesNameFilter, which ANDs on the category
 * button conditions. PrepareSQL, the tree-navigator launcher and the code/department refresh
 * handlers all read the active data house.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
	/// <summary>
	/// 基本情報管理フォーム(派生の親)
	/// </summary>
	public partial class DataEntryForm : DockContent
	{
		///////////////////////////////////////////////////
		///				表示系 コントロール			///
		///////////////////////////////////////////////////
		#region ========================================= 表示系 コントロールのイベント =========================================
		///////////////////////////////////////////////////
		///					基本情報管理				///
		#region ------------------ 管理本体 ------------------

		#region *** バーの表示制御 呼出しごとに行う *********************************
		/// <summary>
		/// 登録・次頁・入力キャンセル・参照編集切替え用
		/// </summary>
		public virtual void SetBtnAndSkipFlg(bool sw)
		{
			// With no active data house nothing changes; when sw is true the bars are disabled and
			// the visible rows other than the current one become read-only.
			if (ActiveDh != null)
			{
				DataHouseControl Dh = ActiveDh;

				BtnAdd00.Enabled = !sw;		// 関連基本情報展開ボタンとの制御
				foreach (ToolStripItem btn in Dh.Navigator.Items)
				{
					// Every MacroButton on the navigator is toggled except nvPut and nvCancel, so
					// a locked edit can still be confirmed or cancelled.
					if (btn is MacroButton && btn.Name != "nvPut" && btn.Name != "nvCancel")
					{
						((MacroButton)btn).Enabled = !sw;
					}
				}
				Dh.SearchStrip.Enabled = !sw;
				BtnDel000.Enabled = !sw;	// 【工程,保管】 用1件削除ボタンとの制御
				BtnModi000.Enabled = !sw;	// 【工程,保管,その他】 用修正ボタンとの制御
				BarGazou.Enabled = !sw;		// 画像ツールバーとの制御
				Dh.BarUser.Enabled = !sw;		// ユーザー 選択ツールバーとの制御
				// White marks editable columns: only columns whose default back colour equals
				// bgroc are touched below. When locked, other rows get ReadOnlyColor (bg1) and the
				// current row gets white (bg2).
				Color bgroc = Color.White;
				Color bg1, bg2;
				if (sw)
				{
					bg1 = AppGlobals.ReadOnlyColor;
					bg2 = bgroc;
				}
				else
				{
					bg1 = bgroc;
					bg2 = AppGlobals.BGray1;
				}
				DataHouseControl selDh;
				// The grids treated as one group are the partner house (or Dh itself if it has
				// none) plus every house whose AlterDh is that partner, so linked grids lock
				// together.
				if (Dh.AlterDh == null)
					selDh = Dh;
				else
					selDh = Dh.AlterDh;
				foreach (DataHouseControl xDh in DhList)
				{
					if (selDh == xDh || selDh == xDh.AlterDh)
					{
						// Only on-screen rows are processed, partly shown ones included. For
						// example, first displayed row 10 with 5 visible rows covers rows 10 to
						// 14, and scrolled-out rows keep their old state.
						int fr = xDh.Grid.FirstDisplayedScrollingRowIndex;
						for (int r = fr, cnt = fr + xDh.Grid.DisplayedRowCount(true); r < cnt; r++)
						{
							// The row index is compared with the active house's CurrentIndex, even
							// in the other grids of the group.
							if (r != Dh.Database.CurrentIndex)
							{
								for (int c = 0; c < xDh.Grid.ColumnCount; c++)
								{
									if (xDh.Grid.Columns[c].DefaultCellStyle.BackColor == bgroc)
									{
										DataGridViewCell aa = xDh.Grid.Rows[r].Cells[c];
										// Non-current rows follow sw for ReadOnly. Unlocking
										// resets the colour to Color.Empty so the column default
										// shows through again.
										aa.ReadOnly = sw;
										if (sw)
											aa.Style.BackColor = bg1;
										else
											aa.Style.BackColor = Color.Empty;
									}
								}
							}
							else
							{
								for (int c = 0; c < xDh.Grid.ColumnCount; c++)
								{
									if (xDh.Grid.Columns[c].DefaultCellStyle.BackColor == bgroc)
									{
										DataGridViewCell aa = xDh.Grid.Rows[r].Cells[c];
										if (sw)
										{
											// The current row's ReadOnly flag is never changed
											// here; when locking, only odd rows get white and even
											// rows keep their existing colour.
											if (UiMessages.Odd(r))
											{
												aa.Style.BackColor = bg2;
											}
										}
										else
											aa.Style.BackColor = Color.Empty;
									}
								}
							}

						}
						// Calculated fields are recomputed only when unlocking.
						if (!sw)
							xDh.CallCalcFields(false);
						// A non-zero HideDeleteButton keeps each grouped house's delete button
						// disabled in both states.
						if (SystemSettings.HideDeleteButton != 0)
						{
							xDh.nvDel.Enabled = false;
						}
					}
					// This applies to every house in DhList, not just the group: houses without a
					// partner follow sw for their name bar.
					if (xDh.AlterDh == null)
						xDh.BarDesName.Enabled = !sw;
				}
			}
		}
		#endregion
		#endregion
		#endregion ////////////////////// 表示系 コントロールのイベントの定義
		///////////////////////////////////////////////////
		///					のイベント				///
		#region ========================================= Db のイベント仮想関数 ========================
		/// <summary>
		/// 書き込み確認の際に無条件で作業データを破棄する前に、最終的な編集を加える部分
		/// </summary>
		public virtual void EachCheckBeforeUpdateRecord(DataHouseControl Dh, bool NewRecord) { }
		/// <summary>
		/// 登録確認をする際／無条件に書き込みを行う際に、検査をする部分
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		/// <param name="NewRecord">新規レコードの追加ですか</param>
		/// <param name="koushinMode">最終的な 書き込み方法</param>
		public virtual void EachCheckUpdateRecord(DataHouseControl Dh, Boolean NewRecord, ref AppGlobals.TKoushinMode koushinMode) { }
		/// <summary>
		/// 新規レコードの追加ですか検査
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		public virtual void EachCheckNewRecord(DataHouseControl Dh) { }
		/// <summary>
		/// 修正レコードの修正ですか検査
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		public virtual void EachCheckMentRecord(DataHouseControl Dh) { }
		/// <summary>
		/// 登録前の共通検査(コードの存在確認、IDの採番)
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		/// <param name="NewRecord">新規レコードの追加ですか</param>
		/// <param name="koushinMode">最終的な 書き込み方法</param>
		public void On_CheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
		{
			try
			{
				// On the table view form with CheckTableVw off, every check is skipped and
				// koushinMode is left as passed in.
				if (this.In<Form>(TableViewForm.Frm) && !SystemSettings.CheckTableVw)
				{
					SqlHelper.SetNoLockCheck();
					return;
				}
				// The pre-update hook runs before required-field and date checks, so values it
				// fills in are the ones checked.
				EachCheckBeforeUpdateRecord(Dh, NewRecord);
				Dh.Database.ChkRequiredFldAndDateFormat(false, Dh.RequiredList);
				// Drawing-code tables are checked only when CODE or MAINBUMO changed, and return
				// early, so they get no ID numbering and no new/modify hooks.
				if (Dh.Database.tName.In(AppStartup.ZuCdTbl))
				{
					if (Dh.Database.Changed("CODE") || Dh.Database.Changed("MAINBUMO"))
						SqlHelper.CheckItemErrExit(Dh.Database.Code, Dh.Database.MainBumo, AppStartup.Teigi.DrawingCode.TableCaption);
					return;
				}
				// Slip, receipt, journal, project and similar transaction tables skip the
				// reference lookups but still reach the hook and numbering steps below.
				if (Dh.Database.tName.NotIn(AppStartup.SlipTbl, AppStartup.SActTbl, AppStartup.SlipTbl, AppStartup.SActTbl, AppStartup.ReceTbl, AppStartup.RActTbl, AppStartup.JrnlTbl, AppStartup.ProjTbl, AppStartup.EPBMTbl, AppStartup.IraiTbl, AppStartup.TrmlTbl, AppStartup.TogoTbl, AppStartup.LTogTbl, AppStartup.TmplTbl))
				{
					// The project edit screen skips lookups for its SeibTbl rows.
					if (this != ProjectEditForm.Instance || Dh.Database.tName != AppStartup.SeibTbl)
					{
						// When a table has both CODE and BUMO, they are checked as a pair, except
						// for the four listed tables, which fall through to separate checks.
						// TeikTbl, HeadTbl and SectTbl skip even the pair check.
						if (Dh.Database.FieldExist("CODE") && Dh.Database.FieldExist("BUMO") && !Dh.Database.tName.In(AppStartup.ItemTbl, AppStartup.PrtsTbl, AppStartup.ChngTbl, AppStartup.TrceTbl))
						{
							if (Dh.Database.tName.NotIn(AppStartup.TeikTbl, AppStartup.HeadTbl, AppStartup.SectTbl) && !SqlHelper.CheckItemBumo(Dh.Database.Code, Dh.Database.Bumo))
								Err.Pool(MessageTranslator.TransMsg(28256) + " → " + Dh.Database.Code + MessageTranslator.TransMsg(28257) + Dh.Database.Bumo);
						}
						else
						{
							// CODE on its own must exist in the head table, except in HeadTbl
							// itself.
							if (Dh.Database.tName != AppStartup.HeadTbl && Dh.Database.FieldExist("CODE"))
							{
								// A JikaTbl row may use the literal code "ALL" only when
								// CanTourokuJikaNoCode is set.
								if (!(Dh.Database.tName == AppStartup.JikaTbl && SystemSettings.CanTourokuJikaNoCode && Dh.Database.Code == "ALL"))
								{
									// Item rows are exempt when the value GetOrgVal returns for
									// CODE begins with UDCode, compared over UDCode's length.
									if (!(Dh.Database.tName == AppStartup.ItemTbl && Dh.Database.GetOrgVal("CODE", -1).isNotNull() && Dh.Database.GetOrgVal("CODE", -1).ToString().Substr(0, SystemSettings.UDCode.Length) == SystemSettings.UDCode))
									{
										// Err.Pool collects the message and carries on, so one
										// save can report several unknown codes, each shown after
										// " → ".
										if (!SqlHelper.CheckHead(Dh.Database.Code))
											Err.Pool(MessageTranslator.TransMsg(28258) + " → " + Dh.Database.Code);
									}
								}
							}
							if (Dh.Database.FieldExist("NEWCODE") && !SqlHelper.CheckHead(Dh.Database.NewCode))
								Err.Pool(MessageTranslator.TransMsg(31157) + " → " + Dh.Database.NewCode);
							if (Dh.Database.FieldExist("KCODE") && !SqlHelper.CheckHead(Dh.Database.KCode))
								Err.Pool(MessageTranslator.TransMsg(31158) + " → " + Dh.Database.KCode);
							// BUMO is checked as a section except in SectTbl and CaleTbl; PrtsTbl
							// and ChngTbl also accept the default all-department value.
							if (Dh.Database.tName.NotIn(AppStartup.SectTbl, AppStartup.CaleTbl) && Dh.Database.FieldExist("BUMO"))
							{
								if (!(Dh.Database.tName.In(AppStartup.PrtsTbl, AppStartup.ChngTbl) && Dh.Database.Bumo.isDefaultAllBumo()))
								{
									if (!SqlHelper.CheckSect(Dh.Database.Bumo))
										Err.Pool(MessageTranslator.TransMsg(28260) + " → " + Dh.Database.Bumo);
								}
							}
							// MAINBUMO is looked up only when it is not the default all-department
							// value.
							if (Dh.Database.tName != AppStartup.SectTbl && Dh.Database.FieldExist("MAINBUMO") && Dh.Database.MainBumo.isNotDefaultAllBumo() && !SqlHelper.CheckSect(Dh.Database.MainBumo))
								Err.Pool(MessageTranslator.TransMsg(44143) + " → " + Dh.Database.MainBumo);
						}
						// For ItemTbl an unknown JCODE is reported only when the Koutei option is
						// on.
						if (Dh.Database.tName != AppStartup.KoutTbl && Dh.Database.FieldExist("JCODE") && !SqlHelper.CheckKout(Dh.Database.JCode))
						{
							if (Dh.Database.tName != AppStartup.ItemTbl || AppStartup.Opt.Koutei)
								Err.Pool(MessageTranslator.TransMsg(31160) + " → " + Dh.Database.JCode);
						}
						if (Dh.Database.tName != AppStartup.WorkTbl && Dh.Database.FieldExist("WCODE") && !SqlHelper.CheckWork(Dh.Database.WCode))
							Err.Pool(MessageTranslator.TransMsg(31161) + " → " + Dh.Database.WCode);
						if (Dh.Database.FieldExist("HOKAN") && Dh.Database.tName != AppStartup.SectTbl && !SqlHelper.CheckHokan(Dh.Database.Hokan))
							Err.Pool(MessageTranslator.TransMsg(28261) + " → " + Dh.Database.Hokan);
						// NOUBA is checked as a storage location for DenpTbl but as a customer for
						// SeibTbl.
						if (Dh.Database.tName == AppStartup.DenpTbl && !SqlHelper.CheckHokan(Dh.Database.Nouba))
							Err.Pool(MessageTranslator.TransMsg(28262) + " → " + Dh.Database.Nouba);
						if (Dh.Database.FieldExist("VENDOR") && Dh.Database.tName != AppStartup.SectTbl)
						{
							if (!(Dh.Database.tName.In(AppStartup.JikaTbl) && Dh.Database.Vendor.isDefaultAllBumo()))
							{
								if (!SqlHelper.CheckSect(Dh.Database.Vendor))
									Err.Pool(MessageTranslator.TransMsg(28263) + " → " + Dh.Database.Vendor);
							}
						}
						if (Dh.Database.FieldExist("CUST") && Dh.Database.tName != AppStartup.CustTbl)
						{
							// CUST "ALL", in any letter case, is accepted only in PackTbl; every
							// other value must exist as a customer.
							if (Dh.Database.Cust.ToUpper() != "ALL" || Dh.Database.tName.NotIn(AppStartup.PackTbl))
							{
								if (!SqlHelper.CheckCust(Dh.Database.Cust))
									Err.Pool(MessageTranslator.TransMsg(28264) + " → " + Dh.Database.Cust);
							}
						}
						if (Dh.Database.tName == AppStartup.SeibTbl && Dh.Database.FieldExist("NOUBA") && !SqlHelper.CheckCust(Dh.Database.Nouba))
							Err.Pool(MessageTranslator.TransMsg(28265) + " → " + Dh.Database.Nouba);
					}
				}
				// The derived screen's hook can set Skip, which ends the method before the
				// unchanged test and ID numbering.
				EachCheckUpdateRecord(Dh, NewRecord, ref koushinMode);
				if (koushinMode.In(AppGlobals.TKoushinMode.Skip))
					return;
				// A row that still reads as Unchanged has nothing to write, so the mode becomes
				// Cancel.
				if (Dh.State == DataRowState.Unchanged)
				{
					koushinMode = AppGlobals.TKoushinMode.Cancel;
					return;
				}
				string tableName = Dh.Database.tName;
				// ID numbering applies to tables listed in IDTbls, apart from AActTbl and ATrnTbl.
				if (SqlHelper.IDTbls.ContainsKey(tableName) && tableName.NotIn(AppStartup.AActTbl, AppStartup.ATrnTbl))
				{
					string idField = SqlHelper.IDTbls[tableName];
					int id = Dh.Database.GetInt(idField);
					// A zero id means none has been given yet, so one is drawn from CommonLib. A
					// non-zero id is passed back to CommonLib, which takes it into account only if
					// it is larger.
					if (id == 0)
						Dh.Database.SetVal(idField, CommonLib.GetNextID_fromTbl_or_Cont(tableName), null);
					else
						CommonLib.SetLastID_ToCont_IfLarger(tableName, id);
				}
				// The new-record and modified-record hooks run after numbering, so they see the
				// final id. A hook that leaves the row Unchanged turns the write into a cancel.
				if (NewRecord)
				{
					EachCheckNewRecord(Dh);
					if (Dh.State == DataRowState.Unchanged)
					{
						koushinMode = AppGlobals.TKoushinMode.Cancel;
						return;
					}
				}
				else
				{
					EachCheckMentRecord(Dh);
					if (Dh.State == DataRowState.Unchanged)
					{
						koushinMode = AppGlobals.TKoushinMode.Cancel;
						return;
					}
				}
				SharedState.ErrF.Return(null);
			}
			catch (Exception aa)
			{
				// Any exception from the hooks or lookups cancels the write.
				koushinMode = AppGlobals.TKoushinMode.Cancel;
				if (AppGlobals.TextReadWrite)
					Err.InCatch(aa, false, false);
				// Outside the form's own add/update transactions, the row's edits are rolled back
				// through the cancel handler and the error is logged. The InputForm header in
				// modify mode and the ReceiptEntryForm linked house keep their edits.
				if (SqlHelper._ActTransName.NotIn(AppGlobals.cDhAddTransName, AppGlobals.cDhUpdateTransName))
				{
					if (this != InputForm.Current || Dh != InputForm.Current.HActDh || SelectedDMode != TDMode.Modi)
					{
						if (this != ReceiptEntryForm.Instance || Dh != ReceiptEntryForm.Instance.LinkAHandle)
						{
							if (Dh.Database.DbState.In(DataRowState.Added, DataRowState.Modified))
								Dh_Cancel_Click(Dh.Navigator.Items["nvCancel"], null);
							Err.InCatch(aa, false, false);
						}
					}
				}
				// If the user answers the ERRQUERY prompt with the affirmative choice, the cancel
				// handler runs here as well.
				if (Err.Show(MessageTranslator.TransMsg(28266), aa, ErrorHandler.ErrLevel.ERRQUERY))
					Dh_Cancel_Click(Dh.Navigator.Items["nvCancel"], null);
			}
		}
		/// <summary>
		/// CSVインポートのデータチェック
		/// </summary>
		/// <param name="AllData">アクティブな DataTable オブジェクト</param>
		/// <param name="ErrStr">エラー情報</param>
		/// <returns>終わったかどうか</returns>
		public virtual bool EachCheckDataTable(DataRowEditor AllData, out string ErrStr) { ErrStr = ""; return true; }
		/// <summary>
		/// CSVインポートのデータチェック呼出し
		/// </summary>
		public bool On_CheckDataTable(DataRowEditor AllData, out string ErrStr)
		{
			// The CSV import check is passed straight to the overridable hook, and the hook's
			// result and message are returned unchanged.
			return EachCheckDataTable(AllData, out ErrStr);
		}
		/// <summary>
		/// レコード削除の際の検査
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		public virtual void EachCheckDeleteRecord(DataHouseControl Dh) { }
		/// <summary>
		/// レコード削除の際の検査呼出し
		/// </summary>
		public void On_CheckDeleteRecord(DataHouseControl Dh, ref bool Cancel)
		{
			try
			{
				// A hook rejects a delete by throwing. Cancel is only ever set to true here, never
				// cleared.
				EachCheckDeleteRecord(Dh);
				SharedState.ErrF.Return(null);
			}
			catch (Exception aa)
			{
				Cancel = true;
				Err.Show("", aa, ErrorHandler.ErrLevel.ERRSTOP);
			}
		}
		/// <summary>
		/// 更新確認後検査
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		/// <param name="NewRecord">新規データの入力直後ですか</param>
		public virtual void EachCheckAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel) { }
		/// <summary>
		/// 突合関係
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		public virtual void EachCheckAfterAddRecord(DataHouseControl Dh) { }
		/// <summary>
		/// 更新確認後検査
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		/// <param name="NewRecord">レコードの追加ですか</param>
		public virtual void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord) { }
		/// <summary>
		/// 削除確認後検査
		/// </summary>
		/// <param name="DelDb">削除するべき行のデータテーブルオブジェクト</param>
		public virtual void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel) { }
		/// <summary>
		/// 各画面でのDBオプションのソート指定と別のソートをする処理
		/// 基本は全くoverrideしない
		/// ソート指定　：SelectStr += ",TBLX.CODE";
		/// ソート指定２： OrderByStr += "," + TT.tName + ".CODE";
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		/// <param name="OrderByStr"> ORDER BY連結文字列  ORDER BY部分でもいけるが・・先頭に , を付ける事 </param>
		public virtual void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
		{
			string ret = "";
			// The sort override applies only when Dh is the active house, the form is visible and
			// a sort has been picked in the combo.
			if (ActiveDh != null)
				if (ActiveDh == Dh)
					if (Visible)
						if (ActiveDh.CmbSort.Text.isNotNull())
						{
							// The stored sort text is looked up by the sort bar's name and the
							// first 40 characters of the combo text, then turned into an ORDER BY
							// fragment.
							ret = SqlHelper.PlusOrderBy(CommonLib.GetTxt(ActiveDh.BarSort.Name, ActiveDh.CmbSort.Text.Substr(0, 40), "", AppGlobals.AttribType.prv));
							// A result replaces OrderByStr outright instead of adding to it; an
							// empty result leaves the caller's ordering in place.
							if (ret.isNotNull())
								OrderByStr = ret;
						}
		}
		/// <summary>
		/// データ取得後のプログラム
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		public virtual void AfterGetData(DataHouseControl Dh) { }
		/// <summary>
		/// 無条件に書き込みを行う前に、最終的な編集を加える部分
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		/// <param name="NewRecord">新規レコードの追加ですか</param>
		/// <param name="Cancel">ダメ？</param>
		public virtual void EachCheckBeforeCommit(DataHouseControl Dh, bool NewRecord, ref bool Cancel) { }
		#endregion ////////////////////// Db のイベントの定義
		///////////////////////////////////////////////////
		///					チェックフィルター			///
		#region ========================================= Db のイベント関数 ========================
		#region *** フィルターメニューのバー設定 ******************
		/// <summary>
		/// 部門名の別名を取得
		/// </summary>
		protected string GetBetumei(DataHouseControl Dh)
		{
			// The vendor, department and main-department alias names are tried in that order, and
			// the first non-empty one is returned.
			Func<string, string, string> read = new FieldTextReader { dataSource = Dh }.ReadField;
			string st = read("VENDORNAME", "BNAME as VENDORNAME");
			if (st.isNull())
				st = read("BUMONAME", "BNAME as BUMONAME");
			if (st.isNull())
				st = read("MAINBUMONAME", "BNAME as MAINBUMONAME");
			return st;
		}
		/// <summary>
		/// 各画面でフィルタバーボタンを設定した場合での、BtnFilterで動作して欲しい結合条件文章を作成 
		/// </summary>
		public virtual string DesNameFilter(DataHouseControl Dh, string whereStr)
		{
			// Each visible and checked category button adds one parenthesised condition, and those
			// conditions are joined with BetweenOr. Whether a table is involved is judged by XHEAD
			// or XSECT appearing in FromOrgStr, and each alias is written directly in front of its
			// field names.
			string one = "";
			string tt1 = Dh.FromOrgStr;
			if (Dh.BtnDesKansei.Visible)
			{
				if (Dh.BtnDesKansei.Checked)
				{
					string dst = "", st;
					// Example with header alias h: OYAK=0 plus DOFUKUSUU not equal to 5 (or null)
					// becomes the first condition. With KBAN present, KBAN=0 is ANDed on through
					// BetweenAnd.
					if (tt1.Contains("XHEAD"))
					{
						st = Dh.GetBetumei("NAME");
						if (st.isNotNull())
							dst = st + "OYAK=0 and " + AppStartup.LedgerDb.NotEqOrNull(st + "DOFUKUSUU", "5");
					}
					if (Dh.Database.FieldExist("KBAN"))
					{
						st = Dh.GetBetumei("KBAN");
						if (st.isNotNull())
							dst = SqlHelper.BetweenAnd(dst, st + "KBAN=0");
					}
					// Since one is still empty at this point, this group is assigned directly
					// instead of being OR-joined.
					if (dst != "")
						one = "(" + dst + ")";
				}
			}

			if (Dh.BtnDesKout.Visible)
			{
				if (Dh.BtnDesKout.Checked)
				{
					string dst = "", st;
					if (tt1.Contains("XHEAD"))
					{
						st = Dh.GetBetumei("NAME");
						if (st.isNotNull())
							dst = st + "OYAK>0 and " + st + "OYAK<255 and " + AppStartup.LedgerDb.NotEqOrNull(st + "DOFUKUSUU", "5");
					}
					// The section alias comes from GetBetumei on this form (vendor, then
					// department, then main department), not from Dh.GetBetumei.
					if (tt1.Contains("XSECT"))
					{
						st = GetBetumei(Dh);
						if (st.isNotNull())
							dst = SqlHelper.BetweenAnd(dst, st + "DESNAME like " + SqlHelper.QuoteValue("WORK%"));
					}
					if (Dh.Database.FieldExist("KBAN"))
					{
						st = Dh.GetBetumei("KBAN");
						if (st.isNotNull())
							dst = SqlHelper.BetweenAnd(dst, st + "KBAN=0");
					}
					if (dst != "")
					{
						dst = "(" + dst + ")";
						one = SqlHelper.BetweenOr(one, dst);
					}
				}
			}

			// Detail rows add KBAN>0 without extra parentheses, because it is a single condition.
			if (Dh.BtnDesShousai.Visible)
			{
				if (Dh.BtnDesShousai.Checked)
				{
					if (Dh.Database.FieldExist("KBAN"))
					{
						string st = Dh.GetBetumei("KBAN");
						if (st.isNotNull())
							one = SqlHelper.BetweenOr(one, st + "KBAN>0");
					}
				}
			}

			// The GAIC and SLIP groups both test the same DOFUKUSUU condition and differ only in
			// the DESNAME prefix.
			if (Dh.BtnDesGai.Visible)
			{
				if (Dh.BtnDesGai.Checked)
				{
					string dst = "", st;
					if (tt1.Contains("XHEAD"))
					{
						st = Dh.GetBetumei("NAME");
						if (st.isNotNull())
							dst = AppStartup.LedgerDb.NotEqOrNull(st + "DOFUKUSUU", "5");
					}
					if (tt1.Contains("XSECT"))
					{
						st = GetBetumei(Dh);
						if (st.isNotNull())
							dst = SqlHelper.BetweenAnd(dst, st + "DESNAME like " + SqlHelper.QuoteValue("GAIC%"));
					}
					if (dst != "")
					{
						dst = "(" + dst + ")";
						one = SqlHelper.BetweenOr(one, dst);
					}
				}
			}
			if (Dh.BtnDesHatu.Visible)
			{
				if (Dh.BtnDesHatu.Checked)
				{
					string dst = "", st;
					if (tt1.Contains("XHEAD"))
					{
						st = Dh.GetBetumei("NAME");
						if (st.isNotNull())
							dst = AppStartup.LedgerDb.NotEqOrNull(st + "DOFUKUSUU", "5");
					}
					if (tt1.Contains("XSECT"))
					{
						st = GetBetumei(Dh);
						if (st.isNotNull())
							dst = SqlHelper.BetweenAnd(dst, st + "DESNAME like " + SqlHelper.QuoteValue("SLIP%"));
					}
					if (dst != "")
					{
						dst = "(" + dst + ")";
						one = SqlHelper.BetweenOr(one, dst);
					}
				}
			}
			// This group keeps the rows whose DOFUKUSUU equals 5, the opposite of the other header
			// groups.
			if (Dh.BtnDesShikyu.Visible)
			{
				if (Dh.BtnDesShikyu.Checked)
				{
					string dst = "", st;
					if (tt1.Contains("XHEAD"))
					{
						st = Dh.GetBetumei("NAME");
						if (st.isNotNull())
							dst = st + "DOFUKUSUU=5";
					}
					if (dst != "")
					{
						dst = "(" + dst + ")";
						one = SqlHelper.BetweenOr(one, dst);
					}

				}
			}
			// The OR-joined groups are wrapped as a whole before being ANDed onto the incoming
			// condition, so the category choice narrows the user filter instead of widening it.
			if (one != "")
				one = "(" + one + ")";
			whereStr = SqlHelper.BetweenAnd(whereStr, one);
			return whereStr;
		}
		/// <summary>
		/// 各画面でのフィルタバーボタン選択別のデータベースのフィルター制御
		/// </summary>
		/// <param name="Dh">アクティブな DataTable オブジェクト</param>
		/// <returns>フィルター結合文章</returns>
		public virtual string MakeFilter(DataHouseControl Dh)
		{
			string one = "";
			// Each chosen condition is appended with " or " between it and the previous one.
			Action<string> adds = (Str) => { if (one != "") one += " or "; one += Str; };
			// The checked-button list has to be rebuilt before it is read, or the last call's
			// selection would be used.
			Dh.BarUser.SetBtnCheckedList();// 今選択してるフィルターバーのボタンリストを作る
			foreach (MacroButton OnOffBtn in Dh.BarUser.BtnCheckedList)
			{
				if (OnOffBtn == Dh.BtnUser1)
				{
					adds(SystemSettings.MySelect1);
				}
				if (OnOffBtn == Dh.BtnUser2)
				{
					adds(SystemSettings.MySelect2);
				}
				if (OnOffBtn == Dh.BtnUser3)
				{
					adds(SystemSettings.MySelect3);
				}
				if (OnOffBtn == Dh.BtnUser4)
				{
					adds(SystemSettings.MySelect4);
				}
				if (OnOffBtn == Dh.BtnUser5)
				{
					adds(SystemSettings.MySelect5);
				}
				if (OnOffBtn == Dh.BtnUser6)
				{
					adds(SystemSettings.MySelect6);
				}
				if (OnOffBtn == Dh.BtnUser7)
				{
					adds(SystemSettings.MySelect7);
				}
				if (OnOffBtn == Dh.BtnUser8)
				{
					adds(SystemSettings.MySelect8);
				}
				if (OnOffBtn == Dh.BtnUser9)
				{
					adds(SystemSettings.MySelect9);
				}
				if (OnOffBtn == Dh.BtnUser10)
				{
					adds(SystemSettings.MySelect10);
				}
				if (OnOffBtn == Dh.BtnUser11)
				{
					adds(SystemSettings.MySelect11);
				}
				if (OnOffBtn == Dh.BtnUser12)
				{
					adds(SystemSettings.MySelect12);
				}
				if (OnOffBtn == Dh.BtnUser13)
				{
					adds(SystemSettings.MySelect13);
				}
				if (OnOffBtn == Dh.BtnUser14)
				{
					adds(SystemSettings.MySelect14);
				}
				if (OnOffBtn == Dh.BtnUser15)
				{
					adds(SystemSettings.MySelect15);
				}
				if (OnOffBtn == Dh.BtnUser16)
				{
					adds(SystemSettings.MySelect16);
				}
				if (OnOffBtn == Dh.BtnUser17)
				{
					adds(SystemSettings.MySelect17);
				}
				if (OnOffBtn == Dh.BtnUser18)
				{
					adds(SystemSettings.MySelect18);
				}
				if (OnOffBtn == Dh.BtnUser19)
				{
					adds(SystemSettings.MySelect19);
				}
				if (OnOffBtn == Dh.BtnUser20)
				{
					adds(SystemSettings.MySelect20);
				}
			}
			// Example: with user buttons 2 and 5 checked, one becomes "(MySelect2 or MySelect5)"
			// before the category conditions are ANDed on.
			if (one.isNotNull())
				one = "(" + one + ")";
			one = DesNameFilter(Dh, one);
			return one;
		}
		#endregion

		#endregion ////////////////////// ////////////////////////////
		///					追加系 コントロールのイベント	///
		#region ========================================= 基本情報必要項目展開 =========================================

		#region *** 基本情報必要項目展開 **********************************
		public void BtnSeitenkai_Click(object sender, EventArgs e)
		{
			// The tree navigator is opened first, and its instance is added to the open-forms
			// list.
			ClickInvoker.FormShow(TreeNavigatorForm.FormType, sender, "", Fields.fcMPrts, MainForm2.Instance);
			if (TreeNavigatorForm.Instance.isNotNull())
				OpenFormsList.Add(TreeNavigatorForm.Instance);
			// The code, department and alive-parts-only settings are copied across only if the
			// navigator appeared and a code has been entered.
			if (ClickInvoker.Appeared(TreeNavigatorForm.Instance))
				if (EditTree00.Text.isNotNull())
				{
					TreeNavigatorForm.Instance.EditTenkaiCode.Text = EditTree00.Text;
					TreeNavigatorForm.Instance.EditTenkaiBumo.Text = EditTreeBumo00.Text;
					TreeNavigatorForm.Instance.BtnAlivePrtsOnly.Checked = BtnAlivePrtsOnly00.Checked;
					// The forward button starts a normal expansion, and any other sender triggers
					// the reverse (Gyaku) button.
					if (sender == BtnSeitenkai00)
						TreeNavigatorForm.Instance.BtnTenkai_MouseDown(TreeNavigatorForm.Instance.BtnTenkai, null);
					else
						TreeNavigatorForm.Instance.BtnTenkai_MouseDown(TreeNavigatorForm.Instance.GyakuButton, null);
				}
		}
		#endregion
		#endregion
		#region ========================================= 基本情報必要項目検索コード設定 =========================================
		#region *** 基本情報必要項目 【部品】の検索コード設定 **************************
		private void RefreshTreeCodeText(Object sender, EventArgs e)
		{
			// In the designer there is no data, so the handler does nothing.
			if (DesignMode)
			{
				return;
			}
			try
			{
				// The code box is overwritten only when it is visible, a CODE field exists and
				// there is at least one record; otherwise it keeps its old text.
				if (EditTree00.Visible)
					if (ActiveData.FieldExist("CODE"))
						if (ActiveData.RecordCount != 0)
							EditTree00.Text = ActiveDh.Database.Code;
			}
			catch (Exception aa)
			{
				AppStartup.Err.Show(MessageTranslator.TransMsg(28271), aa, ErrorHandler.ErrLevel.ERRSTOP);
			}
		}
		#endregion
		#region *** 基本情報必要項目 【部門】の検索コード設定 **************************
		private void RefreshTreeDepartmentText(Object sender, EventArgs e)
		{
			if (DesignMode)
			{
				return;
			}
			try
			{
				// BUMO wins over MAINBUMO, and cnstBumo is the fallback. Unlike the code box, this
				// box is always rewritten.
				string str = AppGlobals.cnstBumo;
				if (EditTreeBumo00.Visible && ActiveData.FieldExist("BUMO") && ActiveData.RecordCount != 0)
					str = ActiveDh.Database.Bumo;
				else if (EditTreeBumo00.Visible && ActiveData.FieldExist("MAINBUMO") && ActiveData.RecordCount != 0)
					str = ActiveDh.Database.MainBumo;
				// The default all-department value is shown as an empty box.
				if (str.isDefaultAllBumo())
					str = "";
				EditTreeBumo00.Text = str;
			}
			catch (Exception aa)
			{
				AppStartup.Err.Show(MessageTranslator.TransMsg(28271), aa, ErrorHandler.ErrLevel.ERRSTOP);
			}
		}
		#endregion
		#endregion
		#region ========================================= 基本入力 バー ショートカットキー =========================================
		public bool isShortCutKey(ToolStrip bar, MacroButton btn, KeyEventArgs e)
		{
			// The key tag must appear after the first character of the tooltip: "Save <F5>"
			// matches F5 at index 5, but a tooltip that starts with "<F5>" gives 0 and does not
			// match. The bar must be visible and enabled and contain the button, and the button
			// itself must be enabled.
			return (btn.ToolTipText.IndexOf("<" + e.KeyCode.ToString() + ">") > 0 && bar.Visible && bar.Enabled && bar.Items.Contains(btn) && btn.Enabled);
		}
		#endregion
	}
}

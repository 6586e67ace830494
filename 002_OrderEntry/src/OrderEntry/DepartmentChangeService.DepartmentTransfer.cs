/*
 * Moves one item code from an old department value to a new one across the ledger tables, and
 * provides three small helpers: adding a stock row, checking a vendor code, and re-pointing
 * allocation rows. MentBumo walks the table definitions once, skipping names in a skip list. For
 * each remaining table that has the needed columns it may first delete rows that would collide,
 * following the configured overwrite setting, and then updates BUMO, VENDOR, MAINBUMO or GENKA.
 * When the old value is blank, it instead reassigns rows only where the item currently sits in
 * exactly one distinct department. Progress and cancellation go through the shared
 * AppStartup.Counter, and loaded Seik and item memory is cleared after the loop.
 */
using System;
using System.Windows.Forms;

using AlneNix;
using BC = ClosedXML.Excel;

using System.Linq;

namespace OrderEntry
{
	/// <summary>
	/// 部門振替時の各テーブル部門変更メソッドを定義します。
	/// </summary>
	public partial class DepartmentChangeService
	{
		/// <summary>
		/// 部門振替時の各テーブル部門変更処理を実行します。
		/// </summary>
		/// <param name="dCode">品目コードを指定して下さい。</param>
		/// <param name="OldBumo">変更前部門を指定して下さい。</param>
		/// <param name="NewBumo">振替先の部門を指定して下さい。</param>
		public bool MentBumo(string dCode, string OldBumo, string NewBumo, string SkipTblName = "", DataRowEditor ProjData = null)
		{
			// The context carries the item code and the old and new values, so that
			// CopyVendorRecords can act on them without arguments. Here the department values
			// double as vendor values.
			BumoChangeContext context = new BumoChangeContext();
			context.NewVendor = NewBumo;
			context.ItemCode = dCode;
			context.OldVendor = OldBumo;

			// Res is never set to false, so the method returns true on every normal path; only a
			// cancel through the counter returns false.
			bool Res = true;

			string strInp = "";

			#region 作業用ローカル関数

			// Bound once here and called from two places: before the loop for item-level calls,
			// and after a VENDOR update on ItemTbl that changed at least one row.
			Action VendorChangeMent = context.CopyVendorRecords;

			#endregion

			// strCase and strProjCase are shared by all branches, and each branch assigns them
			// before it builds its update, so no value leaks from one table to the next.
			string strCase = "";
			string strProjCase = "";

			// Base set of tables that are never touched, compared against each table's
			// SchemaTable; the caller's SkipTblName can add HeadTbl or ItemTbl to it.
			string[] SkipTableNameArray = new string[] { AppStartup.TrceTbl, AppStartup.TankTbl, AppStartup.KoutTbl, AppStartup.JikaTbl, AppStartup.DiviTbl, AppStartup.AActTbl, AppStartup.ATrnTbl };

			// The sentinel -9999 means that no statement result has been captured yet. The
			// blank-old-value branch tests it so that its Seik and Prts updates run only for the
			// first table it reaches. Once ExeSQL returns a count, the test fails for later
			// tables.
			int RetInt = -9999;

			try
			{
				#region テーブルリストアップループ

				// The counter's maximum is the full table count, while the loop below walks a
				// filtered list, so the bar may not reach its end.
				AppStartup.Counter.Start(MessageTranslator.TransMsg(11416), AppStartup.Teigi.Tables.Count);

				if (SkipTblName == AppStartup.HeadTbl)
				{
					//伝票単位
					SkipTableNameArray = TextExtensions.Concat(SkipTableNameArray, new string[] { AppStartup.HeadTbl });
				}
				else if (SkipTblName == AppStartup.ItemTbl)
				{
					//品目単位
					if (this.VendorChangeFlg && AppStartup.LedgerDb.ExistsSQL(" select CODE from " + AppStartup.ItemTbl +
						" where CODE=" + AppStartup.LedgerDb.MojiIns(dCode) +
						" and VENDOR=" + AppStartup.LedgerDb.MojiIns(OldBumo)))
					{
						// The vendor copy happens here because ItemTbl is added to the skip list
						// just below, so the loop never reaches the ItemTbl VENDOR branch that
						// would otherwise trigger it. It runs only when an item row with VENDOR
						// equal to the old value exists.
						VendorChangeMent();
					}

					// For item-level calls the item table itself is left alone; the caller is
					// expected to handle that row.
					SkipTableNameArray = TextExtensions.Concat(SkipTableNameArray, new string[] { AppStartup.ItemTbl });
				}
				foreach (TxTable pObj in AppStartup.Teigi.GetTablesbyKind(null, true, true))
				{
					// Count and the table-name message are updated before the cancel check, so the
					// displayed name is the table where cancel took effect.
					AppStartup.Counter.Count();
					AppStartup.Counter.CMsg(pObj.TableName);
					// Statements already issued for earlier tables are not undone here, and the
					// memory-clearing step after the loop is skipped; the finally block still
					// stops the counter.
					if (AppStartup.Counter.Canceled) return false;
					// A table is processed only if its name does not start with CharV, it has been
					// created, its schema name is not in the skip list, and it is not in
					// optJyucTblSet.
					if (TextExtensions.Substr(pObj.TableName, 0, 1) != AppGlobals.CharV && pObj.IsCreated && TextExtensions.NotIn(pObj.SchemaTable, SkipTableNameArray) && !AppGlobals.optJyucTblSet.Contains(pObj.TableName))
					{

						#region 振替元が空欄ではない時

						// From here to the else, rows are matched on the old value. The
						// blank-old-value path further down matches on the item code alone, with
						// single-department guards.
						if (TextExtensions.isNotNull(OldBumo))
						{
							#region テーブル内に、品番、部門を保有するテーブル

							if (pObj.GetFieldNameList.Contains(AppGlobals.colBUMO) && pObj.GetFieldNameList.Contains(AppGlobals.col_CODE))
							{
								#region 所要展開テーブルの場合

								// For the Seik table this deletes rows for the item whose BUMO
								// differs from the old value or is null, but only if a row with
								// the old value exists. It also requires that either no ItemTbl
								// row shares that CODE and BUMO, or the row's BUMO already equals
								// the new value. For example, with rows A (old) and N (new) and no
								// item row for N, the N row is deleted, so the following update
								// can turn A into N without a duplicate.
								if (pObj.SchemaTable == AppStartup.SeikTbl)
								{
									AppStartup.LedgerDb.ExeSQL("delete from " + pObj.SchemaTable +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppStartup.LedgerDb.NotEqOrNull(AppGlobals.colBUMO, AppStartup.LedgerDb.MojiIns(OldBumo)) +
										" and exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
										")" +
										" and (not exists(select i.CODE,i.BUMO from " + AppStartup.ItemTbl + " i" +
										" where " + AppStartup.SeikTbl + ".CODE=i.CODE" +
										" and " + AppStartup.SeikTbl + "." + AppGlobals.colBUMO + "=i.BUMO" +
										") or " + AppStartup.SeikTbl + "." + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) + ")"
									);
								}
								else if (TextExtensions.In(pObj.SchemaTable, new string[] { AppStartup.ItemTbl, AppStartup.PrtsTbl }))
								{
									//品目表の場合、品番は部門は1つしか出来ない
									switch (AppStartup.Network.MentBumoUwagaki)
									{
										// Under this setting an existing row with the new value is
										// deleted whenever a row with the old value exists. The
										// old row is then renamed by the update below, so its data
										// wins.
										case C_MentBumoUwagaki.後勝ち:
											AppStartup.LedgerDb.ExeSQL("delete from " + pObj.SchemaTable +
												" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
												" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
												" and exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
													" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
													" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
												")"
											);
											break;
										// Under this setting the old-value row is deleted when a
										// new-value row already exists. The existing new row is
										// kept, and the update below then finds nothing to rename.
										case C_MentBumoUwagaki.前勝ち:
											AppStartup.LedgerDb.ExeSQL("delete from " + pObj.SchemaTable +
												" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
												" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
												" and exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
													" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
													" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
												")"
											);
											break;
									}
								}
								#endregion
								// For these three tables the update is guarded so that a CODE/BUMO
								// pair is never duplicated. If a new-value row still exists, for
								// example because the overwrite setting matched neither case, the
								// old row is left unchanged.
								if (TextExtensions.In(pObj.SchemaTable, new string[] { AppStartup.ItemTbl, AppStartup.SeikTbl, AppStartup.KanmTbl }))
								{
									strCase = "where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
										" and not exists (select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
											" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
											" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										")";
								}
								else
								{
									// Other tables are rewritten without a duplicate guard, so
									// every row with the old value moves to the new one.
									strCase = "where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo);
								}
								//テーブル上に、プロジェクトＮｏが存在するテーブルで伝票次行の場合は、指定プロジェクトＮｏ、２次プロジェクトＮｏ以外の行はスキップする
								if (pObj.SchemaTable == AppStartup.ProjTbl)
								{
									// ProjTbl updates touch only rows with RBAN=0. When ProjData
									// is given, a row is skipped only if SEIBAN, BEDA and JEDA all
									// equal the given values, because the three inequalities are
									// OR-ed together.
									if (TextExtensions.isNotNull(ProjData))
									{
										strProjCase = " and (SEIBAN<>" + AppStartup.LedgerDb.MojiIns(ProjData.Seiban) + " or BEDA<>" + ProjData.BEda + " or JEDA<>" + ProjData.JobBranch + ")" + " and RBAN=0";
									}
									else
									{
										strProjCase = " and RBAN=0";
									}
								}
								else
								{
									strProjCase = "";
								}

								//更新日のチェック
								if (pObj.GetFieldNameList.Contains(AppGlobals.colINPUTDATE))
								{
									// SetInputDate(false) returns a SQL fragment placed between
									// the SET value and the WHERE text. It is added only when the
									// table has the input-date column, so tables without it get a
									// valid statement.
									strInp = AppStartup.LedgerDb.SetInputDate(false);
								}
								else
								{
									strInp = "";
								}
								AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
									" set " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									strInp +
									strCase +
									strProjCase
								);
							}
							#endregion
							#region テーブル内に、品番、品担を保有するテーブル(支給伝票ではVendorChangeFlgで条件を絞る)
							// The VENDOR rewrite is limited to ItemTbl, BunkTbl and TeikTbl, and
							// only when VendorChangeFlg is set. This runs independently of the
							// BUMO block above, so ItemTbl can have both columns changed in one
							// pass.
							if (this.VendorChangeFlg && pObj.GetFieldNameList.Contains(AppGlobals.col_VENDOR) && pObj.GetFieldNameList.Contains(AppGlobals.col_CODE) && TextExtensions.In(pObj.SchemaTable, new string[] { AppStartup.ItemTbl, AppStartup.BunkTbl, AppStartup.TeikTbl }))
							{
								// Same two overwrite rules as for BUMO, applied to VENDOR on
								// ItemTbl only; BunkTbl and TeikTbl get no pre-delete.
								if (pObj.SchemaTable == AppStartup.ItemTbl)
								{
									switch (AppStartup.Network.MentBumoUwagaki)
									{
										case C_MentBumoUwagaki.後勝ち:
											AppStartup.LedgerDb.ExeSQL("delete from " + pObj.SchemaTable +
												" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
												" and " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
												" and exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
													" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
													" and " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
												")"
											);
											break;
										case C_MentBumoUwagaki.前勝ち:
											AppStartup.LedgerDb.ExeSQL("delete from " + pObj.SchemaTable +
												" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
												" and " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
												" and exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
													" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
													" and " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
												")"
											);
											break;
									}
								}
								// ItemTbl and BunkTbl get a duplicate guard on CODE/VENDOR, while
								// TeikTbl renames every row matching the old vendor.
								if (TextExtensions.In(pObj.SchemaTable, new string[] { AppStartup.ItemTbl, AppStartup.BunkTbl }))
								{
									strCase = "where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
										" and not exists (select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
											" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
											" and " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										")";
								}
								else if (pObj.SchemaTable == AppStartup.TeikTbl)
								{
									strCase = " where " +
											  AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
											  " and " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(OldBumo);
								}
								//更新日のチェック
								if (pObj.GetFieldNameList.Contains(AppGlobals.colINPUTDATE))
								{
									strInp = AppStartup.LedgerDb.SetInputDate(false);
								}
								else
								{
									strInp = "";
								}
								// The affected-row count is kept so that the vendor copy below
								// runs only when the item row actually changed vendor.
								RetInt = AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
									" set " + AppGlobals.col_VENDOR + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									strInp +
									strCase
								);
								if (pObj.SchemaTable == AppStartup.ItemTbl && RetInt > 0)
								{
									VendorChangeMent();
								}
							}
							#endregion

							#region テーブル内に、品番、本体部門を保有するテーブル

							// MAINBUMO is handled like BUMO. Only HeadTbl gets the conflict delete
							// and the duplicate guard; other tables with MAINBUMO rename every
							// matching row.
							if (pObj.GetFieldNameList.Contains(AppGlobals.colMAINBUMO) && pObj.GetFieldNameList.Contains(AppGlobals.col_CODE))
							{
								//品目表の場合、品番は部門は1つしか出来ない
								if (pObj.SchemaTable == AppStartup.HeadTbl)
								{
									switch (AppStartup.Network.MentBumoUwagaki)
									{
										case C_MentBumoUwagaki.後勝ち:
											AppStartup.LedgerDb.ExeSQL("delete from " + pObj.SchemaTable +
												" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
												" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
												" and exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
													" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
													" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
												")"
											);
											break;
										case C_MentBumoUwagaki.前勝ち:
											AppStartup.LedgerDb.ExeSQL("delete from " + pObj.SchemaTable +
												" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
												" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
												" and exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
													" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
													" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
												")"
											);
											break;
									}
									strCase = "where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo) +
										" and not exists (select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
											" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
											" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										")";
								}
								else
								{
									strCase = " where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo);
								}

								//更新日のチェック
								if (pObj.GetFieldNameList.Contains(AppGlobals.colINPUTDATE))
								{
									strInp = AppStartup.LedgerDb.SetInputDate(false);
								}
								else
								{
									strInp = "";
								}
								AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
									" set " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									strInp +
									strCase
								);
							}
							#endregion

							#region テーブル内に、品番、原価部門を保有するテーブル

							// The stock table's GENKA column is renamed from the old value to the
							// new one with no duplicate guard, whatever other columns the table
							// holds.
							if (pObj.SchemaTable == AppStartup.ZaikTbl)
							{
								//更新日のチェック
								if (pObj.GetFieldNameList.Contains(AppGlobals.colINPUTDATE))
								{
									strInp = AppStartup.LedgerDb.SetInputDate(false);
								}
								else
								{
									strInp = "";
								}
								AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
									" set " + AppGlobals.colGENKA + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									strInp +
									" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
									" and " + AppGlobals.colGENKA + "=" + AppStartup.LedgerDb.MojiIns(OldBumo)
								);
							}
							#endregion
						}
						#endregion
						#region 振替元が空欄の時
						else
						{
							#region テーブル内に、品番、部門を保有するテーブル

							//更新日のチェック
							if (pObj.GetFieldNameList.Contains(AppGlobals.colINPUTDATE))
							{
								// The date fragment is chosen from the columns of the table
								// currently being iterated, and is reused by the Seik and Prts
								// updates just below.
								strInp = AppStartup.LedgerDb.SetInputDate(false);
							}
							else
							{
								strInp = "";
							}
							if (RetInt == -9999)
							{
								// Sets every Seik row of the item to the new value when no row
								// already has it and exactly one distinct other department exists.
								// For example, rows A, A become N, N, while rows A, B are left
								// unchanged because the distinct count is 2.
								RetInt = AppStartup.LedgerDb.ExeSQL("update " + AppStartup.SeikTbl +
									" set " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									strInp +
									" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
									" and not Exists(select " + AppGlobals.col_CODE + " from " + AppStartup.SeikTbl +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									")" +
									" and 1=(select count(distinct(" + AppGlobals.colBUMO + ")) from " + AppStartup.SeikTbl +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppStartup.LedgerDb.NotEqOrNull(AppGlobals.colBUMO, AppStartup.LedgerDb.MojiIns(NewBumo)) +
									")"
								);
								// Reached when the update changed nothing and the item has a Seik
								// department. A log entry is written unless the item's only
								// department is already the new value. The break then leaves the
								// whole table loop, so no further tables are processed; the method
								// still clears memory and returns true.
								if (RetInt <= 0 &&
									TextExtensions.isNotNull(AppStartup.LedgerDb.GetStr("select " + AppGlobals.colBUMO + " from " + AppStartup.SeikTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(dCode))))
								{
									if (!(1 == AppStartup.LedgerDb.GetInt("select count(distinct(" + AppGlobals.colBUMO + ")) from " + AppStartup.SeikTbl + " where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode)) &&
										TextExtensions.isNotNull(AppStartup.LedgerDb.GetStr("select " + AppGlobals.colBUMO + " from " + AppStartup.SeikTbl + " where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) + " and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo)))
										))
									{
										AppStartup.Log.Write(1, MessageTranslator.TransMsg(33225) +
											"\r\n" + MessageTranslator.TransMsg(1612) + AppStartup.LedgerDb.MojiIns(dCode) + MessageTranslator.TransMsg(145) + AppStartup.LedgerDb.MojiIns(NewBumo) +
											"\r\n" + MessageTranslator.TransMsg(20083) +
											"\r\n" + MessageTranslator.TransMsg(20084) +
											"\r\n" + MessageTranslator.TransMsg(20085));
										break;
									}
								}
								// The same single-department rewrite is applied to Prts, with an
								// extra condition that no row holds DefaultAllBumo. The log check
								// below runs only when nothing changed, a department exists, and
								// no DefaultAllBumo row exists. Unlike the Seik case it does not
								// stop the loop.
								if (0 >= AppStartup.LedgerDb.ExeSQL("update " + AppStartup.PrtsTbl +
									" set " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									strInp +
									" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
									" and not Exists(select " + AppGlobals.col_CODE + " from " + AppStartup.PrtsTbl +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									")" +
									" and not Exists(select " + AppGlobals.col_CODE + " from " + AppStartup.PrtsTbl +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(AppStartup.Network.DefaultAllBumo) +
									")" +
									" and 1=(select count(distinct(" + AppGlobals.colBUMO + ")) from " + AppStartup.PrtsTbl +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppStartup.LedgerDb.NotEqOrNull(AppGlobals.colBUMO, AppStartup.LedgerDb.MojiIns(NewBumo)) +
									")"
								) &&
									TextExtensions.isNotNull(AppStartup.LedgerDb.GetStr("select " + AppGlobals.colBUMO + " from " + AppStartup.PrtsTbl + " where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode))) &&
									TextExtensions.isNull(AppStartup.LedgerDb.GetStr("select " + AppGlobals.col_CODE + " from " + AppStartup.PrtsTbl +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										"  and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(AppStartup.Network.DefaultAllBumo))))
								{
									if (!(1 == AppStartup.LedgerDb.GetInt("select count(distinct(" + AppGlobals.colBUMO + ")) from " + AppStartup.PrtsTbl + " where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode)) &&
										TextExtensions.isNotNull(AppStartup.LedgerDb.GetStr("select " + AppGlobals.col_CODE + " from " + AppStartup.PrtsTbl + " where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) + " and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo)))
										))
									{
										AppStartup.Log.Write(1, MessageTranslator.TransMsg(33226) +
											"\r\n" + MessageTranslator.TransMsg(1612) + AppStartup.LedgerDb.MojiIns(dCode) + MessageTranslator.TransMsg(145) + AppStartup.LedgerDb.MojiIns(NewBumo) +
											"\r\n" + MessageTranslator.TransMsg(20087));
									}
								}
							}
							#endregion
							#region テーブル内に、品番、部門を保有するテーブル

							// For every other table with CODE and BUMO, except Seik and Prts,
							// which were handled above: KanmTbl follows the single-department
							// rule, and any other table has all rows of the item set to the new
							// value.
							if (pObj.GetFieldNameList.Contains(AppGlobals.col_CODE) && pObj.GetFieldNameList.Contains(AppGlobals.colBUMO) && TextExtensions.NotIn(pObj.SchemaTable, new string[] { AppStartup.SeikTbl, AppStartup.PrtsTbl }))
							{
								if (pObj.SchemaTable == AppStartup.KanmTbl)
								{
									AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
										" set " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										strInp +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and not Exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
											" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
											" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										")" +
										" and 1=(select count(distinct(" + AppGlobals.colBUMO + ")) from " + pObj.SchemaTable +
											" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
											" and " + AppStartup.LedgerDb.NotEqOrNull(AppGlobals.colBUMO, AppStartup.LedgerDb.MojiIns(NewBumo)) +
										")"
									);
								}
								else
								{
									AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
										" set " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										strInp +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode)
									);
								}
							}
							#endregion

							#region テーブル内に、品番、本体部門を保有するテーブル

							if (pObj.GetFieldNameList.Contains(AppGlobals.col_CODE) && pObj.GetFieldNameList.Contains(AppGlobals.colMAINBUMO))
							{
								// HeadTbl gets the single-department guard on MAINBUMO; other
								// tables with MAINBUMO have all rows of the item rewritten.
								if (pObj.SchemaTable == AppStartup.HeadTbl)
								{
									AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
										" set " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										strInp +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and not Exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
											" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
											" and " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										")" +
										" and 1=(select count(distinct(" + AppGlobals.colMAINBUMO + ")) from " + pObj.SchemaTable +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppStartup.LedgerDb.NotEqOrNull(AppGlobals.colMAINBUMO, AppStartup.LedgerDb.MojiIns(NewBumo)) +
										")"
									);
								}
								else
								{
									AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
										" set " + AppGlobals.colMAINBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
										strInp +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode)
									);
								}
							}
							#endregion

							#region テーブル内に、品番、原価部門を保有するテーブル

							if (pObj.SchemaTable == AppStartup.ZaikTbl)
							{
								// All stock rows of the item get the new GENKA unless some row
								// already holds DefaultBumo in GENKA. The guard checks
								// DefaultBumo, not the new value.
								AppStartup.LedgerDb.ExeSQL("update " + pObj.SchemaTable +
									" set " + AppGlobals.colGENKA + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) +
									strInp +
									" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
									" and not Exists(select " + AppGlobals.col_CODE + " from " + pObj.SchemaTable +
										" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
										" and " + AppGlobals.colGENKA + "=" + AppStartup.LedgerDb.MojiIns(AppStartup.Network.DefaultBumo) +
									")"
								);
							}
							#endregion
						}
						#endregion
					}
				}
				#endregion

				// After the loop, any Seik or item data held in memory is cleared and its flag
				// reset, so later reads load the rewritten rows.
				if (AppGlobals.GottenMemorySeik)
				{
					AppStartup.MonitorLib.SeikMemoryClearMemory();
					AppGlobals.GottenMemorySeik = false;
				}
				if (AppGlobals.GottenMemoryItem)
				{
					AppStartup.MonitorLib.ItemMemory.ClearMemory();
					AppGlobals.GottenMemoryItem = false;
				}
			}
			finally
			{
				// Runs on every exit, including the cancel return and exceptions from ExeSQL, so
				// the progress display is always closed.
				AppStartup.Counter.Stop();
			}

			return Res;
		}

		#region ZaikDataAdd メソッド

		/// <summary>
		/// 在庫データ部門振替追加処理を実行します。
		/// </summary>
		/// <param name="dCode">品目コードを指定して下さい。</param>
		/// <param name="dBumo">変更前部門を指定して下さい。</param>
		/// <param name="dHokan">保管場所を指定して下さい。</param>
		/// <param name="AddMainBumo">追加する本体部門を指定して下さい。</param>
		public void ZaikDataAdd(string dCode,
			string dBumo, string dHokan, string AddMainBumo = "")
		{
			// B1 performs the lookup and the insert, and Zaik is the row that gets filled. A row
			// is added only when no stock row exists for this CODE and HOKAN pair, so repeated
			// calls do not duplicate it.
			StockEntity B1 = new StockEntity();
			InventoryRecord Zaik;

			Zaik = new InventoryRecord();

			if (!B1.GetSQL(
				"select * from " + AppStartup.ZaikTbl +
				" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
				" and " + AppGlobals.colHOKAN + "=" + AppStartup.LedgerDb.MojiIns(dHokan)
				))
			{
				// Clear resets the record first, so any field not set below keeps its cleared
				// value.
				Zaik.Clear();
				Zaik.Code = dCode;
				Zaik.Hokan = dHokan;

				// GENKA is chosen by the value of GetDoFukusuu for the item. In NotMultiHikiSet it
				// takes AddMainBumo when that is a non-blank department, otherwise the header
				// table's MAINBUMO. In BunkHikiSet it takes dBumo. In any other case it stays as
				// Clear left it.
				if (TextExtensions.In(AppStartup.LedgerDb.GetDoFukusuu(dCode), AppGlobals.NotMultiHikiSet))
				{
					if (TextExtensions.isNotNullBumo(AddMainBumo))
					{
						Zaik.Genka = AddMainBumo;
					}
					else
					{
						Zaik.Genka = AppStartup.LedgerDb.GetStr("select MAINBUMO from " +
							AppStartup.HeadTbl + " where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode));
					}
				}else if (TextExtensions.In(AppStartup.LedgerDb.GetDoFukusuu(dCode), AppGlobals.BunkHikiSet))
				{
					Zaik.Genka = dBumo;
				}
				B1.Insert(Zaik, TDMode.err, true);
			}
			// Free is called whether or not a row was inserted.
			B1.Free();

		}
		#endregion

		#region CheckGku メソッド

		/// <summary>
		/// 部門の存在チェック処理
		/// </summary>
		/// <param name="dVendor">新品担</param>
		public bool CheckGku(string dVendor)
		{
			// A blank vendor or the default department value passes without any lookup.
			bool ckFlg = true;

			//品担が空白なら強制終了
			if (TextExtensions.isNull(dVendor) || dVendor == AppGlobals.cDefBumo)
			{
				return ckFlg;
			}
			else
			{
				//取引先マスタに取引先がなかったらはじく
				if (AppStartup.LedgerDb.GetGku(dVendor) == 2)
				{
					AppStartup.Err.Pool(MessageTranslator.TransMsg(33227) + "\r\n" + MessageTranslator.TransMsg(14590));
					ckFlg = false;
				}
			}
			return ckFlg;
		}
		#endregion

		/// <summary>
		/// 引当テーブルの引当部門を振り替えます
		/// </summary>
		public bool MentHikiBumo(string dCode,
			string OldBumo, string NewBumo)
		{
			bool Res = true;

			// Renames allocation rows for the item from the old department to the new one. There
			// is no duplicate guard, and the input-date fragment is always added without checking
			// that the column exists.
			AppStartup.LedgerDb.ExeSQL("update " + AppStartup.HikiTbl +
				" set " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) + AppStartup.LedgerDb.SetInputDate(false) +
				" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
				" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo)
			);

			// The same rename is applied to HActTbl, so both allocation tables stay in step. Res
			// is never changed, so the method always returns true.
			AppStartup.LedgerDb.ExeSQL("update " + AppStartup.HActTbl +
				" set " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(NewBumo) + AppStartup.LedgerDb.SetInputDate(false) +
				" where " + AppGlobals.col_CODE + "=" + AppStartup.LedgerDb.MojiIns(dCode) +
				" and " + AppGlobals.colBUMO + "=" + AppStartup.LedgerDb.MojiIns(OldBumo)
			);

			return Res;
		}
	}
}

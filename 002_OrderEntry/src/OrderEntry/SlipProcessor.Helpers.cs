/*
 * Moves order records between a work table, the denp table and the slip table, and checks the
 * ledger for inconsistent rows. RenumberTable gives duplicate DIDs in a work table new values
 * above the denp table's highest DID, and AppendToDenp then replaces matching denp rows with the
 * work rows. Both report progress through AppStartup.Counter and return -2 on cancel, -1 when a
 * statement fails, or the work table's row count. Nested helper classes hold per-operation state:
 * DenpValidator runs a chain of integrity queries, updates seiban costs, copies one denp row into
 * a slip with its hiki rows and frees its readers. The other helpers assign order numbers, insert
 * or update process records and resolve EMA values.
 */
using System;
using System.Linq;
using AlneNix;

namespace OrderEntry
{
	public partial class SlipProcessor
	{
		/// <summary>
		/// Makes DIDs in the work table unique in two updates and then syncs CVOL. The order
		/// matters: the second update numbers only rows that the first one marked with DID -1.
		/// </summary>
		private int RenumberTable(string table)
		{
			AppStartup.Counter.CMsg(MessageTranslator.TransMsg(20727));
			AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(21122), false);
			int result;
			// Cancellation is checked before any SQL runs, so a cancel here leaves the table
			// unchanged.
			if (AppStartup.Counter.Canceled)
			{
				result = -2;
			}
			else
			{
				AppStartup.Counter.Count();
				// Sets DID to -1 on a row when at least two rows with the same DID have a combined
				// CODE/BUMO/NEXTBUMO/VENDOR/NDATE key less than or equal to its own. The row
				// itself counts as one of them. Example: three rows share DID 5 with keys A<B<C. A
				// counts 1 and keeps 5, B counts 2 and C counts 3, so both become -1. In a group
				// of duplicates, only the row with the lowest key keeps its DID.
				string text = this.Database.SQL.Query.UpdateBySubQuery("update " + table + " utw", "Set(DID)", "-1", "", string.Concat(new object[]
				{
					"where 1<(Select Count( * ) From ",
					table,
					" tw2 Where utw.DID=tw2.DID and (utw.CODE",
					this.Database.SQL.Joint(),
					"utw.BUMO",
					this.Database.SQL.Joint(),
					"utw.NEXTBUMO",
					this.Database.SQL.Joint(),
					"utw.VENDOR",
					this.Database.SQL.Joint(),
					"utw.NDATE)>=(tw2.CODE",
					this.Database.SQL.Joint(),
					"tw2.BUMO",
					this.Database.SQL.Joint(),
					"tw2.NEXTBUMO",
					this.Database.SQL.Joint(),
					"tw2.VENDOR",
					this.Database.SQL.Joint(),
					"tw2.NDATE) )"
				}));
				// ExeSQLNoInputDate reports failure as a negative value, so any result below zero
				// ends the method with -1.
				bool flag = 0 > this.Database.ExeSQLNoInputDate(text);
				if (flag)
				{
					result = -1;
				}
				else
				{
					// The base comes from the denp table, not from the work table, so new DIDs
					// cannot collide with DIDs that the denp table already holds.
					int maxDid = this.Database.GetInt("Select Max(DID) From " + AppStartup.DenpTbl);
					// Each -1 row gets maxDid plus the number of -1 rows whose combined key is
					// less than or equal to its own. Continuing the example with maxDid 100: B
					// gets 101 and C gets 102. Rows are matched back on all five key columns.
					text = this.Database.SQL.Query.UpdateBySubQuery("update " + table + " utw", "Set(DID)", string.Concat(new string[]
					{
						"Select ",
						maxDid.ToString(),
						"+(Select Count( * ) From ",
						table,
						" twcount where (twcount.CODE",
						this.Database.SQL.Joint(),
						"twcount.BUMO",
						this.Database.SQL.Joint(),
						"twcount.NEXTBUMO",
						this.Database.SQL.Joint(),
						"twcount.VENDOR",
						this.Database.SQL.Joint(),
						"twcount.NDATE)<=(tw.CODE",
						this.Database.SQL.Joint(),
						"tw.BUMO",
						this.Database.SQL.Joint(),
						"tw.NEXTBUMO",
						this.Database.SQL.Joint(),
						"tw.VENDOR",
						this.Database.SQL.Joint(),
						"tw.NDATE) and twcount.DID=-1) as DID From ",
						table,
						" tw Where DID=-1"
					}), "utw.CODE=tw.CODE and utw.BUMO=tw.BUMO and utw.NEXTBUMO=tw.NEXTBUMO and utw.VENDOR=tw.VENDOR and utw.NDATE=tw.NDATE", "Where DID=-1", false);
					flag = (0 > this.Database.ExeSQLNoInputDate(text));
					if (flag)
					{
						result = -1;
					}
					else
					{
						AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(21123), false);
						// This is a second cancellation point, between renumbering and the volume
						// update. A cancel here leaves the new DIDs in place.
						bool canceled = AppStartup.Counter.Canceled;
						if (canceled)
						{
							result = -2;
						}
						else
						{
							AppStartup.Counter.Count();
							// Copies KVOL into CVOL only for rows with EMA 0 or 1; rows with other
							// EMA values keep their CVOL.
							text = "update " + table + " Set CVOL=KVOL where EMA in(0,1)";
							flag = (0 > this.Database.ExeSQLNoInputDate(text));
							if (flag)
							{
								result = -1;
							}
							else
							{
								// On success the result is the total row count of the work table,
								// not the number of rows that were renumbered.
								result = this.Database.GetInt("Select Count( * ) From " + table);
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Merges the work table into the denp table by DID and reports progress the same way as
		/// RenumberTable. It uses the same -2/-1/row-count results.
		/// </summary>
		private int AppendToDenp(string table)
		{
			AppStartup.Counter.CMsg(MessageTranslator.TransMsg(20727));
			AppStartup.Counter.CMsg2(MessageTranslator.TransMsg(7098), false);
			int result;
			if (AppStartup.Counter.Canceled)
			{
				result = -2;
			}
			else
			{
				AppStartup.Counter.Count();
				// First deletes every denp row whose DID also appears in the work table, so that
				// the insert replaces those rows instead of adding a second copy.
				string text = this.Database.SQL.Query.ReMakeDeleteStr(string.Concat(new string[]
				{
					"delete From ",
					AppStartup.DenpTbl,
					" d where Exists(Select * From ",
					table,
					" tw Where d.DID=tw.DID)"
				}));
				bool flag = 0 > this.Database.ExeSQLNoInputDate(text);
				if (flag)
				{
					result = -1;
				}
				else
				{
					// The column list comes from the denp table's definition and is used for both
					// the target and the SELECT. The work table must therefore have every one of
					// those columns.
					string fieldList = TextExtensions.CommaText(AppStartup.Teigi.GetTable(AppStartup.DenpTbl).GetFieldNameList);
					// Copies the work rows whose DID is not in the denp table. After the delete
					// above, this includes the rows that were just removed.
					text = string.Concat(new string[]
					{
						"Insert Into ",
						AppStartup.DenpTbl,
						" (",
						fieldList,
						") Select ",
						fieldList,
						" From ",
						table,
						" tw Where not Exists(Select * From ",
						AppStartup.DenpTbl,
						" d Where tw.DID=d.DID)"
					});
					flag = (0 > this.Database.ExeSQLNoInputDate(text));
					if (flag)
					{
						result = -1;
					}
					else
					{
						result = this.Database.GetInt("Select Count( * ) From " + table);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Holds the EMA and BUNR rewriting rules, shared through a single static instance and two
		/// static delegate fields.
		/// </summary>
		[Serializable]
		private sealed class EmaRules
		{
			public static readonly SlipProcessor.EmaRules Instance = new SlipProcessor.EmaRules();

			public static Func<int, string, string, int> EmaResolver;

			public static Func<string, string> BunrRewriter;

			/// <summary>
			/// Changes ema only when pSumi is null. A negative ema becomes 0. A positive ema
			/// becomes 1 if yDate sorts at or before AppGlobals.Today19S, and 0 if it sorts after.
			/// Zero stays as it is. Example: ema 3 with yDate earlier than today returns 1, and ema
			/// 3 with a later yDate returns 0. When pSumi is not null, ema is returned unchanged.
			/// </summary>
			internal int ResolveEma(int ema, string pSumi, string yDate)
			{
				bool flag = TextExtensions.isNull(pSumi);
				if (flag)
				{
					bool flag2 = ema < 0;
					if (flag2)
					{
						ema = 0;
					}
					else
					{
						bool flag3 = ema > 0;
						if (flag3)
						{
							// This is a string comparison, so it gives a date order only when both
							// values use the same fixed-width format.
							bool flag4 = yDate.CompareTo(AppGlobals.Today19S) <= 0;
							if (flag4)
							{
								ema = 1;
							}
							else
							{
								ema = 0;
							}
						}
					}
				}
				return ema;
			}

			/// <summary>
			/// Plain text replacement of every "s.BUNR" with "i.BUNR". It moves the BUNR column
			/// reference from the slip alias to the item alias, with no SQL parsing.
			/// </summary>
			internal string ToItemBunr(string sql)
			{
				return sql.Replace("s.BUNR", "i.BUNR");
			}
		}

		/// <summary>
		/// Per-record state for giving a denp record a new order number and writing it back.
		/// </summary>
		private sealed class DenpContext
		{
			public AlneNix.TDenpRc Denp;
			public SlipProcessor Owner;
			public AlneNix.TDenpRc Target;
			public AlneNix.DenpyoTable Slip;
			public int Counter;

			/// <summary>
			/// Draws a new POrder for Denp. On Oracle it writes Denp straight to the database
			/// against Target; on other databases it only loads Denp into Slip through All_SetOnly.
			/// Counter counts the calls.
			/// </summary>
			internal void AssignOrder()
			{
				this.Denp.POrder = this.Owner.Database.GetNewPOrder(this.Denp.DesName, this.Denp.DoFukusuu);
				bool flag = this.Owner.Database.DBType == AlneNix.TDBType.OracleType;
				if (flag)
				{
					this.Owner.Database.PutDenp(this.Target, this.Denp);
				}
				else
				{
					this.Slip.All_SetOnly = this.Denp;
				}
				int count = this.Counter;
				this.Counter = count + 1;
			}

			/// <summary>
			/// Pools an error, without stopping the run, when a denp row with EMA -1 and a seiban
			/// row with DoSeiban 1 has HVolume greater than the denp's CVol. The message includes
			/// the code, bumo, date, order, branch and the requested volume.
			/// </summary>
			internal void CheckSeibanVolume(AlneNix.DataRowEditor row, AlneNix.TDenpRc denp)
			{
				bool flag = denp.Ema == -1 && row.DoSeiban == 1 && row.HVolume > denp.CVol;
				if (flag)
				{
					AlneNix.AppStartup.Err.Pool(AlneNix.MessageTranslator.TransMsg(40930) + "\r\n" + AlneNix.MessageTranslator.TransMsg(12398) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1612) + denp.Code + AlneNix.MessageTranslator.TransMsg(145) + denp.Bumo + AlneNix.MessageTranslator.TransMsg(291) + this.Owner.Ui.ShowDateFormat(denp.NDate) + AlneNix.MessageTranslator.TransMsg(6) + denp.POrder + AlneNix.MessageTranslator.TransMsg(2) + this.Owner.Ui.ConvS(denp.PEda, false) + AlneNix.MessageTranslator.TransMsg(40931) + this.Owner.Ui.ConvS(row.HVolume, false));
				}
			}
		}

		private sealed class POrderSource
		{
			public SlipProcessor Owner;
			public AlneNix.DataRowEditor Source;

			/// <summary>
			/// Each call asks the database for a fresh order number for the source row's DesName
			/// and multiplicity, so repeated calls return different numbers.
			/// </summary>
			internal string NextPOrder()
			{
				return this.Owner.Database.GetNewPOrder(this.Source.DesName, this.Source.DoMultiplicity);
			}
		}

		private sealed class KouteiContext
		{
			public AlneNix.SlipProcessor DenpWriter;

			public SlipProcessor Owner;

			public AlneNix.DenpyoTable Table;

			/// <summary>
			/// Fills record from source through SetDenpRc, then takes NDate from FDate and PDate
			/// from BDate. If MovingAverage is not 3 and no denp row has the same POrder/PEda/KBan,
			/// the record is inserted with a new DID and today's input date, and the insert's
			/// result is returned. Otherwise the dates and notes are copied back onto source,
			/// source is updated in place, and the method returns true.
			/// </summary>
			internal bool Upsert(AlneNix.TDenpRc record, AlneNix.DenpyoTable source)
			{
				this.DenpWriter.SetDenpRc(out record, source);
				record.NDate = source.FDate;
				record.PDate = source.BDate;
				bool flag = TextExtensions.NotIn(source.MovingAverage, new int[]{3}) && this.Owner.Database.GetInt("select count(*) from " + AppStartup.DenpTbl + " where " + this.Owner.Database.MakePOrderEKStr(record.POrder, record.PEda, record.KBan, "")) == 0;
				bool result;
				if (flag)
				{
					record.InputDate = this.Owner.Database.TodayInputDate(false, false);
					record.DID = this.Owner.Ids.GetMaxID(AppStartup.DenpTbl);
					result = this.Table.Insert(record);
				}
				else
				{
					source.NDate = record.NDate;
					source.PDate = record.PDate;
					source.Note = record.Note;
					source.SysNote = record.SysNote;
					source.Update(false, "", false, true);
					result = true;
				}
				return result;
			}
		}

		/// <summary>
		/// State for one validation and copy run. Readers, writers and counters are shared across
		/// Validate, ApplySeibanDkaku, CopyDenpToSlip and FreeResources, and FreeResources must be
		/// called last.
		/// </summary>
		private sealed class DenpValidator
		{
			public DenpyoTable Reader;

			public SlipProcessor Owner;

			public string CheckCode;

			public SlipTable TempReader;

			public int CaleNo;

			public int CaleAmount;

			public int Quantity;

			public HikiTable HikiRows;

			public SlipTable SlipWriter;

			public HikiTable HikiReader;

			public TDenpRc Source;

			/// <summary>
			/// Cleared by OnDenpCopied when deleting a copied denp row does not affect exactly one
			/// row.
			/// </summary>
			public bool Ok;

			/// <summary>
			/// Counts denp rows handled without a failed delete.
			/// </summary>
			public int Count2;

			public string WhereClause;

			public TSlipRc Slip;

			public Func<int, string, string, int> EmaResolver;

			public CodeChangeRecord ChangeRecord;

			/// <summary>
			/// Code of the most recent hiki row whose change record was loaded. It starts at a
			/// placeholder so the first hiki row always loads one.
			/// </summary>
			public string LastCode;

			public THikiRc HikiRecord;

			public bool Fixed;

			/// <summary>
			/// Runs the integrity checks in a fixed order and advances the progress counter before
			/// each one. GetSQL returns true when the query finds offending rows, which are logged.
			/// That first failing check makes the method return false and skips all later checks.
			/// The optional Koutei check returns early on failure. The temp-table BUMO check logs
			/// notices instead of errors but still fails. The duplicate-key check also shows a
			/// message box. ErrF is reset only when every check passes.
			/// </summary>
			internal bool Validate()
			{
				bool v = true;
				AppStartup.Counter.Count();
				bool flag = this.Reader.GetSQL("select PORDER,PEDA,KBAN,CODE,VENDOR,NDATE  from " + AppStartup.DenpTbl + " Where " + this.Owner.Database.IsNull("PORDER", false), false, default(bool?));
				if (flag)
				{
					this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(29908), "");
					v = false;
				}
				else
				{
					AppStartup.Counter.Count();
					flag = this.Reader.GetSQL("select PORDER,PEDA,KBAN,CODE,VENDOR,NDATE from " + AppStartup.DenpTbl + " where " + this.Owner.Database.IsNull("BUMO", false), false, default(bool?));
					if (flag)
					{
						this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(29909) + "\r\n" + MessageTranslator.TransMsg(29910), "");
						v = false;
					}
					else
					{
						AppStartup.Counter.Count();
						flag = this.Reader.GetSQL("select PORDER,PEDA,KBAN,CODE,VENDOR,NDATE from " + AppStartup.DenpTbl + " where " + this.Owner.Database.IsNull("VENDOR", false), false, default(bool?));
						if (flag)
						{
							this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(38925), "");
							v = false;
						}
						else
						{
							AppStartup.Counter.Count();
							// Flags denp rows with EMA 0 and KBAN 0 that already have a slip with
							// the same order and branch.
							flag = this.Reader.GetSQL(string.Concat(new string[]
							{
								"select d.PORDER,d.PEDA,d.KBAN,d.CODE,d.VENDOR,d.NDATE from ",
								AppStartup.DenpTbl,
								" d,",
								AppStartup.SlipTbl,
								" s where d.PORDER=s.PORDER and d.PEDA=s.PEDA and d.EMA=0 and d.KBAN=0"
							}), false, default(bool?));
							if (flag)
							{
								this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(29912) + "\r\n" + MessageTranslator.TransMsg(29913) + "\r\n" + MessageTranslator.TransMsg(10456) + "\r\n" + MessageTranslator.TransMsg(38926), this.CheckCode);
								v = false;
							}
							else
							{
								AppStartup.Counter.Count();
								flag = this.Reader.GetSQL(string.Concat(new string[]
								{
									"select d.PORDER,d.PEDA,d.KBAN,d.CODE,d.VENDOR,d.NDATE from ",
									AppStartup.DenpTbl,
									" d,",
									AppStartup.SlipTbl,
									" s where d.PORDER=s.PORDER and d.PEDA=s.PEDA and d.KBAN=s.KBAN and d.KBAN<1 and d.EMA=0"
								}), false, default(bool?));
								if (flag)
								{
									this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(38927) + "\r\n" + MessageTranslator.TransMsg(29913) + "\r\n" + MessageTranslator.TransMsg(10456) + "\r\n" + MessageTranslator.TransMsg(38926), this.CheckCode);
									v = false;
								}
								else
								{
									AppStartup.Counter.Count();
									// Flags denp rows whose code differs from that of their
									// matching slip, leaving out EMA values 0, -2 and -4.
									flag = this.Reader.GetSQL(string.Concat(new string[]
									{
										"select d.PORDER,d.PEDA,d.KBAN,d.CODE,d.VENDOR,d.NDATE from ",
										AppStartup.DenpTbl,
										" d,",
										AppStartup.SlipTbl,
										" s where d.PORDER=s.PORDER and d.PEDA=s.PEDA and ",
										AppStartup.LedgerDb.NotEqOrNull("d.EMA", "0"),
										"  and ",
										this.Owner.Database.NotEqOrNull("d.EMA", "-2"),
										" and ",
										this.Owner.Database.NotEqOrNull("d.EMA", (-4).ToString()),
										" and ",
										AppStartup.LedgerDb.NotEqOrNull("d.CODE", "s.CODE")
									}), false, default(bool?));
									if (flag)
									{
										this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(29916) + "\r\n" + MessageTranslator.TransMsg(38928) + "\r\n" + MessageTranslator.TransMsg(38926), this.CheckCode);
										v = false;
									}
									else
									{
										AppStartup.Counter.Count();
										if (AppStartup.Opt.Koutei)
										{
											// Runs only with the Koutei option. It flags KBAN 0
											// denp rows for items with a JCODE that have neither a
											// KBAN>0 sibling nor a slip.
											flag = this.Reader.GetSQL(string.Concat(new string[]
											{
												"select d.PORDER,d.PEDA,d.KBAN,d.CODE,d.VENDOR,d.NDATE from ",
												AppStartup.DenpTbl,
												" d,",
												AppStartup.ItemTbl,
												" i where d.CODE=i.CODE and d.BUMO=i.BUMO and ",
												this.Owner.Database.IsNotNull("i.JCODE", false),
												" and d.EMA in(-1,0,1,3,13)  and d.KBAN=0 and not exists(select dd.PORDER from ",
												AppStartup.DenpTbl,
												" dd  where d.PORDER=dd.PORDER and d.PEDA=dd.PEDA and dd.KBAN>0) and not exists(select s.PORDER from ",
												AppStartup.SlipTbl,
												" s where s.PORDER=d.PORDER and s.PEDA=d.PEDA)"
											}), false, default(bool?));
											if (flag)
											{
												this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(29918) + "\r\n" + MessageTranslator.TransMsg(29919) + "\r\n" + MessageTranslator.TransMsg(38926), "");
												v = false;
												return v;
											}
										}
										AppStartup.Counter.Count();
										flag = this.Reader.GetSQL("select PORDER,PEDA,KBAN,CODE,VENDOR,NDATE from " + AppStartup.DenpTbl + " where " + this.Owner.Database.IsNull("GSUMI", false) + " and KBAN=0 and (EMA=0 or EMA=1)", false, default(bool?));
										if (flag)
										{
											this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(29920), "");
											v = false;
										}
										else
										{
											AppStartup.Counter.Count();
											// Flags every row whose PORDER/PEDA/KBAN combination
											// appears more than once in the denp table.
											flag = this.Reader.GetSQL(string.Concat(new string[]
											{
												"select PORDER,PEDA,KBAN,CODE,VENDOR,NDATE from ",
												AppStartup.DenpTbl,
												" d where exists (select PORDER from ",
												AppStartup.DenpTbl,
												" where d.PORDER=PORDER and d.PEDA=PEDA and d.KBAN=KBAN group by PORDER,PEDA,KBAN having count(*)>1)"
											}), false, default(bool?));
											if (flag)
											{
												Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(46239) + "\r\n" + MessageTranslator.TransMsg(46240), CheckCode);
												this.Owner.Ui.MsgSW(true, MessageTranslator.TransMsg(46239) + "\r\n" + MessageTranslator.TransMsg(46240), null);
												v = false;
											}
											else
											{
												AppStartup.Counter.Count();
												// Flags negative KVOL on rows with EMA 0 or above,
												// or -10 or below, so EMA -1 to -9 are allowed to go
												// negative.
												flag = this.Reader.GetSQL("select PORDER,PEDA,KBAN,CODE,VENDOR,NDATE from " + AppStartup.DenpTbl + " where KVOL<0 and (EMA>=0 or EMA<=-10)", false, default(bool?));
												if (flag)
												{
													this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(43551) + "\r\n\r\n" + MessageTranslator.TransMsg(43552) + "\r\n" + MessageTranslator.TransMsg(43553), "");
													v = false;
												}
												else
												{
													AppStartup.Counter.Count();
													flag = this.TempReader.GetSQL("select PORDER,PEDA,CODE,NDATE from " + AppStartup.HTmpTbl + " where " + this.Owner.Database.IsNull("BUMO", false), false, default(bool?));
													if (flag)
													{
														this.Owner.LogRecordNotices(this.TempReader, MessageTranslator.TransMsg(29923), "");
														v = false;
													}
													else
													{
														AppStartup.Counter.Count();
														// Flags EMA 1, KBAN 0 denp rows whose delivery date
														// or vendor differs from the matching slip.
														flag = this.Reader.GetSQL(string.Concat(new string[]
														{
															"select d.PORDER,d.PEDA,d.KBAN,d.CODE,d.VENDOR,d.NDATE from ",
															AppStartup.DenpTbl,
															" d,",
															AppStartup.SlipTbl,
															" s where d.PORDER=s.PORDER and d.PEDA=s.PEDA and d.KBAN=s.KBAN and d.EMA=1 and d.KBAN=0 and(",
															AppStartup.LedgerDb.NotEqOrNull("d.NDATE", "s.NDATE"),
															" or ",
															AppStartup.LedgerDb.NotEqOrNull("d.VENDOR", "s.VENDOR"),
															")"
														}), false, default(bool?));
														if (flag)
														{
															this.Owner.LogRecordErrors(this.Reader, MessageTranslator.TransMsg(38930), "");
															v = false;
														}
														else
														{
															SharedState.ErrF.Return(null);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				return v;
			}

			/// <summary>
			/// Runs only with the Seiban option. For each distinct code/bumo/next-bumo of DOSEIBAN
			/// 2 or 4 denp rows whose PSUMI is not "B", it computes an amount from the Quantity
			/// field, the row's rounding and the bumo's calendar number. It then writes that amount
			/// to SDKAKU on SKUBU 0 rows of the seik table.
			/// </summary>
			internal void ApplySeibanDkaku()
			{
				bool seiban = AppStartup.Opt.Seiban;
				if (seiban)
				{
					bool flag = this.Reader.GetSQL("Select distinct d.CODE,d.BUMO,d.NEXTBUMO,i.DKAKU from " + AppStartup.DenpTbl + " d," + AppStartup.ItemTbl + " i where d.CODE=i.CODE and d.BUMO=i.BUMO and d.DOSEIBAN in(2,4)  and (" + AppStartup.LedgerDb.NotEqOrNull("PSUMI", this.Owner.Database.QuoteValue("B")) + " or " + this.Owner.Database.IsNull("PSUMI", false) + ")", false, default(bool?));
					if (flag)
					{
						// do/while relies on GetSQL having already placed the reader on the first
						// row when it returns true.
						do
						{
							this.CaleNo = this.Owner.Database.GetCaleNo(this.Reader.Bumo);
							this.CaleAmount = this.Owner.Ui.CaleOiage(this.Quantity, -this.Reader.DisplayRounding, this.CaleNo, true, false, false);
							this.Owner.Database.ExeSQLNoInputDate(string.Concat(new string[]
							{
								"update ",
								AppStartup.SeikTbl,
								" set SDKAKU=",
								this.CaleAmount.ToString(),
								" where CODE=",
								this.Owner.Database.QuoteValue(this.Reader.Code),
								" and BUMO=",
								this.Owner.Database.QuoteValue(this.Reader.Bumo),
								" and NEXTBUMO=",
								this.Owner.Database.QuoteValue(this.Reader.NextBumo),
								" and SKUBU=0"
							}));
						}
						while (this.Reader.Next());
					}
				}
			}

			/// <summary>
			/// Releases the five reader and writer objects; Slip and the record fields are left as
			/// they are.
			/// </summary>
			internal void FreeResources()
			{
				this.Reader.Free();
				this.HikiRows.Free();
				this.SlipWriter.Free();
				this.HikiReader.Free();
				this.TempReader.Free();
			}

			/// <summary>
			/// Copies Source into a new slip and returns 1 if a slip with the same POrder/PEda/KBan
			/// already exists (logged, nothing written), otherwise 0. When KBan is above 0 the denp
			/// row is handled right after the insert, and the method returns there unless SCM is
			/// on. Only KBan 0 or below goes on to copy hiki rows.
			/// </summary>
			internal int CopyDenpToSlip()
			{
				int skipped = 0;
				Action onCopied = new Action(this.OnDenpCopied);
				// The clause is kept in WhereClause as well as used here.
				this.WhereClause = " where PORDER=" + this.Owner.Database.QuoteValue(this.Source.POrder) + " and PEDA=" + this.Source.PEda.ToString() + " and KBAN=" + this.Source.KBan.ToString();
				bool flag = this.TempReader.GetSQL("select * from " + AppStartup.SlipTbl + this.WhereClause, false, default(bool?));
				int result;
				if (flag)
				{
					AppStartup.Log.Write(1, MessageTranslator.TransMsg(2481), "POrder=" + this.Source.POrder + " PEda=" + this.Source.PEda.ToString() + " Code=" + this.Source.Code, true);
					skipped++;
					result = skipped;
				}
				else
				{
					// Loads the item into the owner's shared itemMemory so that its Furyou value
					// can be passed to slip creation.
					this.Owner.Database.GetItemRc(this.Source.Code, this.Source.Bumo, ref this.Owner.itemMemory, "", true);
					this.Owner.approvalService.SlipFromDenp(this.Source, out this.Slip, this.Owner.itemMemory.Furyou);
					// Uses the delegate supplied in EmaResolver, so the EMA rule can be swapped
					// without changing this method.
					this.Slip.Ema = this.EmaResolver(this.Slip.Ema, this.Slip.PSumi, this.Slip.YDate);
					bool flag2 = TextExtensions.isNull(this.Slip.DDate);
					if (flag2)
					{
						this.Slip.PSumi = "";
					}
					this.SlipWriter.Insert(this.Slip, TDMode.New, true, false, false);
					bool flag3 = this.Source.KBan > 0;
					if (flag3)
					{
						onCopied();
						bool flag4 = !AppStartup.Opt.SCM;
						if (flag4)
						{
							result = skipped;
							return result;
						}
					}
					// With SCM on, slips are sent to the host unless the source's PSumi is "B".
					// The sender is created the first time it is needed and reused afterwards.
					bool flag5 = AppStartup.Opt.SCM && this.Source.PSumi != "B";
					if (flag5)
					{
						if (Owner.hostSender == null)
						{
							Owner.hostSender = new OrderDataExchange(TMailServerInfo.Other, Owner.settings);
						}
						Owner.hostSender.SlipToHost(this.Slip, null, true, "", default(int?), false, null);
					}
					bool flag6 = this.Source.KBan > 0;
					if (flag6)
					{
						result = skipped;
					}
					else
					{
						this.ChangeRecord.Clear();
						this.LastCode = "### chngrc nashi ###";
						// Hiki rows are copied only when GSumi is set and the temp table has rows
						// for this order and branch. They are read in HID order.
						bool flag7 = TextExtensions.isNotNull(this.Source.GSumi) && this.HikiReader.GetSQLw("select * from " + AppStartup.HTmpTbl + " where PORDER=" + this.Owner.Database.QuoteValue(this.Source.POrder) + " and PEDA=" + this.Source.PEda.ToString() + " order by HID");
						if (flag7)
						{
							do
							{
								this.HikiRecord = this.HikiReader.All;
								// The change record is loaded again only when the code differs
								// from the previous hiki row's code. With rows in HID order, this
								// skips repeated lookups for consecutive rows that share a code.
								bool flag8 = TextExtensions.In(this.Source.DoSeiban, AppGlobals.f0j_SeibanSet) && this.LastCode != this.HikiRecord.Code;
								if (flag8)
								{
									this.LastCode = this.HikiRecord.Code;
									this.Owner.Database.GetChngNewRc(this.HikiRecord.Code, this.HikiRecord.Bumo, this.HikiRecord.NextBumo, this.HikiRecord.DoFukusuu, out this.ChangeRecord, true);
									// The change is marked FIXED=1 only when the change record
									// maps the code to itself, has Fixed 2, and the hiki PDate
									// sorts at or after its CDate.
									bool flag9 = this.ChangeRecord.NewCode == this.HikiRecord.Code && this.ChangeRecord.Fixed == 2 && string.Compare(this.HikiRecord.PDate, this.ChangeRecord.CDate) >= 0;
									if (flag9)
									{
										// For multi-hiki kinds the update is keyed by the hiki
										// row's own bumo and next bumo; otherwise it uses the
										// default all-bumo value and the not-next-bumo value.
										bool flag10 = TextExtensions.In(this.HikiRecord.DoFukusuu, AppGlobals.MultiHikiSet);
										this.Owner.Database.ExeSQL(string.Concat(new string[]
										{
											"update ",
											AppStartup.ChngTbl,
											" set FIXED=1",
											this.Owner.Database.SetInputDate(false),
											" where NEWCODE=",
											this.Owner.Database.QuoteValue(this.ChangeRecord.NewCode),
											" and BUMO=",
											this.Owner.Database.QuoteValue(flag10 ? this.HikiRecord.Bumo : this.Owner.settings.DefaultAllBumo),
											" and NEXTBUMO=",
											this.Owner.Database.QuoteValue(flag10 ? this.HikiRecord.NextBumo : AppGlobals.NotNextBumo)
										}));
										this.Fixed = true;
									}
								}
								// Each copied hiki row gets a new HID before it is added, so it
								// does not keep the temp table's HID.
								this.HikiRecord.HID = this.Owner.Ids.GetMaxID(AppStartup.HikiTbl);
								this.Owner.Database.AddHiki(this.HikiRows, ref this.HikiRecord, false, false, false);
							}
							while (this.HikiReader.Next());
						}
						onCopied();
						result = skipped;
					}
				}
				return result;
			}

			/// <summary>
			/// When DeleteDenpHtmp is set, deletes the source denp row and sets Ok to false unless
			/// exactly one row was deleted. Count2 goes up only on that success, or always when
			/// deletion is off.
			/// </summary>
			internal void OnDenpCopied()
			{
				bool flag = this.Owner.settings.DeleteDenpHtmp && this.Owner.Database.DelDenp(this.Source) != 1;
				if (flag)
				{
					this.Ok = false;
				}
				else
				{
					int count = this.Count2;
					this.Count2 = count + 1;
				}
			}
		}
	}
}

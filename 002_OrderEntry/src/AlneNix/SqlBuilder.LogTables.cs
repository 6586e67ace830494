/*
 * Ends or rolls back the single named transaction that a SqlBuilder keeps in DBTran and
 * _ActTransName, and maps each logged business table to its history table, history row editor,
 * retention days and trigger-excluded field setting. A transaction is ended only by the EndTrans
 * call whose name equals _ActTransName. That call commits, clears the name and closes the
 * connection, while the RBTrans wrappers report an error and roll back instead. For history
 * writing, AllDataInitializeLTbl first creates the row editor for a base table and reports whether
 * logging is switched on for it. WriteRirekiTbl then casts an editor by table name and inserts the
 * history rows. The remaining name lookups return "" or 0 when nothing matches.
 */
namespace AlneNix
{
	/// <summary>
	/// クラス名：SqlBuilder
	/// </summary>
	public partial class SqlBuilder
	{
		/// <summary>
		/// Writes a translated message, the transaction name and AddStr to the error log, then
		/// rolls back DBTran through RBTrans and returns its result. The log entry is written
		/// before the rollback, so it is present even if RBTrans throws.
		/// </summary>
		public bool RBTransWriteLog(string _transName, System.Exception ex, string AddStr = "")
		{
			string TN1 = MessageTranslator.TransMsg(31751);
			AppStartup.Err.WriteToLog(" " + TN1 + " " + _transName + "  " + AddStr);
			return RBTrans(ref DBTran, _transName,ex);
		}

		/// <summary>
		/// Rolls back DBTran first and only then shows the error, so the value returned is always
		/// the rollback's result, whatever the display does. The error goes through
		/// ErrorHandler.ErrForDB when that handler is set, and through AppStartup.Err otherwise.
		/// </summary>
		public bool RBTransShowErrOldStyle(string ErrTitle, System.Exception e, string _transName)
		{
			bool JJJ = RBTrans(ref DBTran, _transName,e);
			if (TextExtensions.isNotNull(ErrorHandler.ErrForDB))
			{
				ErrorHandler.ErrForDB.Show(ErrTitle, e);
				return JJJ;
			}
			AppStartup.Err.Show(ErrTitle, e);
			return JJJ;
		}

		/// <summary>
		/// Builds the error title as space, message, space, name, space, and delegates to
		/// RBTransShowErrOldStyle. The message is 31751 unless AppStartup.Err already holds errors,
		/// in which case 42894 is used. Example: with ErrList empty and the name "Save", the title
		/// is " " + TransMsg(31751) + " Save ".
		/// </summary>
		public bool RBTransErr(string _transName, System.Exception e)
		{
			string TN1 = MessageTranslator.TransMsg(31751);//ﾄﾗﾝｻﾞｸｼｮﾝ 
			if (AppStartup.Err.ErrList.Count > 0)
			{
				TN1 = MessageTranslator.TransMsg(42894);
			}
			return RBTransShowErrOldStyle(" " + TN1 + " " + _transName + " ", e, _transName);
		}

		/// <summary>
		/// For a name other than the active one it does nothing and returns true. Example: with
		/// "Save" active, EndTrans(ref t, "Calc", false) returns true and leaves "Save" open. It
		/// returns false only when commit or connection closing throws, after the exception has
		/// been passed to AppStartup.Err.InCatch.
		/// </summary>
		public bool EndTrans(ref System.Data.Common.DbTransaction _dbTran, string _transName, bool _ShowEndMsg)
		{//InTrans()で_ActTransNameが""以外は抜けない
			bool JJJ = true;
			if (Name == "LL")
			{
				JJJ = true;
			}

			if (_transName == _ActTransName)
			{//開始したトランザクションと終了するトランザクションが一致する時だけ終了する、入れ子は呼んでくる方が判って終了すると信じて判らずに終了しない
				// In lock test mode with no UnderLockWith set, the user must confirm. Declining
				// throws before the try block, so the exception reaches the caller, nothing is
				// committed and _ActTransName keeps its value.
				if (TextExtensions.isNull(UnderLockWith) && Options.LockTestMode)//UnderLockWithが設定されてない時
				{
					if (!Util.MsgDlg(MessageTranslator.TransMsg(35015) + "\r\n" + _transName + "\r\n" + MessageTranslator.TransMsg(35010)))
					{
						throw new System.Exception("「" + _transName + MessageTranslator.TransMsg(35016));
					}
				}
				else
				{
					// Reached when UnderLockWith is set or lock test mode is off; the marker is
					// cleared here, so the next EndTrans sees it unset.
					UnderLockWith = "";
				}
				// AppStartup.Err.Return() runs outside the try block and before the commit, so any
				// exception it raises is not caught here.
				if (Name == "LL")
				{
					AppStartup.Err.Return();//LLでは　エラーを飛ばして終了のみ
				}
				try
				{
					// In lock stop mode, the builder named "LL" writes a notice to the log and
					// also shows it in a message box before committing. The notice includes
					// AppStartup.LedgerDb's active transaction name and the user ID.
					if (Name == "LL" && Options.LockStopMode)
					{
						AppStartup.Log.Write(1, "【LockStopMode】 : " + MessageTranslator.TransMsg(43538) + "; \r\n" + MessageTranslator.TransMsg(37997) + " : " + AppStartup.LedgerDb._ActTransName + "; \r\n" + MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";");
						Util.MsgBox("【LockStopMode】 : " + MessageTranslator.TransMsg(43538) + "; \r\n" + MessageTranslator.TransMsg(37997) + " : " + AppStartup.LedgerDb._ActTransName + "; \r\n" + MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";");
					}
					//Log
					if (!_transName.Contains("GetSetLastID_fromCont"))
					{
						AppStartup.Log.CloseProc(_transName, _ShowEndMsg);
					}
					// When AppGlobals.NoTransForDebug is set, the commit is skipped, but the name
					// is still cleared and the connection still closed.
					if (!AppGlobals.NoTransForDebug)
					{
						_dbTran.Commit();
					}
					// The name is cleared only after Commit returns. If Commit throws, the catch
					// block closes the connection but _ActTransName keeps its value, so InTrans()
					// still reports a transaction.
					_ActTransName = "";
					// A null _dbTran reaches this branch only when the commit was skipped, because
					// Commit on null would already have thrown. CloseConnection then receives null
					// and an empty label.
					if (_dbTran != null)
					{
						CloseConnection(_dbTran.Connection, "EndTrans," + Name);
					}
					else
					{
						CloseConnection(null, "");
					}
				}
				catch (System.Exception ex)
				{
					// The connection is closed on failure as well, with the same null check as the
					// success path.
					JJJ = false;
					if (_dbTran != null)
					{
						CloseConnection(_dbTran.Connection, "EndTrans," + Name);
					}
					else
					{
						CloseConnection(null, "");
					}
					AppStartup.Err.InCatch(ex);
				}
			}
			// True both after a successful commit and when the name did not match and nothing was
			// done.
			return JJJ;
		}

		/// <summary>
		/// Ends the shared DBTran without the end message.
		/// </summary>
		public bool EndTrans(string _transName)
		{
			return EndTrans(ref DBTran, _transName, false);
		}

		/// <summary>
		/// Ends the shared DBTran and passes true so CloseProc shows the end message.
		/// </summary>
		public bool EndTransWithMsg(string _transName)
		{
			return EndTrans(ref DBTran, _transName, true);
		}

		public bool EndTrans(string _transName, bool _ShowEndMsg)
		{
			return EndTrans(ref DBTran, _transName, _ShowEndMsg);
		}

		/// <summary>
		/// True whenever any transaction name is recorded, whichever it is.
		/// </summary>
		public bool InTrans()
		{
			return _ActTransName != "";
		}

		/// <summary>
		/// Returns a three-way code: 0 when no transaction is active, -1 when the active one has
		/// the given name, and 1 when a different one is active. Example: with "Save" active,
		/// "Save" gives -1, and "Load" gives 1 after a message naming "Save".
		/// </summary>
		public int InTrans(string trname)
		{
			// With no name to compare, only presence is checked, so -1 cannot be returned here and
			// no message is shown.
			if (TextExtensions.isNull(trname))
			{
				if (_ActTransName != "")
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}

			// A name was given but none is recorded, so the result is 0 without any comparison.
			if (TextExtensions.isNull(_ActTransName))
			{
				return 0;
			}
			else if (trname == _ActTransName)
			{
				return -1;
			}
			else
			{
				// The message naming the active transaction is suppressed when
				// AppGlobals.TextReadWrite is set; 1 is returned either way.
				if (!AppGlobals.TextReadWrite)
				{
					Util.MsgS(MessageTranslator.TransMsg(31152) + "\r\n" + MessageTranslator.TransMsg(31153) + "\r\n" + MessageTranslator.TransMsg(33120) + _ActTransName);
				}
				return 1;
			}
		}

		/// <summary>
		/// Returns true after showing message 10491 and the active name when a transaction is open;
		/// false means none is recorded and nothing is shown.
		/// </summary>
		public bool InTransChkNG()
		{//InTrans() にメッセージ付き
			if (InTrans())
			{
				Util.MsgS(MessageTranslator.TransMsg(10491) + "\r\n" + MessageTranslator.TransMsg(33120) + _ActTransName);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike InTrans, a missing transaction is not returned as a value but handed to
		/// AppStartup.Err.ExitEmg. When a name is recorded, nothing happens.
		/// </summary>
		public void CheckTrans()
		{//InTransのnullチェック
			if (TextExtensions.isNull(_ActTransName))
			{
				AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31752));
			}
		}

		/// <summary>
		/// True when TName is one of the base tables that have a history table. This is the same
		/// set of tables that TblToLTbl and WriteRirekiTbl handle, and SeibTbl is not part of it.
		/// </summary>
		public bool HoldLogTbl(string TName)
		{
			return TextExtensions.In(TName, new string[]{
				AppStartup.SlipTbl
				, AppStartup.HikiTbl
				, AppStartup.ReceTbl
				, AppStartup.RActTbl
				, AppStartup.PActTbl
				, AppStartup.HActTbl
				, AppStartup.SActTbl
				, AppStartup.HeadTbl
				, AppStartup.ItemTbl
				, AppStartup.JikaTbl
				, AppStartup.KoutTbl
				, AppStartup.WManTbl
				, AppStartup.PrtsTbl
				, AppStartup.SectTbl
				, AppStartup.TankTbl
				, AppStartup.WorkTbl
				, AppStartup.TeikTbl
				, AppStartup.DiviTbl
				, AppStartup.CurrTbl
				, AppStartup.ChngTbl
				, AppStartup.BunkTbl
				, AppStartup.CaleTbl
				, AppStartup.CustTbl
				, AppStartup.ZaikTbl
				, AppStartup.BaikTbl
				, AppStartup.PayATbl
				, AppStartup.NyukTbl
				, AppStartup.SkyuTbl
				});
		}

		/// <summary>
		/// Unless AppStartup.Opt.NaibuTou is true, sets IntVal to 31 on every envMentLog settings
		/// item whose name contains "TblHokanNissuu". Because the match is by substring, the item
		/// of every table whose name holds that text is overwritten.
		/// </summary>
		public void HenkouHokanNissuu()
		{
			if (AppStartup.Opt.NaibuTou == false)
			{
				foreach (AlneNix.ConfigItem Cu in AppStartup.Pipeline.GetFunc_Sets(AppStartup.FileLib.envMentLog).Items)
				{
					if (Cu.Name.Contains("TblHokanNissuu"))
					{
						Cu.IntVal = 31;
					};
				}
			}
		}

		/// <summary>
		/// True when the table's TableKind is one of the seven log kinds listed; every other kind
		/// gives false.
		/// </summary>
		public bool IsLogTbl(TxTable tbl)
		{
			return TextExtensions.In(tbl.TableKind, new object[]{
				TTableKind.MasterLog
				, TTableKind.TransactionLog
				, TTableKind.KanriLog
				, TTableKind.HaisLog
				, TTableKind.SrvcLog
				, TTableKind.MikanLog
				, TTableKind.ShuukeiLog
				});
		}

		/// <summary>
		/// Looks up the retention days for a history table name, such as those TblToLTbl returns,
		/// in AppStartup.Network. Branches are tested in order, so the first match wins.
		/// </summary>
		public int SetteiHokanNissuu(string tbl)
		{
			int JJJ = 0;
			if (AppStartup.LHikTbl == tbl)
			{
				JJJ = AppStartup.Network.LHikTblHokanNissuu;
			}
			else if (AppStartup.LSlpTbl == tbl)
			{
				JJJ = AppStartup.Network.LSlpTblHokanNissuu;
			}
			else if (AppStartup.LHAcTbl == tbl)
			{
				JJJ = AppStartup.Network.LHAcTblHokanNissuu;
			}
			else if (AppStartup.LSAcTbl == tbl)
			{
				JJJ = AppStartup.Network.LSAcTblHokanNissuu;
			}
			else if (AppStartup.LRecTbl == tbl)
			{
				JJJ = AppStartup.Network.LRecTblHokanNissuu;
			}
			else if (AppStartup.LRAcTbl == tbl)
			{
				JJJ = AppStartup.Network.LRAcTblHokanNissuu;
			}
			else if (AppStartup.LPAcTbl == tbl)
			{
				JJJ = AppStartup.Network.LPAcTblHokanNissuu;
			}
			else if (AppStartup.LHedTbl == tbl)
			{
				JJJ = AppStartup.Network.LHedTblHokanNissuu;
			}
			else if (AppStartup.LItmTbl == tbl)
			{
				JJJ = AppStartup.Network.LItmTblHokanNissuu;
			}
			else if (AppStartup.LCalTbl == tbl)
			{
				JJJ = AppStartup.Network.LCalTblHokanNissuu;
			}
			else if (AppStartup.LSctTbl == tbl)
			{
				JJJ = AppStartup.Network.LSecTblHokanNissuu;
			}
			else if (AppStartup.LManTbl == tbl)
			{
				JJJ = AppStartup.Network.LManTblHokanNissuu;
			}
			else if (AppStartup.LPrtTbl == tbl)
			{
				JJJ = AppStartup.Network.LPrtTblHokanNissuu;
			}
			else if (AppStartup.LCurTbl == tbl)
			{
				JJJ = AppStartup.Network.LCurTblHokanNissuu;
			}
			else if (AppStartup.LTnkTbl == tbl)
			{
				JJJ = AppStartup.Network.LTnkTblHokanNissuu;
			}
			else if (AppStartup.LBnkTbl == tbl)
			{
				JJJ = AppStartup.Network.LBnkTblHokanNissuu;
			}
			else if (AppStartup.LDivTbl == tbl)
			{
				JJJ = AppStartup.Network.LDivTblHokanNissuu;
			}
			else if (AppStartup.LChgTbl == tbl)
			{
				JJJ = AppStartup.Network.LCngTblHokanNissuu;
			}
			else if (AppStartup.LKouTbl == tbl)
			{
				JJJ = AppStartup.Network.LKouTblHokanNissuu;
			}
			else if (AppStartup.LWrkTbl == tbl)
			{
				JJJ = AppStartup.Network.LWrkTblHokanNissuu;
			}
			else if (AppStartup.LJikTbl == tbl)
			{
				JJJ = AppStartup.Network.LJikTblHokanNissuu;
			}
			else if (AppStartup.LCstTbl == tbl)
			{
				JJJ = AppStartup.Network.LCstTblHokanNissuu;
			}
			else if (AppStartup.LBaiTbl == tbl)
			{
				JJJ = AppStartup.Network.LBaiTblHokanNissuu;
			}
			else if (AppStartup.LTekTbl == tbl)
			{
				JJJ = AppStartup.Network.LTekTblHokanNissuu;
			}
			else if (AppStartup.LZaiTbl == tbl)
			{
				JJJ = AppStartup.Network.LZaiTblHokanNissuu;
			}
			else if (AppStartup.LPyATbl == tbl)
			{
				JJJ = AppStartup.Network.LPyaTblHokanNissuu;
			}
			else if (AppStartup.LNykTbl == tbl)
			{
				JJJ = AppStartup.Network.LNykTblHokanNissuu;
			}
			else if (AppStartup.LSkyTbl == tbl)
			{
				JJJ = AppStartup.Network.LSkyTblHokanNissuu;
			}

			// 0 is returned when no history table matched, which a caller cannot tell apart from a
			// configured value of 0.
			return JJJ;
		}

		/// <summary>
		/// Maps a DoLogWrite setting title from AppStartup.Pipeline to that table's
		/// trigger-excluded field string in Options; unknown titles return "". Only the DoLogWrite
		/// titles are matched here, whereas SetteiTname also accepts the TriggerExceptFld titles.
		/// </summary>
		public string SetteiJyogaiField(string settei)
		{
			string JJJ = "";
			if (AppStartup.Pipeline.DoLogWriteSlip.Title == settei)
			{ JJJ = Options.SlipTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteHiki.Title == settei)
			{ JJJ = Options.HikiTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteHAct.Title == settei)
			{ JJJ = Options.HActTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteSAct.Title == settei)
			{ JJJ = Options.SActTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteRece.Title == settei)
			{ JJJ = Options.ReceTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteRAct.Title == settei)
			{ JJJ = Options.RActTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteHead.Title == settei)
			{ JJJ = Options.HeadTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteItem.Title == settei)
			{ JJJ = Options.ItemTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteJika.Title == settei)
			{ JJJ = Options.JikaTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteSect.Title == settei)
			{ JJJ = Options.SectTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteWMan.Title == settei)
			{ JJJ = Options.WManTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWritePrts.Title == settei)
			{ JJJ = Options.PrtsTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteCurr.Title == settei)
			{ JJJ = Options.CurrTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteTank.Title == settei)
			{ JJJ = Options.TankTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteBunk.Title == settei)
			{ JJJ = Options.BunkTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteDivi.Title == settei)
			{ JJJ = Options.DiviTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteChng.Title == settei)
			{ JJJ = Options.ChngTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteKout.Title == settei)
			{ JJJ = Options.KoutTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteCale.Title == settei)
			{ JJJ = Options.CaleTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteCust.Title == settei)
			{ JJJ = Options.CustTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteBaik.Title == settei)
			{ JJJ = Options.BaikTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteTeik.Title == settei)
			{ JJJ = Options.TeikTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteWork.Title == settei)
			{ JJJ = Options.WorkTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteZaik.Title == settei)
			{ JJJ = Options.ZaikTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWritePAct.Title == settei)
			{ JJJ = Options.PActTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWritePaya.Title == settei)
			{ JJJ = Options.PayaTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteNyuk.Title == settei)
			{ JJJ = Options.NyukTriggerExceptFld; }
			else if (AppStartup.Pipeline.DoLogWriteSkyu.Title == settei)
			{ JJJ = Options.SkyuTriggerExceptFld; }

			return JJJ;
		}

		/// <summary>
		/// Maps either the DoLogWrite title or the TriggerExceptFld title of a table to its base
		/// table name, or to "" when neither matches. Example: SlipTriggerExceptFld's title gives
		/// AppStartup.SlipTbl, which TblToLTbl turns into LSlpTbl.
		/// </summary>
		public string SetteiTname(string settei)
		{
			string JJJ = "";
			if (AppStartup.Pipeline.DoLogWriteSlip.Title == settei || AppStartup.Pipeline.SlipTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.SlipTbl; }
			else if (AppStartup.Pipeline.DoLogWriteHiki.Title == settei || AppStartup.Pipeline.HikiTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.HikiTbl; }
			else if (AppStartup.Pipeline.DoLogWriteHAct.Title == settei || AppStartup.Pipeline.HActTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.HActTbl; }
			else if (AppStartup.Pipeline.DoLogWriteSAct.Title == settei || AppStartup.Pipeline.SActTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.SActTbl; }
			else if (AppStartup.Pipeline.DoLogWriteRece.Title == settei || AppStartup.Pipeline.ReceTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.ReceTbl; }
			else if (AppStartup.Pipeline.DoLogWriteRAct.Title == settei || AppStartup.Pipeline.RActTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.RActTbl; }
			else if (AppStartup.Pipeline.DoLogWriteHead.Title == settei || AppStartup.Pipeline.HeadTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.HeadTbl; }
			else if (AppStartup.Pipeline.DoLogWriteItem.Title == settei || AppStartup.Pipeline.ItemTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.ItemTbl; }
			else if (AppStartup.Pipeline.DoLogWriteJika.Title == settei || AppStartup.Pipeline.JikaTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.JikaTbl; }
			else if (AppStartup.Pipeline.DoLogWriteSect.Title == settei || AppStartup.Pipeline.SectTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.SectTbl; }
			else if (AppStartup.Pipeline.DoLogWriteWMan.Title == settei || AppStartup.Pipeline.WManTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.WManTbl; }
			else if (AppStartup.Pipeline.DoLogWritePrts.Title == settei || AppStartup.Pipeline.PrtsTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.PrtsTbl; }
			else if (AppStartup.Pipeline.DoLogWriteCurr.Title == settei || AppStartup.Pipeline.CurrTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.CurrTbl; }
			else if (AppStartup.Pipeline.DoLogWriteTank.Title == settei || AppStartup.Pipeline.TankTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.TankTbl; }
			else if (AppStartup.Pipeline.DoLogWriteBunk.Title == settei || AppStartup.Pipeline.BunkTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.BunkTbl; }
			else if (AppStartup.Pipeline.DoLogWriteDivi.Title == settei || AppStartup.Pipeline.DiviTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.DiviTbl; }
			else if (AppStartup.Pipeline.DoLogWriteChng.Title == settei || AppStartup.Pipeline.ChngTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.ChngTbl; }
			else if (AppStartup.Pipeline.DoLogWriteKout.Title == settei || AppStartup.Pipeline.KoutTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.KoutTbl; }
			else if (AppStartup.Pipeline.DoLogWriteCale.Title == settei || AppStartup.Pipeline.CaleTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.CaleTbl; }
			else if (AppStartup.Pipeline.DoLogWriteCust.Title == settei || AppStartup.Pipeline.CustTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.CustTbl; }
			else if (AppStartup.Pipeline.DoLogWriteBaik.Title == settei || AppStartup.Pipeline.BaikTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.BaikTbl; }
			else if (AppStartup.Pipeline.DoLogWriteTeik.Title == settei || AppStartup.Pipeline.TeikTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.TeikTbl; }
			else if (AppStartup.Pipeline.DoLogWriteWork.Title == settei || AppStartup.Pipeline.WorkTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.WorkTbl; }
			else if (AppStartup.Pipeline.DoLogWriteZaik.Title == settei || AppStartup.Pipeline.ZaikTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.ZaikTbl; }
			else if (AppStartup.Pipeline.DoLogWritePAct.Title == settei || AppStartup.Pipeline.PActTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.PActTbl; }
			else if (AppStartup.Pipeline.DoLogWritePaya.Title == settei || AppStartup.Pipeline.PayaTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.PayATbl; }
			else if (AppStartup.Pipeline.DoLogWriteNyuk.Title == settei || AppStartup.Pipeline.NyukTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.NyukTbl; }
			else if (AppStartup.Pipeline.DoLogWriteSkyu.Title == settei || AppStartup.Pipeline.SkyuTriggerExceptFld.Title == settei)
			{ JJJ = AppStartup.SkyuTbl; }

			return JJJ;
		}

		/// <summary>
		/// Replaces Ad through the ref parameter with a new history row editor for TName. It
		/// returns whether the matching AppStartup.Network.DoLogWrite flag equals 1, so any other
		/// flag value returns false even though Ad was replaced. An unknown TName leaves Ad
		/// untouched and returns false.
		/// </summary>
		public bool AllDataInitializeLTbl(ref DataRowEditor Ad, string TName, string Kubu = "")
		{
			// Each branch pairs a base table with its own editor type and its own flag. For
			// example, SlipTbl creates a SlipTable2 and returns true only when DoLogWriteSlip is
			// 1.
			if (TName == AppStartup.SlipTbl)
			{
				Ad = new AlneNix.SlipTable2();
				return AppStartup.Network.DoLogWriteSlip == 1;
			}
			else if (TName == AppStartup.HikiTbl)
			{
				Ad = new AlneNix.AdjustmentTable();
				return AppStartup.Network.DoLogWriteHiki == 1;
			}
			else if (TName == AppStartup.HActTbl)
			{
				Ad = new AlneNix.ActLogTable();
				return AppStartup.Network.DoLogWriteHAct == 1;
			}
			else if (TName == AppStartup.SActTbl)
			{
				Ad = new AlneNix.SubAccountTable();
				return AppStartup.Network.DoLogWriteSAct == 1;
			}
			else if (TName == AppStartup.ReceTbl)
			{
				Ad = new AlneNix.RecordTable();
				return AppStartup.Network.DoLogWriteRece == 1;
			}
			else if (TName == AppStartup.RActTbl)
			{
				Ad = new AlneNix.ReceivableAccountTable();
				return AppStartup.Network.DoLogWriteRAct == 1;
			}
			else if (TName == AppStartup.PActTbl)
			{
				Ad = new AlneNix.PayableAccountTable();
				return AppStartup.Network.DoLogWritePAct == 1;
			}
			else if (TName == AppStartup.HeadTbl)
			{
				Ad = new AlneNix.HeadRecordLogTable();
				return AppStartup.Network.DoLogWriteHead == 1;
			}
			else if (TName == AppStartup.ItemTbl)
			{
				Ad = new AlneNix.ItemTable2();
				return AppStartup.Network.DoLogWriteItem == 1;
			}
			else if (TName == AppStartup.JikaTbl)
			{
				Ad = new AlneNix.DirectTable();
				return AppStartup.Network.DoLogWriteJika == 1;
			}
			else if (TName == AppStartup.SectTbl)
			{
				Ad = new AlneNix.SectionTable2();
				return AppStartup.Network.DoLogWriteSect == 1;
			}
			else if (TName == AppStartup.WManTbl)
			{
				Ad = new AlneNix.ManagerTable();
				return AppStartup.Network.DoLogWriteWMan == 1;
			}
			else if (TName == AppStartup.PrtsTbl)
			{
				Ad = new AlneNix.PrintTable();
				return AppStartup.Network.DoLogWritePrts == 1;
			}
			else if (TName == AppStartup.CurrTbl)
			{
				Ad = new AlneNix.CurrencyTable();
				return AppStartup.Network.DoLogWriteCurr == 1;
			}
			else if (TName == AppStartup.TankTbl)
			{
				Ad = new AlneNix.TankLogTable();
				return AppStartup.Network.DoLogWriteTank == 1;
			}
			else if (TName == AppStartup.BunkTbl)
			{
				Ad = new AlneNix.BankTable();
				return AppStartup.Network.DoLogWriteBunk == 1;
			}
			else if (TName == AppStartup.DiviTbl)
			{
				Ad = new AlneNix.DiviLogTable();
				return AppStartup.Network.DoLogWriteDivi == 1;
			}
			else if (TName == AppStartup.ChngTbl)
			{
				Ad = new AlneNix.ChangeTable();
				return AppStartup.Network.DoLogWriteChng == 1;
			}
			else if (TName == AppStartup.KoutTbl)
			{
				Ad = new AlneNix.OutputLogTable();
				return AppStartup.Network.DoLogWriteKout == 1;
			}
			else if (TName == AppStartup.CaleTbl)
			{
				Ad = new AlneNix.CalcTable();
				return AppStartup.Network.DoLogWriteCale == 1;
			}
			else if (TName == AppStartup.CustTbl)
			{
				Ad = new AlneNix.CostTable();
				return AppStartup.Network.DoLogWriteCust == 1;
			}
			else if (TName == AppStartup.BaikTbl)
			{
				Ad = new AlneNix.SalesTable();
				return AppStartup.Network.DoLogWriteBaik == 1;
			}
			else if (TName == AppStartup.TeikTbl)
			{
				Ad = new AlneNix.ItemLedgerLogTable();
				return AppStartup.Network.DoLogWriteTeik == 1;
			}
			else if (TName == AppStartup.WorkTbl)
			{
				Ad = new AlneNix.WorkTable2();
				return AppStartup.Network.DoLogWriteWork == 1;
			}
			else if (TName == AppStartup.ZaikTbl)
			{
				Ad = new AlneNix.StockLogEntity();
				return AppStartup.Network.DoLogWriteZaik == 1;
			}
			else if (TName == AppStartup.SeibTbl)
			{
				// SeibTbl still gets a new plain DataRowEditor, but the result is false whatever
				// the settings say.
				Ad = new AlneNix.DataRowEditor();//未定義だけどNG
				return false;
			}
			else if (TName == AppStartup.PayATbl)
			{
				Ad = new AlneNix.PaymentActualLogTable();
				return AppStartup.Network.DoLogWritePaya == 1;
			}
			else if (TName == AppStartup.NyukTbl)
			{
				Ad = new AlneNix.ReceiptTable();
				return AppStartup.Network.DoLogWriteNyuk == 1;
			}
			else if (TName == AppStartup.SkyuTbl)
			{
				Ad = new AlneNix.ShipmentTable();
				return AppStartup.Network.DoLogWriteSkyu == 1;
			}
			return false;
		}

		/// <summary>
		/// Inserts history rows through InsertLogATrn, passing the editor's AllOrg and All members
		/// and DMode. Ad must be an instance of the type cast for TName, for example SlipTable for
		/// SlipTbl, or the cast throws InvalidCastException.
		/// </summary>
		public void WriteRirekiTbl(DataRowEditor Ad, string TName, TDMode DMode)
		{
			// Runs before the table branch, so it runs for every TName, including an unknown one
			// for which no rows are inserted.
			Ad.MakeUserFldList(Ad);

			if (TName == AppStartup.SlipTbl)
			{
				((SlipTable)Ad).InsertLogATrn(((SlipTable)Ad).AllOrg, ((SlipTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.HikiTbl)
			{
				((HikiTable)Ad).InsertLogATrn(((HikiTable)Ad).AllOrg, ((HikiTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.HActTbl)
			{
				((ActTable)Ad).InsertLogATrn(((ActTable)Ad).AllOrg, ((ActTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.SActTbl)
			{
				((ActTable2)Ad).InsertLogATrn(((ActTable2)Ad).AllOrg, ((ActTable2)Ad).All, DMode);
			}
			else if (TName == AppStartup.ReceTbl)
			{
				((ReceiptTableAccess)Ad).InsertLogATrn(((ReceiptTableAccess)Ad).AllOrg, ((ReceiptTableAccess)Ad).All, DMode);
			}
			else if (TName == AppStartup.RActTbl)
			{
				((RActTable)Ad).InsertLogATrn(((RActTable)Ad).AllOrg, ((RActTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.PActTbl)
			{
				((PActBusiness)Ad).InsertLogATrn(((PActBusiness)Ad).AllOrg, ((PActBusiness)Ad).All, DMode);
			}
			else if (TName == AppStartup.HeadTbl)
			{
				((HeadRecordTable)Ad).InsertLogATrn(((HeadRecordTable)Ad).AllOrg, ((HeadRecordTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.ItemTbl)
			{
				((ItemTable)Ad).InsertLogATrn(((ItemTable)Ad).AllOrg, ((ItemTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.JikaTbl)
			{
				((ProcessTimeTable)Ad).InsertLogATrn(((ProcessTimeTable)Ad).AllOrg, ((ProcessTimeTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.SectTbl)
			{
				((SectionTable)Ad).InsertLogATrn(((SectionTable)Ad).AllOrg, ((SectionTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.WManTbl)
			{
				((WManTable)Ad).InsertLogATrn(((WManTable)Ad).AllOrg, ((WManTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.PrtsTbl)
			{
				((PrtsTable)Ad).InsertLogATrn(((PrtsTable)Ad).AllOrg, ((PrtsTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.CurrTbl)
			{
				((CurrBusiness)Ad).InsertLogATrn(((CurrBusiness)Ad).AllOrg, ((CurrBusiness)Ad).All, DMode);
			}
			else if (TName == AppStartup.TankTbl)
			{
				((TankTable)Ad).InsertLogATrn(((TankTable)Ad).AllOrg, ((TankTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.BunkTbl)
			{
				((BunkEntity)Ad).InsertLogATrn(((BunkEntity)Ad).AllOrg, ((BunkEntity)Ad).All, DMode);
			}
			else if (TName == AppStartup.DiviTbl)
			{
				((DiviEntity)Ad).InsertLogATrn(((DiviEntity)Ad).AllOrg, ((DiviEntity)Ad).All, DMode);
			}
			else if (TName == AppStartup.ChngTbl)
			{
				((ChngTable)Ad).InsertLogATrn(((ChngTable)Ad).AllOrg, ((ChngTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.KoutTbl)
			{
				((OutputTable)Ad).InsertLogATrn(((OutputTable)Ad).AllOrg, ((OutputTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.CaleTbl)
			{
				((CalendarTable)Ad).InsertLogATrn(((CalendarTable)Ad).AllOrg, ((CalendarTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.CustTbl)
			{
				((CustomerTable)Ad).InsertLogATrn(((CustomerTable)Ad).AllOrg, ((CustomerTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.BaikTbl)
			{
				((BaikRecordTable)Ad).InsertLogATrn(((BaikRecordTable)Ad).AllOrg, ((BaikRecordTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.TeikTbl)
			{
				((ItemLedger)Ad).InsertLogATrn(((ItemLedger)Ad).AllOrg, ((ItemLedger)Ad).All, DMode);
			}
			else if (TName == AppStartup.WorkTbl)
			{
				((WorkTable)Ad).InsertLogATrn(((WorkTable)Ad).AllOrg, ((WorkTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.ZaikTbl)
			{
				((StockEntity)Ad).InsertLogATrn(((StockEntity)Ad).AllOrg, ((StockEntity)Ad).All, DMode);
			}
			else if (TName == AppStartup.PayATbl)
			{
				((PaymentActualTable)Ad).InsertLogATrn(((PaymentActualTable)Ad).AllOrg, ((PaymentActualTable)Ad).All, DMode);
			}
			else if (TName == AppStartup.NyukTbl)
			{
				((ReceiptAccess)Ad).InsertLogATrn(((ReceiptAccess)Ad).AllOrg, ((ReceiptAccess)Ad).All, DMode);
			}
			else if (TName == AppStartup.SkyuTbl)
			{
				((SkyuTable)Ad).InsertLogATrn(((SkyuTable)Ad).AllOrg, ((SkyuTable)Ad).All, DMode);
			}
		}


		/// <summary>
		/// Maps a base table name to its history table name, which can then be passed to
		/// SetteiHokanNissuu for the retention days. An unknown name, SeibTbl included, returns "".
		/// </summary>
		public string TblToLTbl(string TName)
		{
			string JJJ = "";
			if (TName == AppStartup.SlipTbl)
			{ JJJ = AppStartup.LSlpTbl; }
			else if (TName == AppStartup.HikiTbl)
			{ JJJ = AppStartup.LHikTbl; }
			else if (TName == AppStartup.HActTbl)
			{ JJJ = AppStartup.LHAcTbl; }
			else if (TName == AppStartup.SActTbl)
			{ JJJ = AppStartup.LSAcTbl; }
			else if (TName == AppStartup.ReceTbl)
			{ JJJ = AppStartup.LRecTbl; }
			else if (TName == AppStartup.RActTbl)
			{ JJJ = AppStartup.LRAcTbl; }
			else if (TName == AppStartup.PActTbl)
			{ JJJ = AppStartup.LPAcTbl; }
			else if (TName == AppStartup.HeadTbl)
			{ JJJ = AppStartup.LHedTbl; }
			else if (TName == AppStartup.ItemTbl)
			{ JJJ = AppStartup.LItmTbl; }
			else if (TName == AppStartup.JikaTbl)
			{ JJJ = AppStartup.LJikTbl; }
			else if (TName == AppStartup.SectTbl)
			{ JJJ = AppStartup.LSctTbl; }
			else if (TName == AppStartup.WManTbl)
			{ JJJ = AppStartup.LManTbl; }
			else if (TName == AppStartup.PrtsTbl)
			{ JJJ = AppStartup.LPrtTbl; }
			else if (TName == AppStartup.CurrTbl)
			{ JJJ = AppStartup.LCurTbl; }
			else if (TName == AppStartup.TankTbl)
			{ JJJ = AppStartup.LTnkTbl; }
			else if (TName == AppStartup.BunkTbl)
			{ JJJ = AppStartup.LBnkTbl; }
			else if (TName == AppStartup.DiviTbl)
			{ JJJ = AppStartup.LDivTbl; }
			else if (TName == AppStartup.ChngTbl)
			{ JJJ = AppStartup.LChgTbl; }
			else if (TName == AppStartup.KoutTbl)
			{ JJJ = AppStartup.LKouTbl; }
			else if (TName == AppStartup.CaleTbl)
			{ JJJ = AppStartup.LCalTbl; }
			else if (TName == AppStartup.CustTbl)
			{ JJJ = AppStartup.LCstTbl; }
			else if (TName == AppStartup.BaikTbl)
			{ JJJ = AppStartup.LBaiTbl; }
			else if (TName == AppStartup.TeikTbl)
			{ JJJ = AppStartup.LTekTbl; }
			else if (TName == AppStartup.WorkTbl)
			{ JJJ = AppStartup.LWrkTbl; }
			else if (TName == AppStartup.ZaikTbl)
			{ JJJ = AppStartup.LZaiTbl; }
			else if (TName == AppStartup.PayATbl)
			{ JJJ = AppStartup.LPyATbl; }
			else if (TName == AppStartup.NyukTbl)
			{ JJJ = AppStartup.LNykTbl; }
			else if (TName == AppStartup.SkyuTbl)
			{ JJJ = AppStartup.LSkyTbl; }
			return JJJ;
		}
	}
}

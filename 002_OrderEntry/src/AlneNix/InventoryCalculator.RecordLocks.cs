/*
 * Locks head-table rows by running an update that sets INPUTDATE to its own value, so the rows are
 * write-locked without changing data. Each public lock method picks the CODE set from a different
 * source: a parts list, HIKI or HACT rows, slips joined to a generated saiki set, PROJE rows, a
 * caller's where clause, or a DataTable's CODE column. The chosen update is handed to
 * LockWithRetry. Each public lock method first builds a signature string and compares it with
 * UnderLockWith, the shared record of the lock currently held. The last part of the file turns a
 * clock time into a shift code, sets the working date strings in AppGlobals, computes a planning
 * point, and stamps INPUTDATE and INPUTUSER.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AlneNix
{
	public partial class InventoryCalculator : SqlBuilder
	{

		//P/TEHDのいずれかのコードをロック
		//再HIKI、同時契約、LPを削除
		public bool LockWithPrts(string dCode)
		{
			// A null or empty code returns false before any SQL runs or any signature is recorded,
			// so callers get no lock and UnderLockWith keeps its previous value.
			if (TextExtensions.isNull(dCode)) return false;
			// The signature holds the method name and its arguments, so two calls with the same
			// code produce the same string.
			string TestStr = "LockWithPrts(" + dCode + ")";
			// Asking again for the lock already held returns true without sending any SQL. A
			// repeated call inside the same operation is therefore a no-op.
			if (TestStr == this.UnderLockWith) return true;

			// A different lock requested while one is already recorded is treated as nesting. The
			// check only runs when UnderLockWith is non-empty and not the "NoCheck" sentinel, and
			// only in LockTestMode. If the dialog returns false, the next block throws.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				// The exception text names the lock already in use (UnderLockWith), so the earlier
				// caller can be found.
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}
			// "NoCheck" stays in place once set, so nesting checks stay off. Otherwise this call's
			// signature becomes the held lock and is what later calls compare against.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;

			//dCodeが未記入リストにある場合はKCODEが空なのでlockが外れる。
			string Qry = "select KCODE from " + AppStartup.PrtsTbl + " where CODE=" + this.QuoteValue(dCode);
			// Locks the part's own CODE plus every KCODE listed for it in the parts table. Passing
			// true as the second argument asks LockWithRetry to show its messages.
			return LockWithRetry(
				"update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in(" + Qry + ") or CODE=" + this.QuoteValue(dCode),
				true);
         }

		//HIKIのPORDERをすべてロック
		//計画削除　
		public bool LockWithHiki(string Code, string POrder, int PEda)
		{
			// Without a POrder there is nothing to match in HIKI, so the call fails immediately.
			if (TextExtensions.isNull(POrder)) return false;
			// When no head code is given, it is looked up from the slip table by POrder and PEda.
			// If the lookup finds nothing, the method returns false before touching UnderLockWith.
			if (TextExtensions.isNull(Code))
			{
				Code = GetStr("select CODE from " 
					+ AppStartup.SlipTbl 
					+ " where " + this.MakePOrderEKStr(POrder, PEda, 0, ""));
				if (TextExtensions.isNull(Code)) return false;
			}
			// The signature is built after the lookup, so it contains the resolved Code. Two calls
			// that resolve to the same Code and order therefore compare equal.
			string TestStr = "LockWithHiki(" + Code + "," + POrder + "," + PEda.ToString() + ")";
			if (TestStr == this.UnderLockWith) return true;

			// Same nesting check as the other lock methods: a prompt in LockTestMode, then an
			// exception if the user declines.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}
			// Records this lock unless checks are switched off with "NoCheck".
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;


			// Locks the resolved head code together with every distinct CODE in HIKI that matches
			// the POrder/PEda condition from MakePOrderEStr.
			string Qry
				= "update " + AppStartup.HeadTbl 
				+ " set INPUTDATE=INPUTDATE where CODE=" + this.QuoteValue(Code)
				+ " or CODE in ("
				+ "select distinct CODE from " + AppStartup.HikiTbl + " where " + this.MakePOrderEStr(POrder, PEda, "")
				+ ")";
				
			// Messages are always on here; this method has no DoMsg parameter.
			return LockWithRetry(Qry,true);
		}

		//HACTのPORDERをすべてロック
		//計画削除H　
		public bool LockWithHAct(string POrder, int PEda, int Bun)
		{
			// A null or empty POrder returns false without locking.
			if (TextExtensions.isNull(POrder)) return false;
			// Bun is part of the signature because it narrows the HACT rows that get locked, so
			// calls differing only in Bun are different locks.
			string TestStr = "LockWithHAct(" 
							+ POrder + ","
							+ PEda.ToString() + ","
							+ Bun.ToString() + ")";
			// An identical lock already held is reported as success with no SQL.
			if (TestStr == this.UnderLockWith) return true;

			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}
			// Stores the signature unless UnderLockWith is "NoCheck".
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;

			// Locks only the head rows whose CODE appears in HACT for this POrder, PEda and Bun.
			// If no HACT rows match, the update touches nothing.
			string Qry
				= "update " + AppStartup.HeadTbl
				+ " set INPUTDATE=INPUTDATE where CODE in ("
				+ "select distinct CODE from " + AppStartup.HActTbl + " where " + this.MakePOrderEBStr(POrder, PEda, Bun, "")
				+ ")";
            
			// The result is whatever LockWithRetry reports for this update.
			return LockWithRetry(Qry,true);
		}


		//PORDERから始まるすべてのレコードをロックする
		//ロットコピー、ロット出庫
		public bool LockWithPOrderAll(string POrder, int PEda, bool DoMsg = true)
		{
			// A null or empty POrder returns false.
			if (TextExtensions.isNull(POrder)) return false;
			// PEda is in the signature, so different branches of the same order count as different
			// locks.
			string TestStr = "LockWithPOrderAll(" + POrder + "," + PEda.ToString() + ")";
			// Same lock already held, so return success.
			if (TestStr == this.UnderLockWith) return true;

			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& ! Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null))
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}

			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
			// MaeStr and MatStr are two slots for the same generated text from MakeWithKuPOrder;
			// only one of them is filled.
			string MaeStr = "";
			string MatStr = "";
			// For Oracle the generated text goes inside the IN(...) subquery. For other databases
			// it goes in front of the update statement. Either way, the subquery can then read
			// saiki.
			if (this.DBType == TDBType.OracleType)
			{
				MatStr = this.MakeWithKuPOrder(POrder, PEda);
			}
			else
			{
				MaeStr = this.MakeWithKuPOrder(POrder, PEda);
			}
			// Locks every distinct slip CODE whose PORDER/PEDA pair matches a koip/koed pair in
			// saiki. DoMsg is passed through, so batch callers can turn messages off.
			return LockWithRetry(MaeStr
				+ "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in("
				+ MatStr 
				+ "select distinct s.CODE from " + AppStartup.SlipTbl + " s,saiki k"
				+ " where s.PORDER=k.koip and s.PEDA=k.koed)",
				DoMsg);

		}


		//SEIBAN/BANから始まるすべてのレコードをロックする
		//ロット出庫
		public bool LockWithSeibAll(string Seib, int BEda, bool DoMsg = true)
		{
			// A null or empty Seib returns false.
			if (TextExtensions.isNull(Seib)) return false;
			// Kou is always false here and is passed as-is to MakeWithKuSeib.
			bool Kou = false;

			// The signature combines Seib and BEda.
			string TestStr = "LockWithSeibAll(" + Seib + "," + BEda.ToString() + ")";
			// Same lock already held, so return success.
			if (TestStr == this.UnderLockWith) return true;

			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}

			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
			string MaeStr = "";
			string MatStr = "";
			// The same placement rule as LockWithPOrderAll: inside the subquery for Oracle, before
			// the update otherwise.
			if (this.DBType == TDBType.OracleType)
			{
				// BEda is passed as a string because MakeWithKuSeib takes text for the branch
				// number.
				MatStr = this.MakeWithKuSeib(Seib, BEda.ToString(), Kou);
			}
			else
			{
				// Non-Oracle path: the generated text becomes the statement prefix.
				MaeStr = this.MakeWithKuSeib(Seib, BEda.ToString(), Kou);
			}
			//必ず0を指定
			return LockWithRetry(MaeStr
				+ "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in("
				+ MatStr
				+ "select distinct s.CODE from " + AppStartup.SlipTbl + " s,saiki k"
				+ " where s.PORDER=k.koip and s.PEDA=k.koed and s.KBAN=0)",
				DoMsg);
		}


		//SORDER/SEDAから始まるすべてのレコードをロックする
		//ロット出庫
		public bool LockWithSeibSOrderAll(string SOrder, int SEda, bool DoMsg = true)
		{
			// A null or empty SOrder returns false.
			if (TextExtensions.isNull(SOrder)) return false;
			
			// The signature combines SOrder and SEda.
			string TestStr = "LockWithSeibSOrderAll("
							+ SOrder + "," + SEda.ToString() + ")";
			// Same lock already held, so return success.
			if (TestStr == this.UnderLockWith) return true;

			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}

			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
			string MaeStr = "";
			string MatStr = "";
			// The generated text from MakeWithKuSOrder is placed by database type, as in the other
			// saiki-based locks.
			if (this.DBType == TDBType.OracleType)
			{
				MatStr = this.MakeWithKuSOrder(SOrder, SEda.ToString());
			}
			else
			{
				MaeStr = this.MakeWithKuSOrder(SOrder, SEda.ToString());
			}
			// Same slip join as LockWithPOrderAll, but without the KBAN filter that
			// LockWithSeibAll adds.
			return LockWithRetry(MaeStr
				+ "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in("
				+ MatStr
				+ "select distinct s.CODE from " + AppStartup.SlipTbl + " s,saiki k"
				+ " where s.PORDER=k.koip and s.PEDA=k.koed)",
				DoMsg);
		}

        
		//TeiのJednで始まるすべてのレコードをロックする
		public bool LockWithTeikAll(string PCode, int dJEda = 1, bool DoMsg = true)
		{
            // A null or empty PCode returns false.
            if (TextExtensions.isNull(PCode)) return false;
			// dJEda defaults to 1 and is part of the signature.
			string TestStr = "LockWithTeikAll(" + PCode + "," + dJEda.ToString() + ")";
			// Same lock already held, so return success.
			if (TestStr == this.UnderLockWith) return true;
			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}

			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
			string MaeStr = "";
			string MatStr = "";

			// The placement rule depends on the database type, as in the other saiki-based locks.
			if (this.DBType == TDBType.OracleType)
			{
				MatStr = this.MakeWithKuTeik(PCode, dJEda);
			}
			else
			{
				MaeStr = this.MakeWithKuTeik(PCode, dJEda);
			}
			// Here saiki supplies head codes directly through its cd column, with no slip join.
			return LockWithRetry(MaeStr
				+ "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in("
				+ MatStr
				+ "select distinct cd from saiki)",
				DoMsg);
		}

		//PROJEの年月がマッチする全オーダーをロックする
		//印刷、半製品受入（未使用）
		public bool LockWithProje(string dSeiban, int dBEda, int dJEda)
		{
			// A null or empty dSeiban returns false.
			if (TextExtensions.isNull(dSeiban)) return false;
			// The signature holds all three keys: seiban, BEda and JEda.
			string TestStr = "LockWithProje(" + dSeiban
											+ "," + dBEda.ToString()
											+ "," + dJEda.ToString() + ")";
			// Same lock already held, so return success.
			if (TestStr == this.UnderLockWith) return true;
			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}

			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
			// A PROJE row qualifies when its JEDA or its NEXTEDA equals dJEda. For example, with
			// dJEda 3, rows with JEDA 3 and rows with NEXTEDA 3 are both locked.
			string Qry
				= "select p.CODE from " + AppStartup.ProjTbl + " p \r\n"
				+ "where p.SEIBAN=" + this.QuoteValue(dSeiban)
				+ " and p.BEDA=" + dBEda.ToString()
				+ " and (p.JEDA=" + dJEda.ToString() 
				+ " or p.NEXTEDA=" + dJEda.ToString() + ")"; 
			// Uses a plain subquery with no generated prefix, so it needs no database-specific
			// placement.
			return LockWithRetry(
				"update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in("
				+ Qry
				+ ")",
				true);

		}

		//PROJEの年がマッチする全オーダーをロックする
		public bool LockWithProjeAll(string dSeiban, int dBEda = 0, int dJEda = 1, bool DoMsg = true)
		{
			// A null or empty dSeiban returns false.
			if (TextExtensions.isNull(dSeiban)) return false;
			// The defaults (BEda 0, JEda 1) are written into the signature, so a call that relies
			// on them matches an explicit call with 0 and 1.
			string TestStr = "LockWithProjeAll("
				+ dSeiban
				+ "," + dBEda.ToString()
				+ "," + dJEda.ToString() + ")";
			// Same lock already held, so return success.
			if (TestStr == this.UnderLockWith) return true;
			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}

			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
			string MaeStr = "";
			string MatStr = "";
			// The text from MakeWithKuProje is placed by database type before the saiki subquery.
			if (this.DBType == TDBType.OracleType)
			{
				MatStr = this.MakeWithKuProje(dSeiban, dBEda, dJEda);
			}
			else
			{
				MaeStr = this.MakeWithKuProje(dSeiban, dBEda, dJEda);
			}
			// Locks every head CODE that saiki lists in its cd column.
			return LockWithRetry(MaeStr
				+ "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in(" 
				+ MatStr
				+ "select distinct cd from saiki)",
				DoMsg);
		}


		/// <summary>
		/// Locks head rows matching a caller-supplied condition, or the whole head table when wstr
		/// is empty. withStr is an optional prefix and isRetry is passed straight to LockWithRetry.
		/// </summary>
		public bool LockWithAllHead(string wstr = "", bool DoMsg = true, string withStr = "", bool isRetry = false)
		{
			// When AppGlobals.DoLock is off, the method returns false without recording a
			// signature or running SQL.
			if (!AppGlobals.DoLock) return false;
			if (TextExtensions.isNotNull(wstr))
			{
				// Lets callers pass a bare condition. "CODE='X'" becomes " where CODE='X'", while
				// text that already contains "where" is used unchanged.
				if (TextExtensions.Pos(wstr, "where", false) < 0) wstr = " where " + wstr;
			}
			// The normalized wstr is part of the signature, so a bare condition and the same
			// condition with "where" compare equal.
			string TestStr = "LockWithAllHead(" + wstr + ")";
			if (TestStr == this.UnderLockWith) return true;

			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}
			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;

			string MaeStr = "";
			// withStr is used only for MSSQLType. For any other database type it is dropped and
			// the update runs without a prefix.
			if (TextExtensions.isNotNull(withStr))
			{
				if (this.DBType == TDBType.MSSQLType) MaeStr = withStr;
			}
			return LockWithRetry(MaeStr
				+ "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE " + wstr,
				DoMsg, isRetry);
		}

		//LOT HISTORY - データ発生ブロセス
		//再・再経路/層別・SQUE/-同時契約・LP削除前引当/LOT出庫/LOT変更処理
		public bool LockWithReWriteSeikByRece(string dWhereStr)
		{
			// There is no null check. dWhereStr is used both in the signature and after "where",
			// so callers pass a condition without the keyword.
			string TestStr = "LockWithReWriteSeikByRece(" + dWhereStr + ")";
			// Same lock already held, so return success.
			if (TestStr == this.UnderLockWith) return true;
			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}
			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
			string Qry
				= "update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where " + dWhereStr;
			// Messages are always shown for this lock.
			return LockWithRetry(Qry,true);
		}

		//リロケーション用 LStr、Hstr、KidoStr
		private bool FillTempTableFromParts(string jpd, string jpe, string jpf, string jpg)
		{
			// retb is overwritten after each SQL step. The final value reflects the last insert
			// that ran, or the initial delete if no parts matched.
			bool retb=true;
			// PartsSearcher walks the parts records for jpd. SlipProcessor is only used to look up
			// code-change records.
			PartsSearcher PS = new PartsSearcher(this.Options.Search255NoFMRP);
			SlipProcessor chL = new SlipProcessor(this.Options);
			// The temp table name is kept in the shared AppStartup.LTmpTbl so that
			// LockWithPrts_AExpt can lock from it and drop it afterwards.
			AppStartup.LTmpTbl = this.Ddl.TempTable.MentTmpTblName("LTMP");
			//ロックを掛けたものとmtにJoinを掛けると処理に時間がかかりすぎるので、
			//tmpを作っておく。
			if (!this.Ddl.TempTable.CreateTempTableFromSubQuery(
					ref AppStartup.LTmpTbl,
					"select CODE,0 as DOSEIBAN,0 as DORIREKIOYA,0 as DORIREKIKO from " + AppStartup.ChngTbl + " where 1=2",
					new List<string> { "CODE" },
					false))
			{
				// If the table cannot be created, the shared name is cleared, which tells the
				// caller's finally block not to drop anything.
				AppStartup.LTmpTbl = null;
			}
			// Clears leftover rows so that only codes gathered in this call get locked.
			retb = (0 <= this.ExeSQL("delete from " + AppStartup.LTmpTbl));
			if (!retb) AppStartup.Err.Exit(MessageTranslator.TransMsg(35652));

			// Starts the set with the head row of the part code itself. ExeSQLNoInputDate is used
			// for staging rows.
			retb = (0 <= this.ExeSQLNoInputDate("insert into " + AppStartup.LTmpTbl + " (CODE,DOSEIBAN,DORIREKIOYA,DORIREKIKO)"
			 + " (select CODE,DOSEIBAN,DORIREKIOYA,DORIREKIKO from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(jpd)
			 + ")"));
			if (!retb) AppStartup.Err.Exit(MessageTranslator.TransMsg(35652));

			TPrtsMemoryRc rmr;
			string JCode;

			// Search mode 0 with jpd, jpe and jpg. When nothing is found, only the part's own code
			// is staged.
			if (PS.SearchPrts(0,jpd,jpe,jpg, out rmr, out JCode, 0, 1))
			{
				do
				{
					// Only records that OyakYuukMemory accepts for jpf add their KCode to the set.
					if (AppStartup.LedgerDb.OyakYuukMemory(jpf, rmr))
					{
						retb = (0 <= this.ExeSQLNoInputDate("insert into " + AppStartup.LTmpTbl + " (CODE,DOSEIBAN,DORIREKIOYA,DORIREKIKO)"
						 + " (select CODE,DOSEIBAN,DORIREKIOYA,DORIREKIKO from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(rmr.KCode)
						 + ")"));
						if (!retb) AppStartup.Err.Exit(MessageTranslator.TransMsg(35652));
						//既契約の場合は、新規も組み上げる
						CodeChangeRecord ChngRc;
						// A return of 1 means a change record exists for this KCode. Its NewCode
						// is staged as well, so both the old and new head rows end up locked.
						if (chL.GetChngRc(rmr.KCode, "", jpe, -1, out ChngRc) == 1)
						{
							retb = (0 <= this.ExeSQLNoInputDate("insert into " + AppStartup.LTmpTbl + " (CODE,DOSEIBAN,DORIREKIOYA,DORIREKIKO)"
							 + " (select CODE,DOSEIBAN,DORIREKIOYA,DORIREKIKO from " + AppStartup.HeadTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(ChngRc.NewCode)
							 + ")"));
	                        if (!retb) AppStartup.Err.Exit(MessageTranslator.TransMsg(35652));
						}
					}
				} while (PS.NextPrts(0, out rmr, out JCode, 4, 0));
			}
			// Each failed insert goes through Err.Exit, so reaching here normally means all
			// staging SQL succeeded.
			return retb;
		}
		//SQUEで使うのはここだけ
		//PAt_AEXPTをすべてロック
		public bool LockWithPrts_AExpt(string dCode, string dBumo, string dNDate, string dOpt)
		{
			// A null or empty dCode returns false.
			if (TextExtensions.isNull(dCode)) return false;
			// Only dCode goes into the signature. Calls that differ only in dBumo, dNDate or dOpt
			// compare equal and return true without locking again.
			string TestStr = "LockWithPrts_AExpt(" + dCode + ")";
			if (TestStr == this.UnderLockWith) return true;

			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}
			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;

			// Stages the codes in AppStartup.LTmpTbl. A false result returns immediately, before
			// the try block.
			bool retb = this.FillTempTableFromParts(dCode,dBumo,dNDate,dOpt);
			if (!retb) return retb;
			try
			{
				// LTmpTbl is passed by ref because LockFromTempTable may replace the name with the
				// one the row reader ends up holding.
				retb = this.LockFromTempTable(ref AppStartup.LTmpTbl);
			}
			finally
			{
				// The temp table is dropped even when locking throws. It is skipped when creation
				// failed and the name was cleared.
				if (AppStartup.LTmpTbl != null) this.Ddl.TempTable.Drop(AppStartup.LTmpTbl);
			}
			return retb;
		}

		//ここから下は汎用ロック
		//ロックテーブルからロックする
		private bool LockFromTempTable(ref string jph, bool jpi = false)
		{
			// The reader loads the staged codes and is later passed to LockWithRetry along with
			// the table name.
			DataRowEditor tMM = new DataRowEditor();
			tMM.tName = jph;
			// An empty or unreadable temp table makes the method return false without any lock
			// attempt.
			if (tMM.GetSQL("select CODE from " + jph, false, null))
			{
				// jpi turns on signature tracking for this staged set. The callers in this file
				// pass false, because they have already recorded their own signature.
				if (jpi)
				{
					System.Text.StringBuilder sCode = new System.Text.StringBuilder();
					do
					{
						// Builds a comma-separated code list for the signature, for example
						// "A01,B02,C03" for three rows.
						sCode.Append(tMM.Code + ",");
					} while (tMM.Next());
					// Removes the trailing comma left by the loop.
					if (sCode.Length > 0) sCode.Remove(sCode.Length - 1, 1);
					string TestStr = "LockWithLTmp(" + sCode.ToString() + ")";
					if (TestStr == this.UnderLockWith) return true;

					if (TextExtensions.isNotNull(this.UnderLockWith)
						&& this.UnderLockWith != "NoCheck"
						&& this.Options.LockTestMode
						&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
							+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
							+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
							+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
							(System.Drawing.Icon)null)
						)
					{
						throw new System.Exception(
								MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
							+ "\r\n「"
							+ this.UnderLockWith
							+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
					}
					if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;
				}
				// Locks every head row whose CODE is in the temp table, through a subquery. tMM is
				// passed along with the SQL.
				bool retb = this.LockWithRetry(
					"update " + AppStartup.HeadTbl + " set INPUTDATE=INPUTDATE where CODE in (select CODE from " + jph + ")",
					true
					, false, tMM);
				// Writes back the table name the reader now holds, so the caller drops the right
				// table.
				jph = tMM.tName;
				return retb;
			}
			return false;
		}


		//文字列をテンポラリテーブルで扱う版
		private bool CopyCodesToTemp(ref string jpj, DataRowEditor jpk)
		{
			// "LTMP" is a base name; CreateTempTableFromSubQuery may change it through the ref
			// parameter, and the final name is copied to both outputs.
			string tempName = "LTMP";
			this.Ddl.TempTable.CreateTempTableFromSubQuery(
				ref tempName,
				"select CODE from " + AppStartup.HeadTbl + " where 1=2",
				new List<string> { },
				false);
			jpj = tempName;
			jpk.tName = tempName;

			// Rewinds the reader so that every row is copied, not only those after its current
			// position.
			jpk.First();
			int icnt = 0;
			// The do-while inserts the current row before calling Next, so the first row is always
			// written.
			do
			{
				this.ExeSQLNoCheck("insert into " + jpj + " (CODE) values (" + this.QuoteValue(jpk.Code) + ")");
				icnt++;
			} while (jpk.Next());
			if (icnt > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Locks the head rows for every CODE in a DataTable. Without a CODE column it returns
		/// false and records nothing.
		/// </summary>
		public bool LockWithCodesFromDt(DataRowEditor ad)
		{
			if (!ad.Table.Columns.Contains("CODE")) return false;

			string tempName = "LTMP";
			System.Text.StringBuilder CodeStr = new System.Text.StringBuilder();
			List<string> CodeList = new System.Collections.Generic.List<string>();
			// Duplicates are removed in order of first appearance. Rows A, B, A give the list A,
			// B.
			foreach (System.Data.DataRow dr in ad.Table.Rows)
			{
				if (!CodeList.Contains(dr["CODE"].ToString()))
				{
					CodeList.Add(dr["CODE"].ToString());
				}
			}
			// A table with no rows returns false before any signature is recorded.
			if (CodeList.Count == 0) return false;
			foreach(string s in CodeList)
			{
				CodeStr.Append(this.QuoteValue(s));
				CodeStr.Append(",");
			}
			// The quoted, comma-joined list without its trailing comma becomes the signature, so
			// the same set of codes in the same order compares equal.
			if (CodeStr.Length > 0) CodeStr.Remove(CodeStr.Length - 1, 1);

			string TestStr = "LockWithCodesFromDt(" + CodeStr.ToString() + ")";
			if (TestStr == this.UnderLockWith) return true;

			// Nesting check as above.
			if (TextExtensions.isNotNull(this.UnderLockWith)
				&& this.UnderLockWith != "NoCheck"
				&& this.Options.LockTestMode
				&& !Util.MsgDlg(MessageTranslator.TransMsg(35019) + "\r\n" //"ロックの入れ子を使うと、他PCをブロックしてしまいます。\r\n"
					+ MessageTranslator.TransMsg(35020) + this.UnderLockWith + "\r\n" //"以前使ったロック関数「"+UnderLockWith+"」"
					+ MessageTranslator.TransMsg(35021) + TestStr + "\r\n" //"今使おうとしている関数「"+TestStr+"」"
					+ MessageTranslator.TransMsg(35010), //"本当に続けてよろしいですか\r\n"
					(System.Drawing.Icon)null)
				)
			{
				throw new System.Exception(
						MessageTranslator.TransMsg(35271) //"ToolRunで見つかったロックの入れ子\r\n「"
					+ "\r\n「"
					+ this.UnderLockWith
					+ MessageTranslator.TransMsg(35016)); //"」を使ってます"
			}
			// Records the signature unless "NoCheck" is set.
			if (this.UnderLockWith != "NoCheck") this.UnderLockWith = TestStr;

			try
			{
				// The "where 1=2" query creates an empty table with the head table's CODE column.
				this.Ddl.TempTable.CreateTempTableFromSubQuery(
					ref tempName,
					"select CODE from " + AppStartup.HeadTbl + " where 1=2",
					new List<string> { },
					false);
				foreach (string s in CodeList)
				{
					// One insert per distinct code.
					this.ExeSQLNoCheck(
					"insert into " + tempName + " (CODE) values (" + this.QuoteValue(s) + ")");
				}
				// jpi is false, so LockFromTempTable does not replace the signature just recorded.
				// tempName may be updated through ref before the drop.
				return LockFromTempTable(ref tempName, false);
			}
			finally
			{
				// The temp table is dropped on every path, including when the insert or the lock
				// throws.
				this.Ddl.TempTable.Drop(tempName);
			}
		}

		/// <summary>
		/// Derives AppGlobals.Today99 from Today19S, an 8-character date followed by a
		/// one-character shift code.
		/// </summary>
		public void Today99Set()
		{
			// A value that is not 9 characters long is cut to its date part and given shift "1".
			if (AppGlobals.Today19S.Length != 9)
			{
				AppGlobals.Today19S = Util.CutYMD8(AppGlobals.Today19S) + "1";
			}
			// The ninth character is the shift code, and Today99 takes the date with a shifted
			// code.
			switch (AppGlobals.Today19S[8])
			{
				case '1':
					// Shift '1' maps to 'z'.
					AppGlobals.Today99 = TextExtensions.Substr(AppGlobals.Today19S, 0, 8) + "z";
					break;
				case 'A':
					// Shift 'A' maps to '9', the digit just before 'A' in the list of shift codes.
					AppGlobals.Today99 = TextExtensions.Substr(AppGlobals.Today19S, 0, 8) + "9";
					break;
				case 'a':
					// Shift 'a' maps to 'Z'.
					AppGlobals.Today99 = TextExtensions.Substr(AppGlobals.Today19S, 0, 8) + "Z";
					break;
				default:
					// Any other code takes the previous character code. For example, '3' gives '2'
					// and 'C' gives 'B'.
					AppGlobals.Today99 = TextExtensions.Substr(AppGlobals.Today19S, 0, 8) + (Char)(AppGlobals.Today19S[8] - 1);
					break;
			}
		}


		//SQLCMPから移動
		public string SetShift(DateTime DateTime)
		{
			// Maps a clock time to a shift code: "1" to "9" for slots 1 to 9, "A" to "C" for slots
			// 10 to 12, or "" when no slot matches.
			string retS;
			Double[] tShiftTime = new Double[13];
			DateTime tStartTime; //1日の開始時刻
			DateTime tTimedt;
			TimeSpan TimeSpan;
			Double dlShiftTime;
			int i;
			int s = -1;
			string sDefTime1StartTime = this.Options.Shift1Start;
			string sDefTimeStartTime = this.Options.Shift2Start;
			string sDefTimeEndTime = this.Options.Shift3Start;
			string sDefTimeStartTime4 = this.Options.Shift4Start;
			string sDefTimeEndTime4 = this.Options.Shift5Start;
			string sDefTimeStartTime5 = this.Options.Shift6Start;
			string sDefTimeEndTime5 = this.Options.Shift7Start;
			string sDefTimeStartTime6 = this.Options.Shift8Start;
			string sDefTimeEndTime6 = this.Options.Shift9Start;
			string sDefTimeStartTime7 = this.Options.Shift10Start;
			string sDefTimeEndTime7 = this.Options.Shift11Start;
			string sDefTimeStartTime8 = this.Options.Shift12Start;

			// An empty shift-1 start, or "24:00", makes the day begin at midnight, so the elapsed
			// hours equal the time of day.
			if (TextExtensions.isNull(sDefTime1StartTime) || sDefTime1StartTime == "24:00")
			{
				tStartTime = DateTime.MinValue;
			}
			else
			{
				tTimedt = Convert.ToDateTime(sDefTime1StartTime);
				// Only the time of day is kept, anchored on day 1, so it can be subtracted from
				// the time being checked.
				tStartTime = new DateTime(1, 1, 1, tTimedt.Hour, tTimedt.Minute, tTimedt.Second);
			}
			// The input is reduced to its time of day on the same day 1, so only the hours,
			// minutes and seconds are compared.
			DateTime = new DateTime(1, 1, 1, DateTime.Hour, DateTime.Minute, DateTime.Second);
			// 年月日が同じなので時間部を取り出して|AND
			//経過時間を出す
			TimeSpan = DateTime - tStartTime;
			//何時間差
			dlShiftTime = TimeSpan.TotalHours;
			// Times before the shift-1 start belong to the end of the previous working day. With a
			// 08:00 start, 06:00 gives -2 hours, which becomes 22.
			if (dlShiftTime < 0)
			{
				dlShiftTime = dlShiftTime + 24;
			}

			//Datetimeでなく、timeと解釈している節あり

			//「経過時間〕=「作業時間」-「開始時頻｝
			// 区分00 0:00-xx:xx
			tShiftTime[1] = 0;
			//区分01 xx:xx-xx:xx
			TimeSpan = Convert.ToDateTime(sDefTimeStartTime).TimeOfDay - tStartTime.TimeOfDay;
			// Each boundary is stored in hours after the shift-1 start. With starts at 08:00 and
			// 17:00, tShiftTime[2] is 9.
			tShiftTime[2] = TimeSpan.TotalHours;
			//区分02 xx:xx-xx:xx
			TimeSpan = Convert.ToDateTime(sDefTimeEndTime).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[3] = TimeSpan.TotalHours;
			//区分03 xx:xx-xx:xx
			TimeSpan = Convert.ToDateTime(sDefTimeStartTime4).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[4] = TimeSpan.TotalHours;
			//区分04 xx:xx-xx:xx
			TimeSpan = Convert.ToDateTime(sDefTimeEndTime4).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[5] = TimeSpan.TotalHours;
			//区分05 xx:xx-xx:xx
			TimeSpan = Convert.ToDateTime(sDefTimeStartTime5).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[6] = TimeSpan.TotalHours;
			//区分06 xx:xx-xx:xx
			TimeSpan = Convert.ToDateTime(sDefTimeEndTime5).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[7] = TimeSpan.TotalHours;
			//区分07 xx:xx-xx:xx 
			TimeSpan = Convert.ToDateTime(sDefTimeStartTime6).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[8] = TimeSpan.TotalHours;
			//区分08 xx:xx-xx:xx 
			TimeSpan = Convert.ToDateTime(sDefTimeEndTime6).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[9] = TimeSpan.TotalHours;
			//区分09 xx:xx-xx:xx 
			TimeSpan = Convert.ToDateTime(sDefTimeStartTime7).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[10] = TimeSpan.TotalHours;
			//区分10 xx:xx-xx:xx 
			TimeSpan = Convert.ToDateTime(sDefTimeEndTime7).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[11] = TimeSpan.TotalHours;
			//区分11 xx:xx-xx:xx 
			TimeSpan = Convert.ToDateTime(sDefTimeStartTime8).TimeOfDay - tStartTime.TimeOfDay;
			tShiftTime[12] = TimeSpan.TotalHours;

			// The slot search covers indexes 1 to 12. Slot 1 starts at 0 hours.
			s = -1;
			// The first slot whose range [start, next start) contains the elapsed hours wins; slot 12
			// has no next start and runs to the end of the day.
			for (i = 1; i <= 12; i++)
			{
				if ((tShiftTime[i] <= dlShiftTime) && (i == 12 || dlShiftTime < tShiftTime[i + 1]))
				{
					s = i;
					break;
				}
			}
			// With starts at 08:00 and 17:00 and a time of 18:30, the elapsed hours are 10.5. Slot
			// 2 applies when the next boundary is above 10.5, and "2" is returned.
			if (s != -1)
			{
				if (s <= 9)
				{
					retS = s.ToString();
				}
				else
				{
					// Slots 10 to 12 become letters. 10 + 55 is 65, which is 'A', so 11 gives 'B'
					// and 12 gives 'C'.
					retS = Util.ConvS(Convert.ToChar(s + 55)); //A以降
				}
			}
			else
			{
				retS = "";
			}
			return retS;
		}

	    //通常表示日付をセットする
		//GloVarOra/todaysetからの移動
		//先にShiftを実行しないとGotの答えが得られない。
		public void TodaySet(string DStr = "")
		{
			// Fills AppGlobals.TodayS, Today19S, TodaySr, Today99 and ShiftSetteiList from the
			// current date or an override, with the shift code appended.
			System.DateTime Date;
			string s, S2;
			int i;
			// tenD is the day offset added to the date. It becomes 0 when a date is given
			// explicitly, and is saved back to Options.DefDate at the end.
			double tenD = Options.DefDate;
			bool SDef = false;
			try
			{
				// When shift display is off, the code is always "1".
				if (Options.DispDateShift)
				{
					S2 = SetShift(DateTime.Now);
				}
				else
				{
					S2 = "1";
				}
				// The shift list is rebuilt on every call. It always begins with "1" and ends with
				// "z", and in between holds each shift whose start time is configured.
				AppGlobals.ShiftSetteiList.Clear();
				AppGlobals.ShiftSetteiList.Add(Util.ConvS(1));

				if (TextExtensions.isNotNull(Options.Shift2Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(2));
				if (TextExtensions.isNotNull(Options.Shift3Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(3));
				if (TextExtensions.isNotNull(Options.Shift4Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(4));
				if (TextExtensions.isNotNull(Options.Shift5Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(5));
				if (TextExtensions.isNotNull(Options.Shift6Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(6));
				if (TextExtensions.isNotNull(Options.Shift7Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(7));
				if (TextExtensions.isNotNull(Options.Shift8Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(8));
				if (TextExtensions.isNotNull(Options.Shift9Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(9));
				// Shifts 10 to 12 are listed under the characters 65, 66 and 67, which are 'A',
				// 'B' and 'C'. These match the letters SetShift returns.
				if (TextExtensions.isNotNull(Options.Shift10Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(Convert.ToChar(65)));
				if (TextExtensions.isNotNull(Options.Shift11Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(Convert.ToChar(66)));
				if (TextExtensions.isNotNull(Options.Shift12Start)) AppGlobals.ShiftSetteiList.Add(Util.ConvS(Convert.ToChar(67)));
				AppGlobals.ShiftSetteiList.Add(Util.ConvS("z"));

				Date = System.DateTime.MinValue;
				if (TextExtensions.isNull(DStr))
				{
					// Without DStr, the command line is searched for a "/DT=" argument, matched
					// without regard to case or leading spaces. The first one found sets the date.
					for (i = 1; i < Environment.GetCommandLineArgs().Length; i++)
					{
						s = Environment.GetCommandLineArgs()[i].ToUpper();
						s = s.TrimStart();
						if (TextExtensions.Substr(s, 0, ("/DT=").Length) == "/DT=")
						{
							Date = Convert.ToDateTime(TextExtensions.Substr(s, ("/DT=").Length, s.Length));
							// An explicit date ignores the configured day offset.
							tenD = 0;
							break;
						}
					}
				}
				else
				{
					Date = Convert.ToDateTime(DStr); // TodaySet
					tenD = 0;
					//Debug用の日付は始業時刻を無視
				}
				// MinValue means no date was supplied, so the current time is used and marked as
				// the default.
				if (Date == System.DateTime.MinValue)
				{
					Date = System.DateTime.Now;
					SDef = true;
				}

				// tenD is converted to whole days. For example, an offset of 1 moves the date
				// forward one day.
				TimeSpan ts = new TimeSpan(Util.ConvI(tenD), 0, 0, 0);
				System.DateTime dtMin = Date + ts;
				// For the default (current) date, the full AppGlobals.DefTime is added, so its
				// time part can move the result into the next day. For an explicit date, only the
				// whole days of DefTime are added.
				if (SDef)
				{
					dtMin = dtMin.Add(AppGlobals.DefTime);
				}
				else
				{
					dtMin = dtMin.AddDays(AppGlobals.DefTime.Days);
				}

				// The same date is written in three formats. The shift code is appended to the two
				// compact ones.
				AppGlobals.TodayS = Util.FormatDateTime("yyMMdd", dtMin) + S2;
				AppGlobals.Today19S = Util.FormatDateTime("yyyyMMdd", dtMin) + S2;
				AppGlobals.TodaySr = Util.FormatDateTime("yy/MM/dd", dtMin);
				// Today99 must be derived after Today19S has been set.
				Today99Set();
				// Saving tenD means an explicit date resets the stored offset to 0 for later
				// calls.
				Options.DefDate = tenD;
			}
			catch (Exception e)
			{
				// Parse failures, from DStr, "/DT=" or shift times in SetShift, are reported here
				// instead of propagating.
				AppStartup.Err.Show(MessageTranslator.TransMsg(31773), e);
			}
		}

		//--自動作成用途
		//taniKouki 単位用後工程（P排紙供給）
		public int ComputeSDKakuPoint(int TPoint, TSeikRc SeikRc, decimal DKaku, decimal Kouki, decimal Kouki2, decimal TaniKouki, int CN)
		{
			// Returns a point no earlier than the floor computed from DKaku, Kouki and Kouki2. It
			// also moves later to the last qualifying PV slot.
			int p, ss;
			// The reference point is TPoint moved by -DKaku through CaleOiageDenp with CN.
			int OrderKanriDe = Util.CaleOiageDenp(TPoint, -DKaku, CN);
			// The starting value comes from Util.Large applied to SeikRc.SDKaku and the reference
			// point.
			p = Util.Large(SeikRc.SDKaku, OrderKanriDe);
			// Scans from TPoint to AppGlobals.Maxb. Because ss rises, p ends at the last slot that
			// passes the test and lies beyond the current p.
			for (ss = TPoint; ss <= AppGlobals.Maxb; ss++)
			{
				// A slot qualifies when it has a nonzero PV, and when moving it by its CalcKouki
				// lead time does not pass the reference point.
				if ((SeikRc.PV[ss] != 0) && (Util.CaleOiageDenp(ss, Util.CalcKouki(Kouki, Kouki2, TaniKouki, SeikRc.PV[ss]), CN) <= OrderKanriDe) && (p < ss))
				{
					p = ss;
				}
			}

			// The floor uses the combined DKaku + Kouki + Kouki2 offset from TPoint.
			OrderKanriDe = Util.CaleOiageDenp(TPoint, -(DKaku + Kouki + Kouki2), CN);
			// The result is raised to the floor when the scan ended below it.
			if (p < OrderKanriDe) p = OrderKanriDe;
			return p;
		}



		//DXDDL-SqueUp.csから移動
		/// <summary>
		/// DXDDL-Sque.Big
		/// </summary>
		public void UpDateInputDate(string Tbl, string WhereStr)
		{
			// WhereStr is appended after a space, so callers must include the "where" keyword. An
			// empty WhereStr updates every row of Tbl.
			this.ExeSQL(
				"update " + Tbl
				+ " set INPUTDATE=" + this.ParenthesizeNumber(TodayInputDate(false, false))
				+ ",INPUTUSER=" + this.QuoteValue(AppGlobals.MyUserID) + " " + WhereStr
				);
		}

	} //cls

}//ns

/*
 * Builds the SQL text and lookups for the order, sales, project and receipt keys used across the
 * application. Three kinds of helpers share one partial class. The Make...Str methods return WHERE
 * fragments, and callers can qualify their columns with an optional table alias. The Make...Msg
 * methods build user messages from translated labels placed between the key values. The Get...
 * methods run scalar max/min queries to find existing or next free key numbers. For "no rows" they
 * either return 0 or -1 or stop through AppStartup.Err. NextKBan and PrevKBan scan the slip table
 * for unused KBAN values, and the Kubu builders turn an item list into OR/AND conditions.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Globalization;		//RegionInfo

namespace AlneNix
{
	public partial class SqlBuilder{	//Cs専用に流用した CmFTB ce 部分のみ

		#region 各テーブル固有MakeWhereStr

		/// <summary>
		/// POrder、PEda、Code、Bunのを結合した文字列を戻す
		/// </summary>
		public string MakePOrderECodeBStr(string po, int pe, string code, int bun, string betu = "") {
			// When an alias is given without a trailing dot, a dot is added, so "s" and "s." both
			// give "s.PORDER". An empty alias leaves the columns unqualified. Every fragment
			// builder below starts with this same step.
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// The leading space lets the result go straight after "where" or "and". Strings go
			// through QuoteValue and ints are written as digits. Example: po "A1", pe 2, code "X",
			// bun 3, betu "s" gives " s.PORDER=QuoteValue(A1) and s.PEDA=2 and
			// s.CODE=QuoteValue(X) and s.BUN=3".
			return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe + " and " + betu + "CODE="+ QuoteValue(code) + " and " + betu + "BUN=" + bun;
		}
		//HID POrder、Eda、Code
		public string MakeHIDPOrderECodeStr(int hid, string po, int pe, string code, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// HID and PEDA are numeric. FROMHR, PORDER and CODE are quoted, and the same alias
			// prefixes every column.
			return " " + betu + "HID=" + hid + " and " + betu+"PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe + " and " + betu + "CODE=" + QuoteValue(code);
		}
		//From HID POrder、Eda、Code
		public string MakeFromHrHIDPOrderECodeStr(string fromHR, int hid, string po, int pe, string code, string betu = "") {
			if (TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + betu + "FROMHR=" + QuoteValue(fromHR) + " and " + betu + "HID=" + hid + " and " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe + " and " + betu + "CODE=" + QuoteValue(code);
		}
		//Order、Eda、Wcode
		public string MakePOrderEWStr(string po, int pe, string wc, string betu = "" ) {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// WCODE does not use a plain equality with QuoteValue. Its condition comes from
			// MojiIns_Null, given the value and the alias-qualified column name.
			return " " + betu+"PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe + " and " + MojiIns_Null(wc, betu+"WCODE");
		}
		//PORDER EDA BUN WCODE
		public string MakePOrderEBWStr(string po, int pe, int bun, string wc, string betu = "") {
			if (TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " "+betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe + " and " + betu+"BUN="+bun+" and " + MojiIns_Null(wc, betu+"WCODE");
		}
		//IPOrder、IEda、IBUn
		public string MakeIPOrderEBStr(string po, int pe, int bun, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// Here the order number is the one that goes through MojiIns_Null (on IPORDER), while
			// IEDA and IBUN are plain numeric equalities.
			return " " + MojiIns_Null(po, betu + "IPORDER")  + " and " + betu + "IEDA=" + pe + " and " + betu + "IBUN=" + bun;
		}
		//IPOrder、IEda、IBUn CODE
		public string MakeIPOrderEBCodeStr(string po, int pe, int bun,string Code, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + MojiIns_Null(po, betu + "IPORDER") + " and " + betu + "IEDA=" + pe + " and " + betu + "IBUN=" + bun+" and "+ betu+"CODE="+QuoteValue(Code);
		}

		//POrder+EDA求めるメッセージ
		public string MakeCodePOrderEKBMsg(string Code, string po, int pe, int k, int b) {
			// If Code is non-empty, it is prefixed with its translated label. If Code is empty,
			// the message starts straight at the order part. The numbered TransMsg labels sit
			// between the values in a fixed order: code, order, branch, then the extra numbers.
			if (TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			return Code + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe +MessageTranslator.TransMsg(29915)+ k + MessageTranslator.TransMsg(3) + b;
		}
		public string MakeCodePOrderEBMsg(string Code, string po, int pe, int b) {
			if (TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			return Code + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe + MessageTranslator.TransMsg(3) + b ;
		}
		public string MakeCodePOrderEKIMsg(string Code, string po, int pe, int k,int i) {
			if (TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			return Code + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe + MessageTranslator.TransMsg(29915) + k + MessageTranslator.TransMsg(41967) + i;
		}
		public string MakeCodePOrderEiPOrderiEdaiBunFromPSMsg(string Code, string po, int pe, string ipo, int ieda, int ibun,string FromPS) {
			if (TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			return Code + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe + MessageTranslator.TransMsg(34274) + ipo + MessageTranslator.TransMsg(34275) + ieda
				+ MessageTranslator.TransMsg(34276) + ibun + MessageTranslator.TransMsg(21107) + FromPS;
		}
		public string MakeCodePOrderEKMsg(string Code, string po, int pe, int k) {
			if (TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			return Code + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe + MessageTranslator.TransMsg(29915) + k;
		}
		public string MakeOyaKCodePOrderEMsg(string Oya, string Code, string po, int pe) {
			// voMsg collects the optional parent and code parts. Either part, or both, can be
			// missing, in which case the message starts with whatever comes next.
			string voMsg = "";

			if (TextExtensions.isNotNull(Oya )) {       voMsg = MessageTranslator.TransMsg(39903) + Oya;	}
			if ( TextExtensions.isNotNull(Code)) {       voMsg = voMsg + MessageTranslator.TransMsg(8990) + Code;	}
			// When po is the literal "mada", the order and branch are left out. The prefix is
			// followed by a single fixed translated text instead.
			if (po == "mada") {          return voMsg + MessageTranslator.TransMsg(39656);	    }
			return voMsg + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe;
		}
		public string MakeCodePOrderEMsg(string Code, string po, int pe) {
			if (TextExtensions.isNotNull( Code) ) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			if (po == "mada" ) {          return Code + MessageTranslator.TransMsg(39656);	    }
			return Code + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe;
		}
		public string MakeCodeNamePOrderEMsg(string Code,string Name, string po, int pe) {
			// This uses a different code label from MakeCodePOrderEMsg. Name is appended after a
			// space even when Code is empty, so an empty Code with Name "N" gives " N".
			if ( TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(20554) + Code;	}
			if ( TextExtensions.isNotNull(Name)) {       Code = Code + " " + Name;	}
			if (po == "mada") {          return Code + MessageTranslator.TransMsg(39656);	    }
			return Code+ MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe;
		}
		public string MakeCodeNamePOrderEKMsg(string Code, string Name, string po, int pe,int k) {
			if ( TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(20554) + Code;	}
			if ( TextExtensions.isNotNull(Name)) {       Code = Code + " " + Name;	}
			if (po == "mada") {          return Code + MessageTranslator.TransMsg(39656);	    }
			return Code + MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe + MessageTranslator.TransMsg(29915)+k;
		}
		public string MakeCodePOrderPWMsg(string Code, string po, int pe,string wc) {
			if ( TextExtensions.isNotNull(Code)) {    Code = MessageTranslator.TransMsg(118)+Code;	}
			return Code+ MessageTranslator.TransMsg(6) + po + MessageTranslator.TransMsg(2) + pe + MessageTranslator.TransMsg(31753)+ wc;

		}
		public string MakeOyaCodePOrderPWMsg(string Code, string po, int pe,string wc) {
			if ( TextExtensions.isNotNull(Code)) {   Code = MessageTranslator.TransMsg(39903)+ Code;	}
			// Unlike MakeCodePOrderPWMsg, this uses its own labels for the parent code, order and
			// branch. Only the label before wc is the same.
			return Code + MessageTranslator.TransMsg(8766) + po + MessageTranslator.TransMsg(16480) + pe + MessageTranslator.TransMsg(31753)+ wc;

		}
		public string MakeCodeSOrderEBMsg(string Code,string so, int se,int b) {
			if ( TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			return Code + MessageTranslator.TransMsg(19528) + so + MessageTranslator.TransMsg(2) + se + MessageTranslator.TransMsg(3) + b;
		}
		public string MakeCodeSOrderEMsg(string Code, string so, int se) {
			if (TextExtensions.isNotNull(Code)) {       Code = MessageTranslator.TransMsg(118) + Code;	}
			return Code + MessageTranslator.TransMsg(19528) + so + MessageTranslator.TransMsg(2) + se;
		}

		//SOrderサーチ
		public string MakeSOrderEStr(string so, int se, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + betu + "SORDER=" + QuoteValue(so) + " and " + betu + "SEDA=" + se;
		}
		//SOrderサーチ endるbun
		public string MakeSOrderEBStr(string so, int se,int b, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + betu + "SORDER=" + QuoteValue(so) + " and " + betu + "SEDA=" + se + " and "+ betu+"BUN="+b;
		}
		//Seiban,Seidaサーチ
		public string MakeSeibEStr(string sb, int? be = null, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			string voS = "";
			// A null be leaves out the BEDA condition, so the fragment matches every branch of the
			// seiban. Callers that pass an int, such as ChkSeibanFinished, always get the BEDA
			// equality.
			if (be != null) {       voS = " and " + betu + "BEDA=" + be; }
			return " " + MojiIns_Null(sb, betu + "SEIBAN") + voS ;
		}
		public string MakeSeibEMsg(string sb, int be=0) {
			// be defaults to 0 and is always printed, so a call without a branch shows branch 0.
			return MessageTranslator.TransMsg(2312) + sb + MessageTranslator.TransMsg(2) + be;
		}
		//POrder、PEdaとSeiban、SeiDaサーチ
		public string MakePOrderSeibanStr(string po, int pe, string sb, int be, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe + " and " + MojiIns_Null(sb, betu + "SEIBAN") + " and " + betu + "BEDA=" + be;
		}
		//IOrder、IEdaサーチ
		public string MakeIPOrderEStr(string po, int pe, string betu="") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + MojiIns_Null(po, betu + "IPORDER") + " and " + betu + "IEDA=" + pe ;
		}
		public string MakeIPOrderECodeStr(string po, int pe,string Code, string betu="") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + MojiIns_Null(po, betu + "IPORDER") + " and " + betu + "IEDA=" + pe +" and "+ betu+" CODE="+QuoteValue(Code);
		}
		//IPOrder、IEDA、Seiban、Bedaサーチ
		public string MakeIPOrderEStr(string po, int pe, string sb, int be, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// This is an overload of the two-key IPOrder search. Giving sb and be adds SEIBAN
			// (through MojiIns_Null) and BEDA to the IPORDER/IEDA pair.
			return " " + MojiIns_Null(po, betu + "IPORDER") + " and " + betu + "IEDA=" + pe + " and " + MojiIns_Null(sb, betu + "SEIBAN") + " and " + betu + "BEDA=" + be;
		}

		//プロジェクト
		//セイバンチェック
		public string MakeProjStr(string sbn, int bed, int jed,int rbn=0, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// rbn defaults to 0, so a call without it still adds the condition RBAN=0.
			return " " + MojiIns_Null(sbn, betu + "SEIBAN") + " and " + betu + "BEDA=" + bed + " and " + betu + "JEDA=" + jed+" and " + betu + "RBAN=" + rbn;
		}
		public string MakeProjStr(string sbn, int bed, int jed, string rbn, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// In this string overload, rbn is appended right after the column name with no
			// operator, so the caller's text supplies the comparison. For example, rbn "=3" gives
			// "RBAN=3".
			return " " + MojiIns_Null(sbn, betu + "SEIBAN") + " and " + betu + "BEDA=" + bed + " and " + betu + "JEDA=" + jed + " and " + betu + "RBAN" + rbn ;
		}
		//サーチ文
		public string MakeProjMsg(string nm,  string sbn, int bed, int jed) {
			// The values appear as name, seiban, jed and then bed, so the JEDA branch is printed
			// before BEDA.
			return MessageTranslator.TransMsg(149) + nm + MessageTranslator.TransMsg(12910) + sbn +MessageTranslator.TransMsg(2)+jed+ MessageTranslator.TransMsg(21037)+bed;
		}
		//次単位サーチ
		public string MakeProjNextStr(string sbn, int bed, int ned, int rbn = 0, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// The same seiban key as MakeProjStr, but it compares NEXTEDA instead of JEDA to find
			// rows that point to a given next branch.
			return " " + MojiIns_Null(sbn, betu + "SEIBAN") + " and " + betu + "BEDA=" + bed + " and " + betu + "NEXTEDA=" + ned + " and "+betu+"RBAN=" + rbn;
		}
		//標準プロジェクト
		//セイバンチェック
		public string MakeTeikStr(string bcd, int jed, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// The standard project is keyed by PCODE and JEDA; the seiban columns are not used.
			return " " + betu+"PCODE=" + QuoteValue(bcd) + " and " + betu + "JEDA=" + jed;
		}
		public string MakeTeikNextStr(string bcd, int ned, string betu = "") {
			if ( TextExtensions.isNotNull(betu) && !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			return " " + betu + "PCODE=" + QuoteValue(bcd) + " and " + betu + "NEXTEDA=" + ned;
		}

		/// <summary>
		/// 単純に(PORDER"-"PEDAの値を文字にしたの"-"KBANの値を文字にしたの)でとじて戻す
		/// </summary>
		public string MakeSlipIDStr(string betu) {
			// Here the alias is not optional: a dot is added whenever one is missing, so every
			// column in the key expression is alias-qualified.
			if ( !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// The numeric PEDA and KBAN are cast to text so they can be concatenated. Oracle gets
			// nvarchar2 in place of nvarchar. vaOW is the database's concatenation operator from
			// SQL.Joint around a quoted "-". So PORDER "A1", PEDA 2, KBAN 30 yields "A1-2-30", and
			// the parentheses keep it one expression.
			string vaPrn ="cast("+betu + "PEDA" + " as nvarchar(10))";
			string vaSln ="cast("+betu + "KBAN" + " as nvarchar(10))";
			string vaOW = SQL.Joint() + QuoteValue("-") + SQL.Joint();
			if (Info.DBType == TDBType.OracleType) {
				vaPrn = "cast(" + betu + "PEDA" + " as nvarchar2(10))";
				vaSln = "cast(" + betu + "KBAN" + " as nvarchar2(10))";
			}
			return "(" + betu + "PORDER"  + vaOW + vaPrn + vaOW + vaSln + ")";
		}
		public string MakeReceIDStr(string betu) {
			if ( !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// This builds the receipt key as SORDER-SEDA in the same way. For example, "R5" with
			// SEDA 1 gives "R5-1".
			string vaSdn ="cast("+betu + "SEDA" + " as nvarchar(10))";
			string vaOW = SQL.Joint() + QuoteValue("-") + SQL.Joint();

			if (Info.DBType == TDBType.OracleType) {
				vaSdn = "cast(" + betu + "SEDA" + " as nvarchar2(10))";
			}
			return "(" + betu + "SORDER" + vaOW + vaSdn + ")";
		}
		//Pickキー
		public string MakePickIDStr(string betu) {
			if ( !betu.EndsWith(".")) {
				betu = betu + ".";
			}
			// The pick key uses HID as its third part in place of KBAN, giving PORDER-PEDA-HID.
			string vaPrn ="cast("+betu + "PEDA" + " as nvarchar(10))";
			string vaHid = "cast(" + betu + "HID" + " as nvarchar(10))";
			string vaOW = SQL.Joint() + QuoteValue("-") + SQL.Joint();
		   
			if (Info.DBType == TDBType.OracleType) {
				vaPrn = "cast(" + betu + "PEDA" + " as nvarchar2(10))";
				vaHid = "cast(" + betu + "HID" + " as nvarchar2(10))";
			}
			return "(" + betu + "PORDER"  + vaOW + vaPrn + vaOW + vaHid + ")";
		}
		#endregion

		/// <summary>
		/// JCodeの一番大きな工場BINをとる
		/// </summary>
		public int GetMaxKBan(string _JCode) {
			// This reads the highest KBAN defined for the JCODE in the KoutTbl table; the result
			// depends on GetInt when no row matches.
			return GetInt("select max(KBAN) from " + AppStartup.KoutTbl + " where JCODE=" + QuoteValue(_JCode));
		}
		/// <summary>
		///  今の工場より大きなKBan
		/// </summary>
		public int GetNextKBan(string _JCode, int _KBan) {
			// This returns the smallest KBAN strictly above _KBan. With KBANs 10, 20 and 30, _KBan
			// 20 gives 30, and _KBan 30 matches no row.
			return GetInt("select min(KBAN) from " + AppStartup.KoutTbl + " where JCODE=" + QuoteValue(_JCode) + " and KBAN>" + _KBan);
		}
		/// <summary>
		///  今の工場より大きな KBan の工程を戻す
		/// </summary>
		public string GetNextVendor(string _JCode, int _KBan) {
			// The innermost subquery finds the next KBAN as GetNextKBan does. The middle one reads
			// that row's WCODE, and the outer one reads that WCODE's VENDOR from WorkTbl. Each
			// inner select is compared with "=", so it has to yield a single value.
			return GetStr("select VENDOR from "+AppStartup.WorkTbl+
				" where WCODE=(select WCODE from " +AppStartup.KoutTbl
				+ " where JCODE=" + QuoteValue(_JCode) + " and KBAN=(select min(KBAN) from " +AppStartup.KoutTbl
				+ " where JCODE=" + QuoteValue(_JCode) + " and KBAN>" + _KBan + "))");
		}
		/// <summary>
		/// POrder 内のEDAの大きいもの
		/// </summary>
		public int GetMaxPEda(string POrder) {
			// max() over no rows yields NULL, which GetIntEx returns as null. So null means the
			// POrder has no slip rows, and that path calls ExitEmg and then returns 0.
			int? voPEda = GetIntEx("select max(PEDA) from " + AppStartup.SlipTbl + " where PORDER=" + QuoteValue(POrder));
			if (voPEda == null) {
				AppStartup.Err.ExitEmg("GetMaxPEda de sonzaisinai POrder ga tukawaremasita");
				return 0;
			}
			return (int)voPEda; 
		}
		/// <summary>
		/// POrder 内のEDAの大きいもの +1
		/// </summary>
		public int GetMaxPEda1(string POrder) {
			// This gives the next free branch number. With existing PEDA values 1 and 2, it
			// returns 3.
			return GetMaxPEda(POrder) + 1;
		}
		/// <summary>
		/// POrder 内の Sact のEDAの大きいもの
		/// </summary>
		public int GetMaxPEdaSAct(string POrder) {
			// This is the same check as GetMaxPEda, but it reads the SAct table, so the result can
			// differ from the slip table's maximum.
			int? voPEda = GetIntEx("select max(PEDA) from " + AppStartup.SActTbl + " where PORDER=" + QuoteValue(POrder));
			if (voPEda == null) {
				AppStartup.Err.ExitEmg("GetMaxPEda de sonzaisinai POrder ga tukawaremasita");
				return 0;
			}
			return (int)voPEda;
		}
		/// <summary>
		/// POrder 内の Sact のEDAの大きいもの +1
		/// </summary>
		public int GetMaxPEdaSAct1(string POrder) {
			return GetMaxPEdaSAct(POrder) + 1;
		}
		/// <summary>
		/// POrder+Eda の大きいBAN
		/// </summary>
		public int GetMaxKBan(string POrder,int PEda,bool AllowNotExist=false) {
			int? voMaxKBan = GetIntEx("select max(KBAN) from " + AppStartup.SlipTbl + " where PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda );
			if (voMaxKBan == null) {
				// With AllowNotExist, a missing POrder/PEda returns the sentinel -1 instead of
				// stopping, and callers can test for a negative value.
				if ( AllowNotExist) {
					return -1;
				} else {
					AppStartup.Err.ExitEmg("GetMaxKBan de sonzaisinai POrder PEda ga tukawaremasita");
					return 0;
				}
			}
			return (int)voMaxKBan;
		}
		/// <summary>
		/// POrder+Eda の大きいBAN さらに+KBanSkipNum する
		/// </summary>
		public int GetMaxKBan10(string POrder, int PEda, bool AllowNotExist = false) {
			// This leaves a gap of Options.KBanSkipNum after the current maximum. With max 30 and
			// a skip of 10, it returns 40. With AllowNotExist and no rows, -1 + 10 gives 9.
			return GetMaxKBan(POrder, PEda, AllowNotExist) + Options.KBanSkipNum;
		}

		/// <summary>
		/// POrder+Eda の小さいBAN
		/// </summary>
		public int GetMinKBan(string POrder, int PEda, string WCode="", bool AllowNotExist = false) {
			int? voMinKBan ;
			string voWC = "";
			if ( TextExtensions.isNotNull(WCode)) {
				// The WCODE filter uses the alias s, because only the joined query below refers to
				// it.
				voWC = " and s.WCODE = " + QuoteValue(WCode);
				// When a WCode is given, this takes KBAN from the slip rows joined to the Hiki
				// rows on the same POrder, PEda and WCODE, and returns the smallest of them.
				voMinKBan = GetIntEx("select min(s.KBAN) from " + AppStartup.SlipTbl + " s," + AppStartup.HikiTbl+" h where "
					+ MakePOrderEStr(POrder, PEda,"s")+ "and"+ MakePOrderEStr(POrder, PEda, "h") +voWC
					+" and " + AppStartup.LedgerDb.NotEqOrNull("s.KBAN","0")+ " and s.WCODE=h.WCODE ");
			} else {
				// Without WCode, only the slip table is read. Both branches pass KBAN and 0 to
				// NotEqOrNull, so rows with KBAN 0 are kept out of the minimum.
				voMinKBan = GetIntEx("select min(KBAN) from " + AppStartup.SlipTbl + " where " + MakePOrderEStr(POrder,PEda) + " and "+AppStartup.LedgerDb.NotEqOrNull("KBAN","0"));
			}
			if ( voMinKBan ==null) {
				if ( AllowNotExist) {
					return -1;
				} else {
					AppStartup.Err.ExitEmg("GetMinKBan de sonzaisinai POrder PEda ga tukawaremasita");
					return 0;
				}
			}
			return (int)voMinKBan;
		}
		/// <summary>
		/// KBanより大きな KBan
		/// </summary>
		public int GetNextKBan(string POrder, int PEda, int kban) {
			// This only considers rows whose KVOL is still greater than TJITU. It returns -1 when
			// none lie above kban, and it never stops the program.
			int? voNextKBan = GetIntEx("select min(KBAN) from " + AppStartup.SlipTbl + " " +
				"where PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda + " and KBAN>" + kban + " and KVOL>TJITU ");
			if (voNextKBan == null) {
				return -1;
			} else { 
				return (int)voNextKBan;
			}
		}
		/// <summary>
		/// KBanより小さな KBan
		/// </summary>
		public int GetPriorKBan(string POrder, int PEda, int kban) {
			string voKban="";
			// kban 0 means no upper bound, so the overall highest KBAN is returned. With KBANs 10,
			// 20 and 30: kban 30 gives 20, kban 10 gives -1, and kban 0 gives 30.
			if ( kban!=0  ) {       voKban = " and KBAN<" + kban;    }
			int? voPriorKBan = GetIntEx("select max(KBAN) from " + AppStartup.SlipTbl + " " +
				"where PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda + voKban);
			if (voPriorKBan == null) {
				return -1;
			} else {
				return (int)voPriorKBan;
			}
		}
		/// <summary>
		/// JCode内の一番小さな工場BAN
		/// </summary>
		public int GetMinKBanKout(string JCode, bool AllowNotExist = false) {
			// This reads the routing table KoutTbl, not the slip table, and handles a missing
			// JCODE like GetMaxKBan handles a missing POrder.
			int? voMinKBan = GetIntEx("select min(KBAN) from " + AppStartup.KoutTbl + " where JCODE=" + QuoteValue(JCode));
			if (voMinKBan == null) {
				if (AllowNotExist) {
					return -1;
				} else {
					AppStartup.Err.ExitEmg("GetMinKBanKout de sonzaisinai JCode ga tukawaremasita");
					return 0;
				}
			}
			return (int)voMinKBan;
		}
		/// <summary>
		/// SOrder の大きいもの
		/// </summary>
		public int GetMaxSEda(string SOrder) {
			// A SOrder with no receipt rows yields 0.
			int? voSDA = GetIntEx("select max(SEDA) from " + AppStartup.ReceTbl + " where SORDER=" + QuoteValue(SOrder));
			if (voSDA == null) {
				return 0;
			}
			return (int)voSDA;
		}
		/// <summary>
		/// SOrder の大きいもの+1
		/// </summary>
		public int GetMaxSEda1(string SOrder) {
			int? voSDA = GetIntEx("select max(SEDA) from " + AppStartup.ReceTbl + " where SORDER=" + QuoteValue(SOrder));
			if (voSDA == null) {       return 0;    }
			// When there are no rows the result is 0, not 1. So a SOrder with no rows gets 0,
			// while one whose maximum SEDA is 0 gets 1. GetMaxBEda1, GetMaxNEda1 and GetMaxIBan1
			// behave the same way.
			return (int)voSDA+ 1;
		}
		/// <summary>
		/// ReceAct の大きい BUN
		/// </summary>
		public int GetMaxBunRAct(string SOrder, int SEda) {
			// Rows with AKUBU2 "A" and BUN at or above Options.AkaDefBunJ are left out of the
			// maximum. If that option is 900 and the rows are BUN 1, 2 and 900 with "A", the
			// result is 2.
			int? voSDA = GetIntEx("select max(BUN) from " + AppStartup.RActTbl + " where SORDER=" + QuoteValue(SOrder) + " and SEDA=" + SEda
				+" and (not(AKUBU2="+ QuoteValue("A")+" and BUN>="+Util.ConvS(Options.AkaDefBunJ)  +"))" );
			if (voSDA == null) {
				return 0;
			}
			return (int)voSDA;
		}
		/// <summary>
		/// NyukAct の大きいNEDA +1
		/// </summary>
		public int GetMaxBunNyuk1(string Nnum) {
			// GetMaxBunNyuk returns 0 for no rows, so the first number here is 1. This differs
			// from GetMaxNEda1, which runs the same query but returns 0.
			return GetMaxBunNyuk(Nnum) + 1;
		}
		/// <summary>
		/// ReceAct の大きいBUN +1
		/// </summary>
		public int GetMaxBunRAct1(string SOrder, int SEda) {
			return GetMaxBunRAct(SOrder, SEda )+1;
		}
		/// <summary>
		/// NyukAct の大きいNEDA
		/// </summary>
		public int GetMaxBunNyuk(string Nnum) {
			int? voNedaNyukAct = GetIntEx("select max(NEDA) from " + AppStartup.NyukTbl + " where NNUM=" + QuoteValue(Nnum));
			if (voNedaNyukAct == null) {
				return 0;
			}
			return (int)voNedaNyukAct;
		}
		/// <summary>
		/// PAct の大きい BUN(入力中とか)
		/// </summary>
		public int GetMaxBunPAct(string POrder, int PEda) {
			// This considers every PAct row for the POrder/PEda, and returns 0 when there are
			// none.
			int? voSDA = GetIntEx("select max(BUN) from " + AppStartup.PActTbl + " where PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda);
			if (voSDA == null) {
				return 0;
			}
			return (int)voSDA;
		}
		/// <summary>
		/// PAct の大きい BUN +1
		/// </summary>
		public int GetMaxBunPAct1(string POrder, int PEda) {
			return GetMaxBunPAct(POrder, PEda) + 1;
		}
		/// <summary>
		/// Pickの　PORDER　にたいして 大きなPedaを取る
		/// </summary>
		public int GetMaxPEdaPick(string POrder, string Code) {
			// The maximum is taken per POrder and CODE together, so each code has its own PEDA
			// sequence in the pick table.
			int? voPEda = GetIntEx("select max(PEDA) from " + AppStartup.PickTbl + " where PORDER=" + QuoteValue(POrder) + " and CODE=" + QuoteValue(Code));
			if (voPEda == null) {
				return 0;
			}
			return (int)voPEda;
		}
		/// <summary>
		/// Pickの　PORDER　にたいして 大きなPedaを取って+1
		/// </summary>
		public int GetMaxPEdaPick1(string POrder, string Code) {
			return GetMaxPEdaPick(POrder, Code) + 1;
		}
		/// <summary>
		/// Seiban より大きなBEda を戻す
		/// </summary>
		public int GetMaxBEda(string Seiban) {
			int? voBedaSeiban = GetIntEx("select max(BEDA) from " + AppStartup.SeibTbl + " where SEIBAN=" + QuoteValue(Seiban));
			if (voBedaSeiban == null) {
				return 0;
			}
			return (int)voBedaSeiban;
		}
		/// <summary>
		/// Seiban より大きなBEda を戻して+1
		/// </summary>
		public int GetMaxBEda1(string Seiban) {
			int? voBedaSeiban = GetIntEx("select max(BEDA) from " + AppStartup.SeibTbl + " where SEIBAN=" + QuoteValue(Seiban));
			if (voBedaSeiban == null) {	return 0;}
			return (int)voBedaSeiban + 1;
		}
		/// <summary>
		/// Seiban＋BEDA　より大きなJEda を戻す
		/// </summary>
		public int GetMaxJEda(string Seiban, int beda) {
			// Unlike the GetIntEx callers, this does not check for null, so its result for a
			// seiban with no JEDA rows is whatever GetInt yields.
			return GetInt("select max(JEDA) from "+AppStartup.ProjTbl+" where SEIBAN=" + QuoteValue(Seiban)+" and BEDA="+beda);
		}
		/// <summary>
		/// Seiban＋BEDA　より大きなJEdaを戻して＋１
		/// </summary>
		public int GetMaxJEda1(string Seiban, int beda) {
			return GetMaxJEda(Seiban,beda)+1;
		}

		/// <summary>
		/// TeiCode より大きなJEda を戻す
		/// </summary>
		public int GetMaxTeikJEda(string PCode) {
			return GetInt("select max(JEDA) from " + AppStartup.TeikTbl + " where PCODE=" + QuoteValue(PCode));
		}
		/// <summary>
		///標準納品　TecCode より大きなJEda を戻し＋１
		/// </summary>
		public int GetMaxTeikJEda1(string PCode) {
			return GetMaxTeikJEda(PCode) + 1;
		}

		/// <summary>
		/// 発注より大きなIBan を戻して+1
		/// </summary>
		public int GetMaxIBan1(string POrder,int PEda) {
			// IBAN numbers run per POrder/PEda in the IraiTbl table.
			int? voIBan = GetIntEx("select Max(IBAN) from " + AppStartup.IraiTbl + " where PORDER=" + QuoteValue(POrder) + " and PEDA=" + PEda);
			if (voIBan == null) {
				return 0;
			}
			return (int)voIBan + 1;
		}
		/// <summary>
		/// M入荷の大きいNedaを戻す
		/// </summary>
		public int GetMaxNEda(string NNum) {
			int? voNEda = GetIntEx("select max(NEDA) from " + AppStartup.NyukTbl+" where NNUM="+QuoteValue(NNum));
			if (voNEda == null) {
				return 0;
			}
			return (int)voNEda ;
		}
		/// <summary>
		/// M入荷の大きいNedaを戻し+1
		/// </summary>
		public int GetMaxNEda1(string NNum) {
			int? voNEda = GetIntEx("select max(NEDA) from " + AppStartup.NyukTbl + " where NNUM=" + QuoteValue(NNum));
			if (voNEda == null) {
				return 0;
			}
			return (int)voNEda + 1;
		}
		/// <summary>
		/// 支払　PayActのランクを戻す
		/// </summary>
		public int GetMaxBunAPay(string PayOrder, int PayEda) {
			// PayAct BUN values run per PAYORDER/PAYEDA, and 0 is returned when there are none.
			int? voPay = GetIntEx("select max(BUN) from "+AppStartup.PayATbl+" where PAYORDER=" + QuoteValue(PayOrder) + " and PAYEDA=" + PayEda);
			if (voPay == null) {
				return 0;
			}
			return (int)voPay ;
		}
		/// <summary>
		/// 支払　PayActのランクを戻しー＋１
		/// </summary>
		public int GetMaxBunAPay1(string PayOrder, int PayEda) {
			return GetMaxBunAPay(PayOrder, PayEda) + 1;
		}
		/// <summary>
		/// 子品番で展開した場合のトレースキー RID を戻す
		/// </summary>
		public int GetRidForTenkai(string porder,string peda,string bun,string oyaCode,bool SeiTenkai) {
			string voSql;
			// DATANUM ranks the matching trace rows by AKUBU. With SeiTenkai, the
			// jSeikiKubu/jExceptKubu rows rank 0, other values rank 1, and SeikiKubu/ExceptKubu
			// rank 2. The rows are ordered by that rank and then by the keys, and RID is the first
			// selected column.
			if (SeiTenkai) {
				voSql = "select RID,(case when AKUBU in(" + AppGlobals.jSeikiKubu + "," + AppGlobals.jExceptKubu + ") then 0 when AKUBU in(" + AppGlobals.SeikiKubu + "," + AppGlobals.ExceptKubu + ") then 2 else 1 end) as DATANUM from " + AppStartup.TrceTbl + "\r\n" +
					" where " + MakePOrderEBStr(porder, Util.ConvI(peda), Util.ConvI(bun)) + " and OYACODE=" + QuoteValue(oyaCode) +
					"\r\n order by DATANUM,PORDER,PEDA,CODE,BUN,OYACODE";
				return GetInt( voSql);
			} else {
				// Without SeiTenkai the ranking is reversed: SeikiKubu/ExceptKubu rows come first
				// and jSeikiKubu/jExceptKubu rows come last. peda and bun arrive as strings and
				// are turned into ints by Util.ConvI.
				string vaSql = "select RID,(case when AKUBU in(" + AppGlobals.jSeikiKubu + "," + AppGlobals.jExceptKubu + ") then 2 when AKUBU in(" + AppGlobals.SeikiKubu + "," + AppGlobals.ExceptKubu + ") then 0 else 1 end) as DATANUM  from " + AppStartup.TrceTbl + "\r\n" +
					" where " + MakePOrderEBStr(porder, Util.ConvI(peda), Util.ConvI(bun)) + " and OYACODE=" + QuoteValue(oyaCode) +
					"\r\n order by DATANUM,PORDER,PEDA,CODE,BUN,OYACODE";
				return GetInt(vaSql);
			}
		}




		/// <summary>
		/// このBanが次の引当可能な Ban そうでない場合-1
		/// </summary>
		public int NextKBan(string POrder, int PEda, int MyKBan) {
			// The candidate is MyKBan+1. If no slip row uses it, it is returned as it is, even
			// when it lies above every existing KBAN.
			int voBan = MyKBan + 1;
			if (GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " " +
				"where " + MakePOrderEKStr(POrder, PEda, voBan)) >= 1) {
				//↑　存在しているか
				int mv = GetMaxKBan(POrder, PEda); 
				//40 最終日報もここまで
				if (GetDcm("select sum(JITU+JITU0) from "+AppStartup.SActTbl +" where " + MakePOrderEKStr(POrder, PEda, mv)) > 0) {
					// This only runs when the highest KBAN already has SAct actuals greater than
					// 0. It scans from the candidate up to just below that maximum and returns the
					// first unused KBAN. With KBANs 1, 2, 3 and 5 and MyKBan 1, it checks 2 and 3
					// and returns 4.
					for (int kbh = voBan; kbh < mv; kbh++) { 
						if (GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " " +
							"where " + MakePOrderEKStr(POrder, PEda, kbh)) == 0) {
							// ↑途中スキップがあったら、そのスキップ場所をいれてしまう。
							voBan = kbh;
							return voBan;
						}
					}
					// No gap below the maximum means -1. If the actuals sum is not positive, the
					// taken candidate is returned unchanged.
					voBan = -1;
				}
			}
			return voBan;
		}

		/// <summary>
		/// このBANがPrevKBanの引当可能なBAN　そうでない場合は-1
		/// </summary>
		public int PrevKBan(string POrder, int PEda, int MyKBan) {
			// The candidate is MyKBan-1 and is returned when unused. For MyKBan 1 this is 0, which
			// is returned whenever no row uses KBAN 0.
			int voBan = MyKBan - 1;
			if (GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " " +
				"where " + MakePOrderEKStr(POrder, PEda, voBan)) >= 1) {
				// This scans down to 1 for the first unused KBAN. With KBANs 1, 3 and 4 and MyKBan
				// 5, it checks 3, then finds 2 free and returns 2.
				for (int i = voBan - 1; i > 0; i--) { 
					if ( GetInt("select count(PORDER) from " + AppStartup.SlipTbl + " " +
						"where " + MakePOrderEKStr(POrder, PEda, i)) == 0) {
						voBan = i;
						return voBan;
					}
				}
				// If there is no gap below, it falls back to searching upward. When that also
				// gives -1, Err.Exit is called with a translated message, and -1 is what comes
				// back on that path.
				voBan = NextKBan(POrder, PEda, MyKBan);
				if (voBan < 0) {
					AppStartup.Err.Exit(MessageTranslator.TransMsg(30028));
				}
			}
		   return voBan; 
		}

		/// <summary>
		/// 終了済みならエラーアボート
		/// </summary>
		public void ChkSeibanFinished(string Seiban,int BEda) { 
			// A non-empty FDATE on the seiban row counts as finished and stops the program through
			// Err.Exit. An empty Seiban skips the check.
			if ( TextExtensions.isNotNull(Seiban) && TextExtensions.isNotNull( GetStr("select FDATE from " + AppStartup.SeibTbl + " where " + MakeSeibEStr(Seiban, BEda)))) {
				AppStartup.Err.Exit(MessageTranslator.TransMsg(34904));
			}
		}
		/// <summary>
		/// 終了済みならaka
		/// </summary>
		public bool IsGntSeibanFinished(string Seiban, int BEda) {
			bool voRes = false;
			if (TextExtensions.isNotNull(Seiban)) { 
				// This is the same FDATE test as ChkSeibanFinished, but it reports the result as a
				// bool instead of stopping, and an empty Seiban gives false.
				voRes = TextExtensions.isNotNull(GetStr("select FDATE from " + AppStartup.SeibTbl + " where " + MakeSeibEStr(Seiban, BEda)));
			}
			return voRes;
		}
		/// <summary>
		/// 部署列 kubun 表に部署番号に対応するAKUBU = 部署一覧のAKUBU を作る
		/// </summary>
		public string MakeKubu(string kubun, string betumei = "") {
			string voRes = "";
			string voAnd;
			if ( TextExtensions.isNotNull(betumei)) {
				// Unlike the betu handling above, a dot is always appended here, so betumei should
				// be passed without one.
				voAnd = betumei + ".";
			} else {
				voAnd = "";
			}
			int ct = Util.GetItemsCount(kubun);
			// Util.CutStr is called with kubun by ref once per item. The loop handles all but the
			// last item, and the final equality closes the parentheses. For three items a, b and c
			// with alias t, the result is "(t.AKUBU=QuoteValue(a) or t.AKUBU=QuoteValue(b) or
			// t.AKUBU=QuoteValue(c))".
			for (int i = 1; i < ct; i++) {
				voRes += voAnd + "AKUBU=" + QuoteValue(Util.CutStr(ref kubun)) + " or ";
			}
			voRes = "(" + voRes + voAnd + "AKUBU=" + QuoteValue(Util.CutStr(ref kubun)) + ")";
			return voRes;
		}
		public string MakeNotKubu(string kubun, string betumei) { 
			string voRes = "";
			string voAnd;
			if ( TextExtensions.isNotNull(betumei)) {
				voAnd = betumei + ".";
			} else {
				voAnd = "";
			}
			int ct = Util.GetItemsCount(kubun);
			for (int i = 1; i < ct; i++) {
				// The items are joined with "and" through NotEqOrNull, so a row passes only when
				// its AKUBU passes the not-equal test for every listed item.
				voRes += AppStartup.LedgerDb.NotEqOrNull(voAnd + "AKUBU", QuoteValue(Util.CutStr(ref kubun)) )+ " and ";
			}
			voRes = "("+voRes+ AppStartup.LedgerDb.NotEqOrNull( voAnd + "AKUBU", QuoteValue(Util.CutStr(ref kubun)) )+")";
			return voRes;
		}
		/// <summary>
		/// 部署列 kubun 補助部署に対応するAKUBU = 部署一覧のAKUBU2 を作る
		/// </summary>
		public string MakeKubuHojyo(string kubun, string betumei) {
			string voRes = "";
			string voAnd;
			if ( TextExtensions.isNotNull(betumei)) {
				voAnd = betumei + ".";
			} else {
				voAnd = "";
			}
			int ct = Util.GetItemsCount(kubun);
			// This loop covers every item, using <= ct, so each equality is followed by " or ".
			// The IsNull(…, false) condition on AKUBU2 is the last alternative.
			for (int i = 1; i <= ct; i++) {
				voRes += voAnd + "AKUBU2=" + QuoteValue(Util.CutStr(ref kubun)) + " or ";
			}
			voRes = "(" + voRes + IsNull( voAnd + "AKUBU2",false) + ")";
			return voRes;
		}
		public string MakeNotKubuHojyo(string kubun, string betumei = "") {
			string voRes = "";
			string voAnd;
			if ( TextExtensions.isNotNull(betumei)) {
				voAnd = betumei + ".";
			} else {
				voAnd = "";
			}
			// An empty kubun leaves voRes empty, so the caller gets no condition at all.
			if ( TextExtensions.isNotNull(kubun)) {
				int ct = Util.GetItemsCount(kubun);
				for (int i = 1; i < ct; i++) {
					voRes += AppStartup.LedgerDb.NotEqOrNull(voAnd + "AKUBU2", QuoteValue(Util.CutStr(ref kubun)) )+ " and ";
				}
			    voRes = "("+voRes+ AppStartup.LedgerDb.NotEqOrNull(voAnd + "AKUBU2", QuoteValue(Util.CutStr(ref kubun)) )+")";

				// The AND-joined exclusions are combined with the IsNull(…, false) condition on
				// AKUBU2 through OrPlus, inside one more pair of parentheses.
				voRes = "("+IsNull( voAnd + "AKUBU2",false) + OrPlus( voRes)+")";
			}
			return voRes;
		}
	}
}

/*
 * Holds one allocation row: current key and usage values plus a second set of values prefixed Org,
 * which serve as match keys. Rows are collected in static lists shared by every instance and every
 * caller, so changes through one instance are seen everywhere. Contains and MentPrtsCls look up
 * rows in MentHikiList by OrgCode, OrgKCode and the instance's own KeyBranch; MentPrtsCls then
 * overwrites the matched rows with the instance's current values. ExistsMentData reports whether
 * any listed row is flagged. MentHikiMsg runs a pending-work check and a confirmation dialog,
 * logging only when both pass.
 */
using System.Collections.Generic;

using AlneNix;

namespace AlneNix {
	/// <summary>移管情報</summary>
	public class AllocationLine {

		#region プロパティ

		/// <summary>対象／対象外</summary>
		private bool teki;
		/// <summary>対象／対象外</summary>
		public bool Teki {
			// ExistsMentData reads this flag; a single row with it set makes that method return
			// true.
			get {return this.teki;}
			set {this.teki = value;}
		}

		/// <summary>実行モード</summary>
		private THenkouMode mode;
		/// <summary>実行モード</summary>
		public THenkouMode Mode {
			get { return mode; }
			set { mode = value; }
		}

		/// <summary>品番</summary>
		private string code;
		/// <summary>品番</summary>
		public string Code {
			get { return code; }
			set { code = value; }
		}

		/// <summary>版</summary>
		private string revision;
		/// <summary>版</summary>
		public string Revision {
			get { return revision; }
			set { revision = value; }
		}

		/// <summary>工程名</summary>
		private string kCode;
		/// <summary>工程名</summary>
		public string KCode {
			get { return kCode; }
			set { kCode = value; }
		}

		/// <summary>工程名枝番</summary>
		private int keyBranch;
		/// <summary>工程名枝番</summary>
		public int KeyBranch {
			get { return keyBranch; }
			set { keyBranch = value; }
		}

		/// <summary>部門</summary>
		private string bumo;
		/// <summary>部門</summary>
		public string Bumo {
			get { return bumo; }
			set { bumo = value; }
		}

		/// <summary>ｵﾌﾟｼｮﾝ</summary>
		private string opt;
		/// <summary>ｵﾌﾟｼｮﾝ</summary>
		public string Opt {
			get { return opt; }
			set { opt = value; }
		}

		/// <summary>使用個数</summary>
		private decimal usageAmount;
		/// <summary>使用個数</summary>
		public decimal UsageAmount {
			get { return usageAmount; }
			set { usageAmount = value; }
		}

		/// <summary>使用量(前工程)</summary>
		private decimal usageAmountWhole;
		/// <summary>使用量(前工程)</summary>
		public decimal UsageAmountWhole {
			get { return usageAmountWhole; }
			set { usageAmountWhole = value; }
		}

		/// <summary>使用量(現工程)</summary>
		private decimal usageAmountFraction;
		/// <summary>使用量(現工程)</summary>
		public decimal UsageAmountFraction {
			get { return usageAmountFraction; }
			set { usageAmountFraction = value; }
		}

		/// <summary>開始日付</summary>
		private string sDate;
		/// <summary>開始日付</summary>
		public string SDate {
			get { return sDate; }
			set { sDate = value; }
		}

		/// <summary>終了日付</summary>
		private string eDate;
		/// <summary>終了日付</summary>
		public string EDate {
			get { return eDate; }
			set { eDate = value; }
		}

		/// <summary>親の全工程Noの管理No</summary>
		private int noKanri;
		/// <summary>親の全工程Noの管理No</summary>
		public int NoKanri {
			get { return noKanri; }
			set { noKanri = value; }
		}

		/// <summary>使用原単位(計量時)</summary>
		private string orgCode;
		/// <summary>使用原単位(計量時)</summary>
		public string OrgCode {
			// Of the Org values, only OrgCode and OrgKCode are read in the methods shown. They are
			// paired with the current KeyBranch, not an Org branch, to identify rows.
			get { return orgCode; }
			set { orgCode = value; }
		}

		/// <summary>工程名(計量時)</summary>
		private string orgKCode;
		/// <summary>工程名(計量時)</summary>
		public string OrgKCode {
			get { return orgKCode; }
			set { orgKCode = value; }
		}

		/// <summary>版(計量時)</summary>
		private string orgRev;
		/// <summary>版(計量時)</summary>
		public string OrgRev {
			get { return orgRev; }
			set { orgRev = value; }
		}

		/// <summary>部門(計量時)</summary>
		private string orgBumo;
		/// <summary>部門(計量時)</summary>
		public string OrgBumo {
			get { return orgBumo; }
			set { orgBumo = value; }
		}

		/// <summary>ｵﾌﾟｼｮﾝ(計量時)</summary>
		private string orgOpt;
		/// <summary>ｵﾌﾟｼｮﾝ(計量時)</summary>
		public string OrgOpt {
			get { return orgOpt; }
			set { orgOpt = value; }
		}

		/// <summary>開始日付(計量時)</summary>
		private string orgSDate;
		/// <summary>開始日付(計量時)</summary>
		public string OrgSDate {
			get { return orgSDate; }
			set { orgSDate = value; }
		}

		/// <summary>終了日付(計量時)</summary>
		private string orgEDate;
		/// <summary>終了日付(計量時)</summary>
		public string OrgEDate {
			get { return this.orgEDate; }
			set { this.orgEDate = value; }
		}

		/// <summary>親の全工程Noの管理No(計量時)</summary>
		private int orgNoKanri;
		/// <summary>親の全工程Noの管理No(計量時)</summary>
		public int OrgNoKanri {
			get { return this.orgNoKanri; }
			set { this.orgNoKanri = value; }
		}

		/// <summary>工程情報用</summary>
		public static List<AllocationLine> MentHikiList = new List<AllocationLine>();

		/// <summary>メニュー用</summary>
		public static List<AllocationLine> MentHikiListForMenu = new List<AllocationLine>();
                        
		#endregion

		#region メソッド
		/// <summary>
		/// リストに含まれているか
		/// </summary>
		/// <returns></returns>
		public bool Contains() {
			// Linear scan that stops at the first row matching all three keys; an empty list gives
			// false. String == compares by value, and two null codes count as equal.
			foreach (AllocationLine line in AllocationLine.MentHikiList) {
				if ((line.Code == this.OrgCode && line.KCode == this.OrgKCode && line.KeyBranch == this.KeyBranch)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 計量切換え用
		/// </summary>
		public void MentPrtsCls() {
			// Every matching row is updated, not just the first, and Teki, Mode and the rows' own
			// Org values are left as they were. Example: a row with Code "A", KCode "K1",
			// KeyBranch 2, and this instance with OrgCode "A", OrgKCode "K1", KeyBranch 2, Code
			// "B". The row becomes Code "B", so a later Contains with the same Org keys no longer
			// finds it.
			for (int index = 0; index < AllocationLine.MentHikiList.Count; index++) {
				if (AllocationLine.MentHikiList[index].Code == this.OrgCode && AllocationLine.MentHikiList[index].KCode == this.OrgKCode && AllocationLine.MentHikiList[index].KeyBranch == this.KeyBranch) {
					AllocationLine.MentHikiList[index].Code = this.Code;
					AllocationLine.MentHikiList[index].KCode = this.KCode;
					AllocationLine.MentHikiList[index].Revision = this.Revision;
					AllocationLine.MentHikiList[index].Bumo = this.Bumo;
					AllocationLine.MentHikiList[index].Opt = this.Opt;
					AllocationLine.MentHikiList[index].UsageAmount = this.UsageAmount;
					AllocationLine.MentHikiList[index].UsageAmountWhole = this.UsageAmountWhole;
					AllocationLine.MentHikiList[index].UsageAmountFraction = this.UsageAmountFraction;
					AllocationLine.MentHikiList[index].SDate = this.SDate;
					AllocationLine.MentHikiList[index].EDate = this.EDate;
					AllocationLine.MentHikiList[index].NoKanri = this.NoKanri;
				}
			}

		}

		/// <summary>
		/// 工程情報の移管フラグが一つでも立っているときはtrueを返す
		/// </summary>
		/// <returns></returns>
		public static bool ExistsMentData() {
			// Returns at the first flagged row; an empty list, or one with no flagged rows, gives
			// false.
			foreach (AllocationLine line in AllocationLine.MentHikiList) {
				if (line.Teki == true) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 移管情報データを計量情報に展開
		/// </summary>
		/// <returns>
		/// true  : 異常終了
		/// false : 正常終了
		/// </returns>
		public static bool MentHikiMsg() {
			bool rtn = false;
			AccountingFormatter dpSei = new AccountingFormatter(AppStartup.Network);
			// When the check reports pending work, the method returns true at once, with no dialog
			// and no log entry.
			if (dpSei.HikiTochuuAri(1)) {
				rtn = true;
				goto func_exit;
			}

			string msgSyoru;
			// The two flags give four cases. Both true add no extra line. Both false, only the
			// first true and only the second true each add a different translated message line.
			if (AppStartup.Network.CanRemakeHikiOnLinkSlip && AppStartup.Network.CanRemakeHikiOnSeiban24) {
				msgSyoru = "";
			} else if (!AppStartup.Network.CanRemakeHikiOnLinkSlip && !AppStartup.Network.CanRemakeHikiOnSeiban24) {
				msgSyoru = "\r\n" + MessageTranslator.TransMsg(35056);
			} else if (AppStartup.Network.CanRemakeHikiOnLinkSlip) {
				msgSyoru = "\r\n" + MessageTranslator.TransMsg(35057);
			} else {
				msgSyoru = "\r\n" + MessageTranslator.TransMsg(45850);
			}

			string msgRireki;
			// When the Rireki option is on, one more message line is appended after the
			// flag-dependent line.
			if (AppStartup.Opt.Rireki) {
				msgRireki = "\r\n" + MessageTranslator.TransMsg(35059);
			} else {
				msgRireki = "";
			}

			// msgSyoru and msgRireki already start with a line break, so a non-empty msgSyoru
			// follows the main text after a blank line. If the user declines, true is returned and
			// nothing is logged.
			if (!AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(12903) + "\r\n" +msgSyoru + msgRireki, null)) {
				rtn = true;
				goto func_exit;
			}
			// Reached only after the user confirms, so the log entry records a confirmed run and
			// the method returns false.
			AppStartup.Log.Write(0, MessageTranslator.TransMsg(19943), true);

		// Single exit point. rtn stays false only when both the pending check and the dialog pass.
		func_exit:
			return rtn;
		}
		#endregion

	}
}

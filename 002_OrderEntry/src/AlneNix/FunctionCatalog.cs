/*
 * Builds and holds the program's catalog of functions. Each public FuncItem field is one menu,
 * setting, function, search-form, output or option node, and the catalog wires these nodes into a
 * tree. The constructor only names each item after its field. MakeFunctionList must then run
 * BuildFuncList, which re-registers every item under its uppercased field name, gives each item a
 * parent and translated text, configures the options and appends user-defined forms. After that it
 * loads stored items and roles, or builds default roles, and SetAllChildren links each item to its
 * parent and ancestors. Lookups go through the sorted name index or AllFuncList, and the Write
 * methods store items and roles back.
 */
namespace AlneNix {
	/// <summary>
	/// 機能リスト1.0
	/// </summary>
	public class FunctionCatalog {
		/// <summary>機能リスト</summary>
		public const string cFunc = "FUNCTIONS";
		/// <summary>役割リスト</summary>
		public const string cRole = "ROLES";
		/// <summary>読み取り専用</summary>
		public const string cRO = "R";
		/// <summary>読み書き権限あり</summary>
		public const string cRW = "W";
		/// <summary>読み取り権限なし</summary>
		public const string cNO = "N";
		private const bool cEnabled = true;

		///<summary>機能ボタンのクラスリスト（業務）と種類</summary>
		public System.Collections.Generic.List<FuncItem> GyoumuFuncList {
			// The list is filled on the first read only, with the eleven top-level business
			// branches from fcN_Teikei to fcN_Srvc. Later reads return the same list instance, so
			// changes a caller makes to it persist. If a caller empties it, the next read fills it
			// again. The entries are the catalog's own field objects, so the parents and texts
			// that BuildFuncList gives them later show through this list without a refill.
			get {
				if (gyoumuFuncs.Count == 0) {
					gyoumuFuncs.AddRange(new FuncItem[] {
					fcN_Teikei, fcN_Plan, fcN_Mate, fcN_Act, fcN_Sales, 
					fcN_Shukka, fcN_Cost, fcN_Master, fcN_KanriD, fcN_Ment,
					fcN_Srvc
				});
				}
				return gyoumuFuncs;
			}
		}
		

		/// <summary>機能ボタンのクラスリスト（非表示機能）と種類</summary>
		public System.Collections.Generic.List<FuncItem> NoDispFuncList {
			// Filled lazily in the same way as GyoumuFuncList, here with twelve nodes: the system,
			// database, settings and user branches, fcNoSet, fcN_Cmpny, and the special operations
			// fcXSQL, fcHenkan, fcSecretCommand and fcMsgSWFukkatu. The entries are the same
			// objects as the fields, so BuildFuncList's later setup is visible through the list.
			get {
				if (noDispFuncs.Count == 0) {
					noDispFuncs.AddRange(new FuncItem[] {
					fcS_Sys, fcDatabase, fcSettei, fcNoSet, fcN_Settei,
					fcN_Cmpny, fcXSQL, fcHenkan, fcSecretCommand, fcMsgSWFukkatu, fcS_User, fcSecurity
				});
				}
				return noDispFuncs;
			}
		}

		/// <summary>
		/// Turns each row of the user form table into a FuncItem and registers it beside the
		/// catalog's own fields, flagged with IsUserForm. Parents are resolved through GetTFunc, so
		/// this method depends on the name index that ClearFuncList fills. BuildFuncList satisfies
		/// that order by calling this method last. A row whose Container is not an existing key,
		/// for example a lowercase field name, gets a null parent, and SetAllChildren later reports
		/// it by name.
		/// </summary>
		public void MakeUserFormFuncList() {
			// The dictionary holds the whole batch until all rows are read. A repeated FORMNAME
			// makes Add throw before any item of the batch reaches AllFuncList or the name index,
			// and the exception stops the rest of the load.
			System.Collections.Generic.Dictionary<string, FuncItem> funcDic = new System.Collections.Generic.Dictionary<string, FuncItem>();

			DataRowEditor bu = new DataRowEditor();
			// When GetSQL returns false there are no rows and nothing is added. When it returns
			// true the first row is already current, so the loop is do/while and moves on with
			// Next at its end.
			if (bu.GetSQL("select * from " + AppStartup.EFrmTbl + " order by FORMNAME")) {
				do {
					FuncItem cls = new FuncItem();
					cls.Name = bu.FormName;
					// FormType 0 sets IsMenuItem and 1 sets IsSearchFrm. Any other value leaves
					// both flags false, and such a row later goes down the same MakeFunc branch as
					// a search form.
					cls.IsMenuItem = bu.FormType == 0;
					cls.IsSearchFrm = bu.FormType == 1;
					cls.Text = bu.FormTitle;
					cls.IsUserForm = true;

					funcDic.Add(cls.Name, cls);

					// Only catalog fields can be found here, because user forms are added to funcs
					// after this loop. One user form therefore cannot serve as the Container of
					// another. Example: a Container of FCN_MASTER resolves to fcN_Master, while
					// fcN_Master resolves to null.
					cls.ParentFunc = GetTFunc(bu.Container);
				} while (bu.Next());
			}

			// Each form is appended to AllFuncList and indexed under its FORMNAME. SortedList.Add
			// throws if that name is already a key. For example, a form named FCN_PLAN would clash
			// with the uppercased catalog field of that name.
			foreach (var kvp in funcDic) {
				AllFuncList.Add(kvp.Value);
				funcs.Add(kvp.Key, kvp.Value);

				// Menu forms go to SetMenu with the parent found above, their title and false. All
				// other rows, search forms included, go to MakeFunc with the title, an empty
				// string and two nulls.
				if (kvp.Value.IsMenuItem) {
					kvp.Value.SetMenu(kvp.Value.ParentFunc, kvp.Value.Text, false);
				}
				else {
					kvp.Value.MakeFunc(kvp.Value.Text, "", null, null);
				}
			}
		}

		/// <summary>
		/// These three references are copied from AppStartup when the catalog is constructed,
		/// because field initializers run before the constructor body. The catalog keeps using the
		/// objects that existed at that moment. ledgerDb supplies QuoteValue and SQL.StrToInt for
		/// the queries this class builds, although NotEqOrNull is called on AppStartup.LedgerDb
		/// directly.
		/// </summary>
		private AppUtilities util = AppStartup.Ui;
		private ContStore contStore = AppStartup.ClientDb;
		private InventoryCalculator ledgerDb = AppStartup.LedgerDb;
		///<summary>全機能のリスト</summary>
		public System.Collections.Generic.List<FuncItem> AllFuncList = new System.Collections.Generic.List<FuncItem>();
		///<summary>プログラム内のボタン一覧</summary>
		public System.Collections.Generic.List<FuncItem> MenuList = new System.Collections.Generic.List<FuncItem>();
		/// <summary>
		/// Backing store for GyoumuFuncList; it is filled only by that getter.
		/// </summary>
		private System.Collections.Generic.List<FuncItem> gyoumuFuncs = new System.Collections.Generic.List<FuncItem>();
		/// <summary>
		/// Backing store for NoDispFuncList; it is filled only by that getter.
		/// </summary>
		private System.Collections.Generic.List<FuncItem> noDispFuncs = new System.Collections.Generic.List<FuncItem>();
		/// <summary>
		/// Name index behind GetTFunc. ClearFuncList fills it with every public FuncItem field
		/// except fcClose, keyed by the uppercased field name. MakeUserFormFuncList adds user forms
		/// under their FORMNAME. Keys must be unique, since Add throws on a repeat. The index stays
		/// empty until BuildFuncList runs, so GetTFunc finds nothing right after construction.
		/// </summary>
		private System.Collections.Generic.SortedList<string, FuncItem> funcs = new System.Collections.Generic.SortedList<string, FuncItem>();
		///<summary>技術上ストリングのTFunc名の検索用List</summary>
		public System.Collections.Generic.List<Role> AllRoleList = new System.Collections.Generic.List<Role>();
		///<summary>マイボタンのTFunc.Nameのリストのみ</summary>			
		public System.Collections.Generic.List<FuncItem> MyBtnList = new System.Collections.Generic.List<FuncItem>();
		/// <summary>
		/// Top of the item tree. BuildFuncList gives it a null parent and the system name as its
		/// text. ReadFuncs never loads stored values into it, and SetAllChildren accepts its
		/// missing parent without a warning.
		/// </summary>
		public FuncItem fcRoot = new FuncItem();
		/// <summary>
		/// Separate root for options. SetOptions gives it its own AddOpt call with a translated
		/// name. Like fcRoot, it may have no parent without SetAllChildren reporting it.
		/// </summary>
		public FuncItem fcOptRoot = new FuncItem();
		/// <summary>
		/// Hidden settings branch under fcRoot. Its text is the fixed key
		/// Settei_ni_hyouji_shinai_Settei rather than a message-table entry, so it reads the same
		/// in every language. The write-log settings hang below it, and NoDispFuncList includes it.
		/// </summary>
		public FuncItem fcNoSet = new FuncItem();
		/// <summary>
		/// Gets no parent or text in BuildFuncList and is kept out of AllFuncList and the name
		/// index. ReadMyButton uses it as the fallback button. After ClearFuncList its Name is
		/// FCCLOSE, which is the token stored in and matched against the saved button string.
		/// </summary>
		public FuncItem fcClose = new FuncItem();

		/// <summary>
		/// Top-level branch under fcRoot and the first entry of GyoumuFuncList. The fcE...,
		/// envTeik..., envText... and fcTxtReadWriteSystemTables items hang below it. The
		/// envTashaSys_... items sit under fcETranTxtWrite and the envTeikTran... items under
		/// envTeikTranOpt.
		/// </summary>
		public FuncItem fcN_Teikei = new FuncItem();

		public FuncItem fcETeik = new FuncItem();
		public FuncItem fcTeikUserProc = new FuncItem();
		public FuncItem envTeikUserSql = new FuncItem();
		public FuncItem envAutoExec = new FuncItem();
		public FuncItem fcETranRead = new FuncItem();
		public FuncItem fcETranWrite = new FuncItem();
		public FuncItem envTeikTranOpt = new FuncItem();
		public FuncItem envTeikTranBoth = new FuncItem();
		public FuncItem envTeikTranRead = new FuncItem();
		public FuncItem envTeikTranWrite = new FuncItem();
		public FuncItem envTextTran_Set = new FuncItem();
		public FuncItem envTeikText = new FuncItem();
		public FuncItem envTextFile_Dousa = new FuncItem();
		public FuncItem envTextFile_Set = new FuncItem();
		public FuncItem fcETranTxtRead = new FuncItem();
		public FuncItem fcETranTxtWrite = new FuncItem();
		public FuncItem envTashaSys_Commons = new FuncItem();
		public FuncItem envTashaSys_Kaik = new FuncItem();
		public FuncItem envTashaSys_Urik = new FuncItem();
		public FuncItem envTashaSys_Pay = new FuncItem();
		public FuncItem envTashaSys_Nyuk = new FuncItem();
		public FuncItem fcTxtReadWriteSystemTables = new FuncItem();
		public FuncItem fcETxtRead = new FuncItem();
		public FuncItem fcETxtWrite = new FuncItem();
		/// <summary>
		/// Top-level planning branch. BuildFuncList places fcPSeik down to fcPChng below it.
		/// Several of these items are passed OptSeiban, OptProj, OptBumoGant, OptDelv or OptDaitai.
		/// </summary>
		public FuncItem fcN_Plan = new FuncItem();
		public FuncItem fcPSeik = new FuncItem();
		public FuncItem envSeik_Hyouji = new FuncItem();
		public FuncItem fcFMRP = new FuncItem();
		public FuncItem envFMRP_FMRP = new FuncItem();
		public FuncItem envFMRP_Jrnl = new FuncItem();
		public FuncItem envFMRP_Betu = new FuncItem();
		public FuncItem envFMRP_Flat = new FuncItem();
		public FuncItem envFMRP_Par = new FuncItem();
		public FuncItem envFMRP_Set = new FuncItem();
		public FuncItem envFMRP_Rireki = new FuncItem();
		public FuncItem envSeik_Naiji = new FuncItem();
		public FuncItem fcXJrnlVw = new FuncItem();
		public FuncItem fcDateChange = new FuncItem();
		public FuncItem fcPMfct = new FuncItem();
		public FuncItem fcPSeib = new FuncItem();
		public FuncItem fcSeibanTenkai = new FuncItem();
		public FuncItem envSeib = new FuncItem();
		public FuncItem envSeib_Orders = new FuncItem();
		public FuncItem fcProje = new FuncItem();
		public FuncItem envProje = new FuncItem();
		public FuncItem fcPBumo = new FuncItem();
		public FuncItem fcPBumoCanWrite = new FuncItem();
		public FuncItem envPBumo = new FuncItem();
		public FuncItem envKakutei = new FuncItem();
		public FuncItem envKakutei_Shori = new FuncItem();
		public FuncItem fcPInpt = new FuncItem();
		public FuncItem envPInpt_Henkou = new FuncItem();
		public FuncItem fcPInptH = new FuncItem();
		public FuncItem envPInptH_Shori = new FuncItem();
		public FuncItem fcPGntCrt = new FuncItem();
		public FuncItem envPGntCrt = new FuncItem();
		public FuncItem fcPDelv = new FuncItem();
		public FuncItem envPDelv = new FuncItem();
		public FuncItem OutPutDataPlan = new FuncItem();
		/// <summary>
		/// Menu under fcN_Plan that is passed OptDaitai and false. It is the last item
		/// BuildFuncList sets up in this branch.
		/// </summary>
		public FuncItem fcPChng = new FuncItem();
		///<summary>内容回避/伝票処理 </summary>
		public FuncItem fcPApprove = new FuncItem();
		///<summary>内容回避権限1 </summary>
		public FuncItem fcApproveAuthority1 = new FuncItem();
		///<summary>内容回避権限2 </summary>
		public FuncItem fcApproveAuthority2 = new FuncItem();
		///<summary>内容回避権限3 </summary>
		public FuncItem fcApproveAuthority3 = new FuncItem();
		public FuncItem envAInputM = new FuncItem();
		public FuncItem envAInputM_Shori = new FuncItem();
		public FuncItem envApprove = new FuncItem();
		public FuncItem fcPrinMate = new FuncItem();
		public FuncItem fcPrinM_Sagy = new FuncItem();
		public FuncItem fcPrinM_Hatu = new FuncItem();
		public FuncItem fcPrinM_Gai = new FuncItem();
		public FuncItem fcPrinM_Shikyu = new FuncItem();
		public FuncItem fcPrinM_Honjitu = new FuncItem();
		/// <summary>
		/// Top-level branch for the approval, print, input and request menus from fcPApprove to
		/// fcAPay. Only fcPApprove's group, fcWHost's group and fcDaitai_Shizai's parent chain
		/// differ from simple menu-under-branch placement.
		/// </summary>
		public FuncItem fcN_Mate = new FuncItem();
		public FuncItem fcAInptM = new FuncItem();
		public FuncItem fcAInptK = new FuncItem();
		public FuncItem fcAInptM_J = new FuncItem();
		public FuncItem fcAInptM_M = new FuncItem();
		public FuncItem fcAInptM_K = new FuncItem();
		public FuncItem fcAInptM_N = new FuncItem();
		public FuncItem fcAInptM_L = new FuncItem();
		public FuncItem fcAInptM_I = new FuncItem();
		public FuncItem fcAInptM_F = new FuncItem();
		public FuncItem fcAInptM_T = new FuncItem();
		public FuncItem fcAInptM_G = new FuncItem();
		public FuncItem fcAInptM_B = new FuncItem();
		public FuncItem fcAInptM_Z = new FuncItem();
		public FuncItem fcAInptM_Q = new FuncItem();
		public FuncItem fcAInptM_U = new FuncItem();
		public FuncItem fcAInptM_D = new FuncItem();
		public FuncItem fcAInptM_Sagy = new FuncItem();
		public FuncItem fcAInptM_Hatu = new FuncItem();
		public FuncItem fcAInptM_Gai = new FuncItem();
		public FuncItem fcAInptM_Shikyu = new FuncItem();
		public FuncItem envAInptM = new FuncItem();
		public FuncItem fcAInptM_Modi = new FuncItem();
		public FuncItem fcAInptK_J = new FuncItem();
		public FuncItem fcAInptK_M = new FuncItem();
		public FuncItem fcAInptK_K = new FuncItem();
		public FuncItem fcAInptK_N = new FuncItem();
		public FuncItem fcAInptK_L = new FuncItem();
		public FuncItem fcAInptK_I = new FuncItem();
		public FuncItem fcAInptK_F = new FuncItem();
		public FuncItem fcAInptK_T = new FuncItem();
		public FuncItem fcAInptK_G = new FuncItem();
		public FuncItem fcAInptK_B = new FuncItem();
		public FuncItem fcAInptK_Z = new FuncItem();
		public FuncItem fcAInptK_Q = new FuncItem();
		public FuncItem fcAInptK_U = new FuncItem();
		public FuncItem fcAInptK_D = new FuncItem();
		public FuncItem fcAInptK_Sagy = new FuncItem();
		public FuncItem fcAInptK_Hatu = new FuncItem();
		public FuncItem fcAInptK_Gai = new FuncItem();
		public FuncItem fcAInptK_Shikyu = new FuncItem();
		/// <summary>
		/// Hangs under the setting envAInptM, not under the menu fcAInptM, and unlike fcDaitai and
		/// fcDaitaiH it is passed no option.
		/// </summary>
		public FuncItem fcDaitai_Shizai = new FuncItem();
		public FuncItem fcPrinMateJitu = new FuncItem();
		public FuncItem fcPrinMateJitu_Sagy = new FuncItem();
		public FuncItem fcPrinMateJitu_Hatu = new FuncItem();
		public FuncItem fcPrinMateJitu_Gai = new FuncItem();
		public FuncItem fcPrinMateJitu_Shikyu = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuM = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuK = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuJ = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuL = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuI = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuN = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuZ = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuF = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuT = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuB = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuG = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuD = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuQ = new FuncItem();
		public FuncItem fcPrinMateJitu_AkubuU = new FuncItem();
		public FuncItem fcQIrai = new FuncItem();
		public FuncItem OutPutDataMate = new FuncItem();
		public FuncItem envQIrai = new FuncItem();
		public FuncItem fcWHost = new FuncItem();
		public FuncItem envWHost = new FuncItem();

		/// <summary>
		/// fcPPay and fcAPay are menus under fcN_Mate created with true. Together with fcMPay,
		/// fcJSkyu and fcJNyuk they appear in most default role arrays, in the first array only for
		/// the two Keiri roles.
		/// </summary>
		public FuncItem fcPPay = new FuncItem();
		public FuncItem fcAPay = new FuncItem();

		/// <summary>
		/// Top-level branch whose subtree runs from fcPrinSagy to OutPutDataAct in BuildFuncList.
		/// It holds the fcAInpt..., fcPrinS..., fcPrinSagyJitu..., fcAInptH... and fcASing...
		/// groups.
		/// </summary>
		public FuncItem fcN_Act = new FuncItem();
		public FuncItem fcPrinSagy = new FuncItem();
		public FuncItem fcPrinS_Sagy = new FuncItem();
		public FuncItem fcPrinS_Hatu = new FuncItem();
		public FuncItem fcPrinS_Gai = new FuncItem();
		public FuncItem fcPrinS_Shikyu = new FuncItem();
		public FuncItem fcPrinS_Honjitu = new FuncItem();
		public FuncItem fcPrinSagy_Shori = new FuncItem();
		public FuncItem fcAInpt = new FuncItem();
		public FuncItem fcAInpt_J = new FuncItem();
		public FuncItem fcAInpt_M = new FuncItem();
		public FuncItem fcAInpt_K = new FuncItem();
		public FuncItem fcAInpt_N = new FuncItem();
		public FuncItem fcAInpt_L = new FuncItem();
		public FuncItem fcAInpt_I = new FuncItem();
		public FuncItem fcAInpt_F = new FuncItem();
		public FuncItem fcAInpt_T = new FuncItem();
		public FuncItem fcAInpt_G = new FuncItem();
		public FuncItem fcAInpt_B = new FuncItem();
		public FuncItem fcAInpt_Z = new FuncItem();
		public FuncItem fcAInpt_Q = new FuncItem();
		public FuncItem fcAInpt_U = new FuncItem();
		public FuncItem fcAInpt_D = new FuncItem();
		public FuncItem fcAInpt_Sagy = new FuncItem();
		public FuncItem fcAInpt_Hatu = new FuncItem();
		public FuncItem fcAInpt_Gai = new FuncItem();
		public FuncItem fcAInpt_Shikyu = new FuncItem();
		public FuncItem envAInput = new FuncItem();
		public FuncItem fcAInpt_Modi = new FuncItem();
		public FuncItem envAInput_Shori = new FuncItem();
		public FuncItem envAInput_Num = new FuncItem();
		public FuncItem envAInput_HAct = new FuncItem();
		public FuncItem envAInput_Excpt = new FuncItem();
		public FuncItem envAInput_KAct = new FuncItem();
		public FuncItem envAInput_PAct = new FuncItem();
		/// <summary>
		/// Attached directly to the menu fcAInpt with the two-argument SetFunc, while fcAInpt_Modi
		/// and fcDaitai hang under the setting envAInput.
		/// </summary>
		public FuncItem fcRevCheck = new FuncItem();
		public FuncItem fcDaitai = new FuncItem();
		public FuncItem fcPrinSagyJitu = new FuncItem();
		public FuncItem fcPrinSagyJitu_Sagy = new FuncItem();
		public FuncItem fcPrinSagyJitu_Hatu = new FuncItem();
		public FuncItem fcPrinSagyJitu_Gai = new FuncItem();
		public FuncItem fcPrinSagyJitu_Shikyu = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuM = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuK = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuJ = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuL = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuI = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuN = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuZ = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuF = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuT = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuB = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuG = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuD = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuQ = new FuncItem();
		public FuncItem fcPrinSagyJitu_AkubuU = new FuncItem();
		public FuncItem fcAInptH = new FuncItem();
		public FuncItem fcAInptH_H = new FuncItem();
		public FuncItem fcAInptH_C = new FuncItem();
		public FuncItem fcDaitaiH = new FuncItem();
		public FuncItem fcASing = new FuncItem();
		public FuncItem envSingou = new FuncItem();
		public FuncItem fcASing_Sagy = new FuncItem();
		public FuncItem fcASing_Hatu = new FuncItem();
		public FuncItem fcASing_Gai = new FuncItem();
		public FuncItem fcASing_Shikyu = new FuncItem();
		public FuncItem fcPPick = new FuncItem();
		public FuncItem fcQAtok = new FuncItem();
		public FuncItem fcAPick = new FuncItem();
		public FuncItem envPick = new FuncItem();
		public FuncItem fcATAct = new FuncItem();
		public FuncItem envATAct = new FuncItem();
		public FuncItem fcARire = new FuncItem();
		public FuncItem fcASoko = new FuncItem();
		public FuncItem fcAKens = new FuncItem();
		public FuncItem fcQSeib = new FuncItem();
		public FuncItem envQSeib = new FuncItem();
		public FuncItem fcAOkur = new FuncItem();
		public FuncItem envOkur = new FuncItem();
		public FuncItem OutPutDataAct = new FuncItem();
		/// <summary>
		/// Top-level branch for fcJRece, fcJSkyu, fcJNyuk, fcJMitu, fcWTrml and OutPutDataSales.
		/// Most of its menus are passed OptJyuchuu or OptProj.
		/// </summary>
		public FuncItem fcN_Sales = new FuncItem();
		public FuncItem fcJRece = new FuncItem();
		public FuncItem fcOrikomiAll = new FuncItem();
		public FuncItem fcOrikominouki = new FuncItem();
		public FuncItem fcOrikomisyutu = new FuncItem();
		public FuncItem fcOrikomiNo = new FuncItem();
		public FuncItem envJRece = new FuncItem();
		public FuncItem fcJSkyu = new FuncItem();

		///<summary>入庫</summary>
		public FuncItem fcJNyuk = new FuncItem();
		public FuncItem envJNyuk = new FuncItem();

		public FuncItem fcJMitu = new FuncItem();
		public FuncItem envJMitu = new FuncItem();

		///<summary>出荷状態、作業状態の遷移</summary>
		public FuncItem fcWTrml = new FuncItem();
		public FuncItem envWTrml = new FuncItem();
		public FuncItem OutPutDataSales = new FuncItem();
		/// <summary>
		/// Top-level branch from fcJRire to OutPutDataShukka. Most of its menus are passed
		/// OptJyuchuu; fcHaiso and fcHLoad are passed OptHaiso instead.
		/// </summary>
		public FuncItem fcN_Shukka = new FuncItem();

		///<summary>実績登録</summary>
		public FuncItem fcJRire = new FuncItem();

		///<summary>ピッキング</summary>
		public FuncItem fcJPick = new FuncItem();
		///<summary>ピッキング実績</summary>
		public FuncItem fcJPAct = new FuncItem();
		public FuncItem envJPick = new FuncItem();
		public FuncItem envJPact = new FuncItem();

		///<summary>出荷指示書の印刷</summary>
		public FuncItem fcJPrin = new FuncItem();
		public FuncItem envJPrin = new FuncItem();

		///<summary>出荷の登録</summary>
		public FuncItem fcJInpt = new FuncItem();
		public FuncItem fcJInpt_Modi = new FuncItem();
		public FuncItem fcJInpt_S = new FuncItem();
		public FuncItem fcJInpt_V = new FuncItem();
		public FuncItem fcJInpt_X = new FuncItem();
		public FuncItem fcJInpt_R = new FuncItem();
		public FuncItem fcJInpt_P = new FuncItem();
		public FuncItem fcJInpt_Y = new FuncItem();
		public FuncItem envJInpt = new FuncItem();
		///<summary>出荷実績印刷</summary>		
		public FuncItem fcPrinRAct = new FuncItem();
		public FuncItem fcPrinRAct_AkubuS = new FuncItem();
		public FuncItem fcPrinRAct_AkubuV = new FuncItem();
		public FuncItem fcPrinRAct_AkubuX = new FuncItem();
		public FuncItem fcPrinRAct_AkubuR = new FuncItem();
		public FuncItem fcPrinRAct_AkubuP = new FuncItem();
		public FuncItem fcPrinRAct_AkubuY = new FuncItem();
		///<summary>配送予定</summary>
		public FuncItem fcHaiso = new FuncItem();
		public FuncItem envHaiso = new FuncItem();
		///<summary>積込検査</summary>
		public FuncItem fcHLoad = new FuncItem();
		///<summary>出荷確認</summary>
		public FuncItem fcJOkur = new FuncItem();
		///<summary>添付文書（出荷）</summary>
		public FuncItem OutPutDataShukka = new FuncItem();
		//万年カレンダー
		public FuncItem fcJLnkA = new FuncItem();
		/// <summary>
		/// Last entry of GyoumuFuncList. Its own SetMenu call takes OptSrvc, and so do all three
		/// items placed below it.
		/// </summary>
		public FuncItem fcN_Srvc = new FuncItem();

		/// <summary>検索（サービス）</summary>
		public FuncItem fcVSrvc = new FuncItem();

		/// <summary>SRVC登録</summary>
		public FuncItem fcVRsrv = new FuncItem();

		public FuncItem envSrvc = new FuncItem();

		/// <summary>
		/// Top-level branch holding the fcQCost and fcQGnk... menus, three settings and
		/// OutPutDataCost.
		/// </summary>
		public FuncItem fcN_Cost = new FuncItem();
		public FuncItem fcQCost = new FuncItem();
		public FuncItem fcQGnkS = new FuncItem();
		public FuncItem fcQGnkI = new FuncItem();
		public FuncItem fcQGnkB = new FuncItem();
		public FuncItem fcQGnkL = new FuncItem();
		public FuncItem envQAPrice = new FuncItem();
		///<summary>原計情報</summary>
		public FuncItem envQKanniKeisan = new FuncItem();
		public FuncItem envQGenka = new FuncItem();
		public FuncItem OutPutDataCost = new FuncItem();
		/// <summary>
		/// Top-level branch holding envMaster, fcMTogo and the fcM... master menus.
		/// OutPutDataMaster is also attached to it, although it is set up after the search forms.
		/// </summary>
		public FuncItem fcN_Master = new FuncItem();
		public FuncItem envMaster = new FuncItem();
		public FuncItem envMaster_Item = new FuncItem();
		public FuncItem envMaster_Prts = new FuncItem();
		public FuncItem envMaster_Other = new FuncItem();
		///<summary>雛形用メニュー</summary>
		public FuncItem fcMTogo = new FuncItem();
		///<summary>雛形登録</summary>
		public FuncItem fcQLTog = new FuncItem();
		public FuncItem fcMItem = new FuncItem();
		public FuncItem fcMSect = new FuncItem();
		public FuncItem fcMWMan = new FuncItem();
		public FuncItem fcMPrts = new FuncItem();
		public FuncItem fcMCale = new FuncItem();
		public FuncItem fcMWork = new FuncItem();
		public FuncItem fcMKout = new FuncItem();
		public FuncItem fcMTank = new FuncItem();
		public FuncItem fcMJika = new FuncItem();
		public FuncItem fcMTeik = new FuncItem();
		public FuncItem fcMBunk = new FuncItem();
		public FuncItem fcMDivi = new FuncItem();
		public FuncItem fcMChng = new FuncItem();
		public FuncItem fcMInfo = new FuncItem();
		public FuncItem envMInfo = new FuncItem();
		public FuncItem fcMCust = new FuncItem();
		public FuncItem fcMBaik = new FuncItem();
		public FuncItem fcMCurr = new FuncItem();
		public FuncItem fcMBank = new FuncItem();
		public FuncItem fcMPack = new FuncItem();
		public FuncItem fcMVhcl = new FuncItem();
		public FuncItem fcMArea = new FuncItem();
		public FuncItem fcMSPrt = new FuncItem();
		public FuncItem fcMPay = new FuncItem();
		public FuncItem fcMTmpl = new FuncItem();
		/// <summary>
		/// Attached to fcRoot with SetFunc, not SetMenu. The fcS... items below it are the only
		/// ones BuildFuncList creates with SetSearchFrm.
		/// </summary>
		public FuncItem fcN_Search = new FuncItem();
		public FuncItem fcSItem = new FuncItem();
		public FuncItem fcSTank = new FuncItem();
		public FuncItem fcSJika = new FuncItem();
		public FuncItem fcSSect = new FuncItem();
		public FuncItem fcSCust = new FuncItem();
		public FuncItem fcSCurr = new FuncItem();
		public FuncItem fcSZaik = new FuncItem();
		public FuncItem fcSWork = new FuncItem();
		public FuncItem fcSKout = new FuncItem();
		public FuncItem fcSSlip = new FuncItem();
		public FuncItem fcSSAct = new FuncItem();
		public FuncItem fcSJExcept = new FuncItem();
		public FuncItem fcSMfct = new FuncItem();

		///<summary>SEIB検索.</summary>
		public FuncItem fcSSeib = new FuncItem();

		public FuncItem fcSProj = new FuncItem();
		public FuncItem fcSRece = new FuncItem();
		public FuncItem fcSBaik = new FuncItem();
		public FuncItem fcSBank = new FuncItem();
		public FuncItem fcSWMan = new FuncItem();
		public FuncItem fcSTeik = new FuncItem();
		public FuncItem fcSInfo = new FuncItem();
		public FuncItem fcSVhcl = new FuncItem();
		public FuncItem fcSPayM = new FuncItem();
		public FuncItem fcSTogo = new FuncItem();
		public FuncItem OutPutDataMaster = new FuncItem();
		/// <summary>
		/// Top-level branch for the fcQ... and fcJ... list and inquiry menus. fcXLogVw and fcXQaVw
		/// also end up under it, even though fcXLogVw is set up among the settings calls.
		/// </summary>
		public FuncItem fcN_KanriD = new FuncItem();

		///<summary>登録済みのマスタ(feature #5493)</summary>
		public FuncItem fcQMMst = new FuncItem();

		///<summary>材料在庫</summary>		
		public FuncItem fcQZaik = new FuncItem();
		public FuncItem fcQZold = new FuncItem();

		///<summary>登録済み材料在庫</summary>		
		public FuncItem envZaik = new FuncItem();
		public FuncItem fcQList = new FuncItem();
		public FuncItem fcQListH = new FuncItem();
		///<summary>出庫指示リスト</summary>		
		public FuncItem fcQListP = new FuncItem();

		/// <summary>入出庫リスト集計</summary>
		public FuncItem fcQListSH = new FuncItem();

		public FuncItem fcQUkeb = new FuncItem();
		public FuncItem fcJList = new FuncItem();
		public FuncItem envQList = new FuncItem();
		public FuncItem fcQKaik = new FuncItem();
		public FuncItem envKaik = new FuncItem();
		public FuncItem fcJUrik = new FuncItem();
		public FuncItem envUrikSeikyuu = new FuncItem();

		///<summary>記録</summary>
		public FuncItem fcQRire = new FuncItem();
		public FuncItem envRireki = new FuncItem();
		public FuncItem envQuality = new FuncItem();
		public FuncItem fcQSika = new FuncItem();

		///<summary>材料在庫集計</summary>
		public FuncItem fcQSaiB = new FuncItem();

		///<summary>VLOGの内容を見る(feature #5445)</summary>
		public FuncItem fcXLogVw = new FuncItem();
		public FuncItem OutPutDataKanri = new FuncItem();
		///<summary>Vqaの内容を見る(feature #6774)</summary>
		public FuncItem fcXQaVw = new FuncItem();
		/// <summary>
		/// Top-level branch for the ec... menus, fcQFuku, fcEnvTana with its three settings,
		/// fcStartLastDate and fcEnvRirekiZaikoDiff.
		/// </summary>
		public FuncItem fcN_Ment = new FuncItem();
		///<summary>集計の機能(feature #7329)</summary>
		public FuncItem ecCheck = new FuncItem();
		///<summary>集計の機能(feature #7329)</summary>
		public FuncItem ecReCalc = new FuncItem();
		///<summary>集計の機能(feature #7329)</summary>
		public FuncItem ecDeleteOld = new FuncItem();
		///<summary>集計の機能(feature #7329)</summary>
		public FuncItem ecUpdate = new FuncItem();
		public FuncItem fcQFuku = new FuncItem();
		public FuncItem fcEnvTana = new FuncItem();
		public FuncItem envTana = new FuncItem();
		public FuncItem envTanaYomi = new FuncItem();
		public FuncItem envTanaKaki = new FuncItem();
		public FuncItem fcStartLastDate = new FuncItem();
		public FuncItem fcEnvRirekiZaikoDiff = new FuncItem();
		/// <summary>
		/// Setting placed under the menu ecDeleteOld rather than directly on fcN_Ment.
		/// </summary>
		public FuncItem envDeleteOld = new FuncItem();

		///<summary>編集の権限</summary>
		public FuncItem fcS_User = new FuncItem();
		public FuncItem fcEKngn = new FuncItem();
		public FuncItem fcEUser = new FuncItem();
		public FuncItem envEUser = new FuncItem();
		public FuncItem envEUserKanri = new FuncItem();
		public FuncItem envEGroup = new FuncItem();
		public FuncItem envLogIn = new FuncItem();
		/// <summary>
		/// Top-level branch holding the envSecurity_... settings, envMentLog, OutPutDataKanriLog
		/// and fcSecretCommand. It is also in NoDispFuncList. Sixteen of the eighteen named default
		/// roles list it in their third array. UserKanri lists it in its first array and Admin does
		/// not list it.
		/// </summary>
		public FuncItem fcSecurity = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Teik = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Plan = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Denp = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Approve = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Act = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Trace = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Hinsitu = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Rece = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_RAct = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_KanriD = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Master = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_Sys = new FuncItem();
		///<summary>システム環境設定</summary>
		public FuncItem envSecurity_ErrBousi = new FuncItem();

		/// <summary>
		/// Hangs under the hidden fcNoSet branch, not under fcSecurity. This item and every setting
		/// below it are passed OptNaibuTou.
		/// </summary>
		public FuncItem fcWriteLogAllOpe = new FuncItem();
		public FuncItem envWriteLogAllOpeDb = new FuncItem();
		public FuncItem envWriteLogAllOpeMaster = new FuncItem();
		public FuncItem envWriteLogAllOpePlan = new FuncItem();
		public FuncItem envWriteLogAllOpeAct = new FuncItem();
		///<summary>履歴採取除外項目の設定(Feature #7422)</summary>
		public FuncItem fcWriteLogOmitFields = new FuncItem();
		public FuncItem envWriteLogOmitFieldsMaster = new FuncItem();
		public FuncItem envWriteLogOmitFieldsPlan = new FuncItem();
		public FuncItem envWriteLogOmitFieldsAct = new FuncItem();
		public FuncItem fcXMngeVw = new FuncItem();
		public FuncItem OutPutDataKanriLog = new FuncItem();
		/// <summary>
		/// Attached under fcSecurity and listed in NoDispFuncList. Every role that MakeRoleListDef
		/// creates with SetRole, except Admin, places it in the third array.
		/// </summary>
		public FuncItem fcSecretCommand = new FuncItem();

		/// <summary>担当者ログイン名調整</summary>
		public FuncItem envSecurity_UserWhere = new FuncItem();

		/// <summary>
		/// Top-level branch for fcConnection and envDB, and a member of NoDispFuncList. Most
		/// settings under envDB pass a translated message as Settei's third argument instead of an
		/// option item.
		/// </summary>
		public FuncItem fcDatabase = new FuncItem();
		public FuncItem fcConnection = new FuncItem();
		public FuncItem envDB = new FuncItem();
		public FuncItem envDB_KetaCale = new FuncItem();
		public FuncItem envDB_MojiKeta = new FuncItem();
		public FuncItem envDB_DecimalPoint = new FuncItem();
		public FuncItem envDB_Hais = new FuncItem();
		public FuncItem envDB_View = new FuncItem();
		public FuncItem envDB_ViewGenka = new FuncItem();
		public FuncItem envDB_ViewKaik = new FuncItem();
		public FuncItem envDB_ViewUrik = new FuncItem();
		public FuncItem envDB_ViewChart = new FuncItem();
		public FuncItem envDBField = new FuncItem();
		public FuncItem envBetuDB = new FuncItem();
		/// <summary>
		/// Top-level branch for the field, user-field, conversion, viewer, dictionary, table-view
		/// and version-up menus. SystemKanri lists it in its first array.
		/// </summary>
		public FuncItem fcS_Sys = new FuncItem();
		/// <summary>
		/// Top-level settings branch holding the system date, field, conversion, mail, display,
		/// printing and other env... settings.
		/// </summary>
		public FuncItem fcSettei = new FuncItem();
		/// <summary>システム日付設定(Feature #1525)</summary>
		public FuncItem fcSystemDate = new FuncItem();
		public FuncItem fcFieldKanri = new FuncItem();
		public FuncItem envConvert = new FuncItem();
		/// <summary>部門のフィールド調整(Bug #2083)</summary>
		public FuncItem envConvert_Bumo = new FuncItem();
		/// <summary>取引先のフィールド調整(Bug #2083)</summary>
		public FuncItem envConvert_Cust = new FuncItem();
		/// <summary>
		/// Created with SetMenu under fcSettei, while its neighbours in that branch are Settei
		/// settings.
		/// </summary>
		public FuncItem envHardkey = new FuncItem();
		public FuncItem envNetwork = new FuncItem();
		public FuncItem envUserButton = new FuncItem();
		public FuncItem envMySelect = new FuncItem();
		public FuncItem envEMail = new FuncItem();
		public FuncItem envEMail_Set = new FuncItem();
		public FuncItem envEMail_Server = new FuncItem();
		public FuncItem envEMail_Msg = new FuncItem();
		public FuncItem envEmail_SCM = new FuncItem();
		public FuncItem envSCMKyoutuu = new FuncItem();
		public FuncItem envSCMHost = new FuncItem();
		public FuncItem envSCMTrml = new FuncItem();
		public FuncItem envSCM_Msg = new FuncItem();
		public FuncItem envTashaSys = new FuncItem();
		public FuncItem envTashaSys_Sales = new FuncItem();
		public FuncItem envGazou = new FuncItem();
		public FuncItem envYobidasi = new FuncItem();
		public FuncItem envKanzanTani = new FuncItem();
		public FuncItem envDousa = new FuncItem();
		public FuncItem envHyouji = new FuncItem();
		///<summary>言語設定</summary>
		public FuncItem envLanguage = new FuncItem();
		///<summary>ドロップダウンリスト</summary>
		public FuncItem envDropDownList = new FuncItem();
		public FuncItem envShortCutKey = new FuncItem();
		public FuncItem envMessage = new FuncItem();
		public FuncItem envKey = new FuncItem();
		public FuncItem envPos = new FuncItem();
		public FuncItem envColor = new FuncItem();
		public FuncItem envPrinFile = new FuncItem();
		public FuncItem envExcelPrint = new FuncItem();
		/// <summary>直接印刷用の設定</summary>
		public FuncItem envDirectPrint = new FuncItem();
		public FuncItem envFlgs = new FuncItem();
		public FuncItem envFields = new FuncItem();
		///<summary>ユーザーフィールド調整</summary>
		public FuncItem envUserFields = new FuncItem();
		/// <summary>
		/// Menu under fcS_Sys whose three SetFunc children pick the conversion target. Only
		/// fcConvert_Cust is passed OptJyuchuu.
		/// </summary>
		public FuncItem ecConvert = new FuncItem();
		public FuncItem fcConvert_Bumo = new FuncItem();
		public FuncItem fcConvert_Cust = new FuncItem();
		public FuncItem fcConvert_Order = new FuncItem();
		public FuncItem fcXContVw = new FuncItem();
		public FuncItem fcTrnDict = new FuncItem();
		public FuncItem fcTableVw = new FuncItem();
		public FuncItem fcEVerUp = new FuncItem();
		public FuncItem envVerUp = new FuncItem();

		/// <summary>欠品材料一覧表</summary>
		public FuncItem fcQZaikAct = new FuncItem();

		/// <summary>使用日（欠品材料一覧表用）</summary>
		public FuncItem envQZaikAct = new FuncItem();

		/// <summary>キャラクタ使用調整</summary>
		public FuncItem envChara = new FuncItem();

		/// <summary>ダッシュボード</summary>
		public FuncItem fcDashBoard = new FuncItem();
		/// <summary>新規登録件数/受注件数</summary>
		public FuncItem fcShincP = new FuncItem();
		/// <summary>新規登録件数/受注件数</summary>
		public FuncItem fcShincJ = new FuncItem();
		/// <summary>売上高推移</summary>
		public FuncItem fcNouritu = new FuncItem();
		/// <summary>原価低減額</summary>
		public FuncItem fcCostDown = new FuncItem();
		/// <summary>受注手配負荷型</summary>
		public FuncItem fcJyuchuuTehai = new FuncItem();
		/// <summary>部門別負荷状況</summary>
		public FuncItem fcBudomari = new FuncItem();
		/// <summary>材料水位情報</summary>
		public FuncItem fcZaikSuii = new FuncItem();
		/// <summary>定点確認</summary>
		public FuncItem fcTeitai = new FuncItem();
		/// <summary>生産達成率</summary>
		public FuncItem fcSeisanDaka = new FuncItem();
		/// <summary>マスタ件数推移</summary>
		public FuncItem fcMaster = new FuncItem();
		/// <summary>ダッシュボード</summary>
		public FuncItem envDashBoard = new FuncItem();
		/// <summary>添付文書（ダッシュボード）</summary>
		public FuncItem OutPutDataChart = new FuncItem();
		/// <summary>
		/// Setting placed on fcSettei at the end of the settings block, after envChara.
		/// </summary>
		public FuncItem envHelp = new FuncItem();
		/// <summary>
		/// Hangs under fcN_Settei, not under fcRoot, yet NoDispFuncList lists it beside its parent.
		/// </summary>
		public FuncItem fcN_Cmpny = new FuncItem();


		/// <summary>操作ログ集計のToolStrip.</summary>
		public FuncItem fcMentLog = new FuncItem();
		///<summary>伝票セットの操作集計 </summary>
		public FuncItem fcQLSlp = new FuncItem();
		///<summary>伝票アクションの操作集計 </summary>
		public FuncItem fcQLSAC = new FuncItem();
		///<summary>引当の操作集計 </summary>
		public FuncItem fcQLHik = new FuncItem();
		///<summary>引当アクションの操作集計 </summary>
		public FuncItem fcQLHAc = new FuncItem();
		///<summary>受入の操作集計 </summary>
		public FuncItem fcQLRec = new FuncItem();
		///<summary>実績登録の操作集計 </summary>
		public FuncItem fcQLRAc = new FuncItem();
		///<summary>Ｐ実績登録 </summary> 
		///<remarks>feature #9504</remarks> 
		public FuncItem fcQLPAc = new FuncItem();
		///<summary>SEIBの操作集計 </summary>
		public FuncItem fcQLHed = new FuncItem();
		///<summary>ITEMの操作集計 </summary>
		public FuncItem fcQLItm = new FuncItem();
		///<summary>SECTの操作集計 </summary>
		public FuncItem fcQLSct = new FuncItem();
		///<summary>MANの操作集計 </summary>
		public FuncItem fcQLMan = new FuncItem();
		///<summary>PRTSの操作集計 </summary>
		public FuncItem fcQLPrt = new FuncItem();
		///<summary>CALEの操作集計 </summary>
		public FuncItem fcQLCal = new FuncItem();
		///<summary>WORKの操作集計 </summary>
		public FuncItem fcQLWrk = new FuncItem();
		///<summary>KOUTの操作集計 </summary>
		public FuncItem fcQLKou = new FuncItem();
		///<summary>TANKの操作集計 </summary>
		public FuncItem fcQLTnk = new FuncItem();
		///<summary>JIKAの操作集計 </summary>
		public FuncItem fcQLJik = new FuncItem();
		///<summary>TEIKUの操作集計 </summary>
		public FuncItem fcQLTek = new FuncItem();
		///<summary>BANKの操作集計 </summary>
		public FuncItem fcQLBnk = new FuncItem();
		///<summary>DIVIの操作集計 </summary>
		public FuncItem fcQLDiv = new FuncItem();
		///<summary>TEICHの操作集計 </summary>
		public FuncItem fcQLChg = new FuncItem();
		///<summary>CSTの操作集計 </summary>
		public FuncItem fcQLCst = new FuncItem();
		///<summary>BAIKの操作集計 </summary>
		public FuncItem fcQLBai = new FuncItem();
		///<summary>CURRの操作集計 </summary>
		public FuncItem fcQLCur = new FuncItem();
		///<summary>出荷時材料在庫引当エラー(ZAIN)の操作集計 </summary>
		public FuncItem fcQLZai = new FuncItem();
		///<summary>購入手配操作集計</summary>
		///<remarks>feature #15135</remarks>
		public FuncItem fcQLPyA = new FuncItem();
		///<summary>入荷集計</summary>
		///<remarks>feature #15135</remarks>
		public FuncItem fcQLNyk = new FuncItem();
		///<summary>出荷集計</summary>
		///<remarks>feature #15135</remarks>
		public FuncItem fcQLSky = new FuncItem();
		///<summary>操作ログ集計の設定 </summary>
		public FuncItem envMentLog = new FuncItem();
		/// <summary>
		/// Output node attached to fcMentLog, and the last item BuildFuncList sets up in the
		/// operation-log group.
		/// </summary>
		public FuncItem OutPutDataMentLog = new FuncItem();
		/// <summary>
		/// Top-level settings branch created in the 設定系 region. It holds fcN_Cmpny, envOrders with
		/// its five children, and the envKetasuuHasuuCale_... and other business settings.
		/// </summary>
		public FuncItem fcN_Settei = new FuncItem();
		public FuncItem envOrders = new FuncItem();
		public FuncItem envOrders_All = new FuncItem();
		public FuncItem envOrders_Denp = new FuncItem();
		public FuncItem envOrders_Hand = new FuncItem();
		public FuncItem envOrders_Rece = new FuncItem();
		public FuncItem envOrders_Pay = new FuncItem();
		public FuncItem envDesName = new FuncItem();
		public FuncItem envVolKanzan = new FuncItem();
		public FuncItem envQCurr = new FuncItem();
		public FuncItem envGyoumuDousa = new FuncItem();
		public FuncItem envBunrClor = new FuncItem();
		public FuncItem envKetasuuHasuuCale_Hasuu = new FuncItem();
		public FuncItem envKetasuuHasuuCale_Cale = new FuncItem();
		public FuncItem envKetasuuHasuuCale_DateFormat = new FuncItem();
		public FuncItem envKetasuuHasuuCale_NumFormat = new FuncItem();
		public FuncItem envKetasuuHasuuCale_DayShift = new FuncItem();
		public FuncItem envTenkai = new FuncItem();
		/// <summary>
		/// Attached to fcRoot with SetFunc and parent of fcXSQL, fcHenkan, fcMsgSWFukkatu,
		/// fcNoShutDown, fcKaijyoDoing and fcCanSetOther.
		/// </summary>
		public FuncItem fcTokubetuOpe = new FuncItem();
		public FuncItem fcXSQL = new FuncItem();
		public FuncItem fcHenkan = new FuncItem();
		public FuncItem fcMsgSWFukkatu = new FuncItem();
		public FuncItem fcNoShutDown = new FuncItem();
		public FuncItem fcKaijyoDoing = new FuncItem();
		public FuncItem fcCanSetOther = new FuncItem();
		/// <summary>
		/// Attached to fcRoot with SetFunc and parent of envTenkaigyaku. Every role that
		/// MakeRoleListDef creates with SetRole, except Admin, puts it in the first array.
		/// </summary>
		public FuncItem envForm = new FuncItem();
		public FuncItem envTenkaigyaku = new FuncItem();
		/// <summary>
		/// The three level-setting items hang directly under fcRoot. Admin and SystemKanri list all
		/// three in their first array. Every other default role splits them, with fcAllLevelSettei
		/// always in the second array.
		/// </summary>
		public FuncItem fcAllLevelSettei = new FuncItem();
		public FuncItem fcGrpLevelSettei = new FuncItem();
		public FuncItem fcPrvLevelSettei = new FuncItem();
		/// <summary>
		/// Attached to fcRoot with SetFunc. OutPutDataUserForm is the only catalog item
		/// BuildFuncList places under it.
		/// </summary>
		public FuncItem fcN_UserForm = new FuncItem();
		public FuncItem OutPutDataUserForm = new FuncItem();
		/// <summary>
		/// Attached to fcRoot with SetFunc, and BuildFuncList places no catalog item under it.
		/// </summary>
		public FuncItem fcN_UserSearchForm = new FuncItem();

		///<summary>オプション「Struct.設定数採用」(feature #1227)</summary>
		public FuncItem OptFMRP = new FuncItem();

		///<summary>FMRP設定数採用</summary>
		public FuncItem OptSetSeisan = new FuncItem();

		///<summary>オプション「平準化生産」(feature #7546)</summary>
		public FuncItem OptHeijyun = new FuncItem();

		///<summary>オプション「多拠点展開」(feature #7489)</summary>
		public FuncItem OptMultiLocation = new FuncItem();

		///<summary>オプション「部門ガント表示」(feature #7493)</summary>
		public FuncItem OptBumoGant = new FuncItem();

		///<summary>オプション「払出情報」(feature #6175)</summary>
		public FuncItem OptHaraidasi = new FuncItem();

		///<summary>オプション「工程情報」(feature #6175)</summary>
		public FuncItem OptKoutei = new FuncItem();

		/// <summary>オプション「プル発注」(feature #6555)</summary>
		public FuncItem OptPull = new FuncItem();

		///<summary>オプション「鍛造炉服用設定」(feature #7423)</summary>
		public FuncItem OptSingouki = new FuncItem();

		///<summary>オプション「SCM設定」</summary>
		public FuncItem OptSCM = new FuncItem();

		///<summary>オプション「受注伝票管理」</summary>
		public FuncItem OptJyuchuu = new FuncItem();

		///<summary>オプション「製番管理」</summary>
		public FuncItem OptSeiban = new FuncItem();

		///<summary>オプション「プロジェクト管理」</summary>
		public FuncItem OptProj = new FuncItem();

		///<summary>オプション「工事情報連携」</summary>
		public FuncItem OptMInfo = new FuncItem();

		///<summary>オプション「履歴管理」</summary>
		public FuncItem OptRireki = new FuncItem();

		///<summary>オプション「品質管理」</summary>
		public FuncItem OptHinsitu = new FuncItem();

		///<summary>オプション「取引管理」</summary>
		public FuncItem OptTransaction = new FuncItem();

		///<summary>オプション「内製工程」(feature #6555)</summary>
		public FuncItem OptNaibuTou = new FuncItem();

		///<summary>オプション「納入指定日管理」(feature #7472)</summary>
		public FuncItem OptDelv = new FuncItem();

		///<summary>オプション「再生材」(feature #10306)</summary>
		public FuncItem OptSai = new FuncItem();

		///<summary>オプション「多工場」</summary>
		public FuncItem OptMultiPlant = new FuncItem();

		/// <summary>オプション「配送管理」</summary>
		public FuncItem OptHaiso = new FuncItem();

		/// <summary>オプション「サービス管理」</summary>
		public FuncItem OptSrvc = new FuncItem();

		/// <summary>オプション「代替品管理」</summary>
		public FuncItem OptDaitai = new FuncItem();

		#region 全機能のリストの作成

		/// <summary>
		/// Names the items and nothing more. InitFuncNames gives each FuncItem field that has no
		/// Name the field's own name in its written casing. No tree, text, option or name index
		/// exists until MakeFunctionList calls BuildFuncList. That call renames every public item
		/// to the uppercased form.
		/// </summary>
		public FunctionCatalog() {
			InitFuncNames();
		}

		/// <summary>
		/// Rebuilds the whole item tree. ClearFuncList re-registers every public FuncItem field
		/// first. Each following call then gives one item its parent and a translated text, through
		/// SetMenu, Settei, SetFunc, SetSearchFrm or SetOutPutData. Some overloads add an option
		/// field or a flag. Option fields are passed to these calls before SetOptions runs on them
		/// at the very end. User forms are appended last of all.
		/// </summary>
		private void BuildFuncList() {
			// Must come first. It empties AllFuncList and the name index and refills them under
			// uppercased names, so the Container lookups of user forms later resolve against a
			// fresh index.
			ClearFuncList();

			// The root alone gets a null parent here. SetAllChildren accepts a null parent only
			// from fcRoot and fcOptRoot.
			fcRoot.SetFunc(null, AppGlobals.MySystemName);

			fcNoSet.SetFunc(fcRoot, "Settei_ni_hyouji_shinai_Settei");

			fcN_Teikei.SetMenu(fcRoot, MessageTranslator.TransMsg(26259), false);
			fcETeik.SetMenu(fcN_Teikei, MessageTranslator.TransMsg(4498), false);
			fcTeikUserProc.Settei(fcN_Teikei, MessageTranslator.TransMsg(46272), "");
			envTeikUserSql.Settei(fcTeikUserProc, MessageTranslator.TransMsg(46273), "");
			envAutoExec.Settei(fcN_Teikei, MessageTranslator.TransMsg(31240), "");
			// The SetMenu and Settei overloads that take an Opt field pass it after the text. In
			// this group OptTransaction goes to both transaction menus and to the whole
			// envTeikTranOpt subtree.
			fcETranRead.SetMenu(fcN_Teikei, MessageTranslator.TransMsg(28350), OptTransaction, true);
			fcETranWrite.SetMenu(fcN_Teikei, MessageTranslator.TransMsg(28351), OptTransaction, true);
			envTeikTranOpt.Settei(fcN_Teikei, MessageTranslator.TransMsg(26265), OptTransaction);
			envTeikTranBoth.Settei(envTeikTranOpt, MessageTranslator.TransMsg(16119), OptTransaction);
			envTeikTranRead.Settei(envTeikTranOpt, MessageTranslator.TransMsg(32928), OptTransaction);
			envTeikTranWrite.Settei(envTeikTranOpt, MessageTranslator.TransMsg(32929), OptTransaction);
			envTextTran_Set.Settei(fcN_Teikei, MessageTranslator.TransMsg(31243), "");
			envTeikText.Settei(fcN_Teikei, MessageTranslator.TransMsg(26261), "");
			envTextFile_Dousa.Settei(envTeikText, MessageTranslator.TransMsg(36890), "");
			envTextFile_Set.Settei(envTeikText, MessageTranslator.TransMsg(26435), "");
			fcETranTxtRead.SetMenu(fcN_Teikei, MessageTranslator.TransMsg(28352), false);
			fcETranTxtWrite.SetMenu(fcN_Teikei, MessageTranslator.TransMsg(32930), false);
			// These settings hang under the export menu fcETranTxtWrite, not directly on
			// fcN_Teikei. Only envTashaSys_Urik among them is passed an option, OptJyuchuu.
			envTashaSys_Commons.Settei(fcETranTxtWrite, MessageTranslator.TransMsg(16119), "");
			envTashaSys_Kaik.Settei(fcETranTxtWrite, MessageTranslator.TransMsg(33566), "");
			envTashaSys_Urik.Settei(fcETranTxtWrite, MessageTranslator.TransMsg(33567), OptJyuchuu);
			envTashaSys_Pay.Settei(fcETranTxtWrite, MessageTranslator.TransMsg(44508), "");
			envTashaSys_Nyuk.Settei(fcETranTxtWrite, MessageTranslator.TransMsg(44509), "");
			fcTxtReadWriteSystemTables.Settei(fcN_Teikei, MessageTranslator.TransMsg(38204), "");
			fcETxtRead.SetMenu(fcN_Teikei, MessageTranslator.TransMsg(15144), false);
			fcETxtWrite.SetMenu(fcN_Teikei, MessageTranslator.TransMsg(26240), false);

			fcN_Plan.SetMenu(fcRoot, MessageTranslator.TransMsg(26266), false);
			// The last bool of SetMenu varies per item. It is true here for fcPSeik and false for
			// branch nodes such as fcN_Plan. This class only passes it through.
			fcPSeik.SetMenu(fcN_Plan, MessageTranslator.TransMsg(28353), true);
			envSeik_Hyouji.Settei(fcPSeik, MessageTranslator.TransMsg(31244), "");
			// fcFMRP is created with Settei yet has its own children. Each child is passed
			// OptFMRP, OptHeijyun, OptSetSeisan or OptRireki, except envFMRP_Betu, which passes an
			// empty string.
			fcFMRP.Settei(fcPSeik, MessageTranslator.TransMsg(2865), OptFMRP);
			envFMRP_FMRP.Settei(fcFMRP, MessageTranslator.TransMsg(31245), OptFMRP);
			envFMRP_Jrnl.Settei(fcFMRP, MessageTranslator.TransMsg(31246), OptFMRP);
			envFMRP_Betu.Settei(fcFMRP, MessageTranslator.TransMsg(31247), "");
			envFMRP_Flat.Settei(fcFMRP, MessageTranslator.TransMsg(31248), OptHeijyun);
			envFMRP_Par.Settei(fcFMRP, MessageTranslator.TransMsg(31249), OptHeijyun);
			envFMRP_Set.Settei(fcFMRP, MessageTranslator.TransMsg(31250), OptSetSeisan);
			envFMRP_Rireki.Settei(fcFMRP, MessageTranslator.TransMsg(36214), OptRireki);
			envSeik_Naiji.Settei(fcPSeik, MessageTranslator.TransMsg(42326), "");

			fcXJrnlVw.SetMenu(fcN_Plan, MessageTranslator.TransMsg(26275), false);
			fcDateChange.Settei(fcN_Plan, MessageTranslator.TransMsg(35849), "");
			fcPMfct.SetMenu(fcN_Plan, MessageTranslator.TransMsg(32579), OptSeiban, true);
			fcPSeib.SetMenu(fcN_Plan, MessageTranslator.TransMsg(32583), OptSeiban, true);
			// This SetFunc overload takes an option field, here OptSeiban, as its third argument
			// instead of a bool.
			fcSeibanTenkai.SetFunc(fcPSeib, MessageTranslator.TransMsg(2276), OptSeiban);
			envSeib.Settei(fcPSeib, MessageTranslator.TransMsg(26285), OptSeiban);
			envSeib_Orders.Settei(fcPSeib, MessageTranslator.TransMsg(28357), "");
			fcProje.SetMenu(fcN_Plan, MessageTranslator.TransMsg(32931), OptProj, true);
			envProje.Settei(fcProje, MessageTranslator.TransMsg(26287), OptProj);
			fcPBumo.SetMenu(fcN_Plan, MessageTranslator.TransMsg(26276), OptBumoGant, false);
			fcPBumoCanWrite.Settei(fcPBumo, MessageTranslator.TransMsg(41991), OptBumoGant);
			envPBumo.Settei(fcPBumo, MessageTranslator.TransMsg(26277), OptBumoGant);
			envKakutei.Settei(fcN_Plan, MessageTranslator.TransMsg(28354), "");
			envKakutei_Shori.Settei(envKakutei, MessageTranslator.TransMsg(4419), "");
			fcPInpt.SetMenu(fcN_Plan, MessageTranslator.TransMsg(28355), true);
			envPInpt_Henkou.Settei(fcPInpt, MessageTranslator.TransMsg(26282), "");
			fcPInptH.SetMenu(fcN_Plan, MessageTranslator.TransMsg(28356), true);
			envPInptH_Shori.Settei(fcPInptH, MessageTranslator.TransMsg(4419), "");
			fcPGntCrt.SetMenu(fcN_Plan, MessageTranslator.TransMsg(33568), OptSeiban, true);
			envPGntCrt.Settei(fcPGntCrt, MessageTranslator.TransMsg(33569), OptSeiban);
			fcPDelv.SetMenu(fcN_Plan, MessageTranslator.TransMsg(4665), OptDelv, false);
			envPDelv.Settei(fcPDelv, MessageTranslator.TransMsg(41917), OptDelv);
			// Each business branch gets one OutPutData... node through SetOutPutData, which takes
			// only a parent and a text.
			OutPutDataPlan.SetOutPutData(fcN_Plan, MessageTranslator.TransMsg(31251));
			fcPChng.SetMenu(fcN_Plan, MessageTranslator.TransMsg(46160), OptDaitai, false);

			fcN_Mate.SetMenu(fcRoot, MessageTranslator.TransMsg(26292), false);
			// fcPApprove, its three authority functions and its setting envApprove are all passed
			// OptNaibuTou.
			fcPApprove.SetMenu(fcN_Mate, MessageTranslator.TransMsg(26293), OptNaibuTou, false);
			fcApproveAuthority1.SetFunc(fcPApprove, MessageTranslator.TransMsg(37463), OptNaibuTou);
			fcApproveAuthority2.SetFunc(fcPApprove, MessageTranslator.TransMsg(37464), OptNaibuTou);
			fcApproveAuthority3.SetFunc(fcPApprove, MessageTranslator.TransMsg(37465), OptNaibuTou);
			envApprove.Settei(fcPApprove, MessageTranslator.TransMsg(26295), OptNaibuTou);
			fcPrinMate.SetMenu(fcN_Mate, MessageTranslator.TransMsg(45224), true);
			fcPrinM_Sagy.SetFunc(fcPrinMate, MessageTranslator.TransMsg(45225));
			fcPrinM_Hatu.SetFunc(fcPrinMate, MessageTranslator.TransMsg(45224));
			fcPrinM_Gai.SetFunc(fcPrinMate, MessageTranslator.TransMsg(45293));
			fcPrinM_Shikyu.SetFunc(fcPrinMate, MessageTranslator.TransMsg(45294));
			fcPrinM_Honjitu.SetFunc(fcPrinMate, MessageTranslator.TransMsg(30875));
			envAInputM.Settei(fcN_Mate, MessageTranslator.TransMsg(33844), "");
			envAInputM_Shori.Settei(envAInputM, MessageTranslator.TransMsg(26332), "");
			fcAInptM.SetMenu(fcN_Mate, MessageTranslator.TransMsg(30162), true);
			// The fcAInptM_ and fcAInptK_ letter entries pass true to SetFunc, while the _Sagy,
			// _Hatu, _Gai and _Shikyu entries use the two-argument form. Both groups reuse message
			// numbers 26301 to 26313, 39350 and 45295 to 45298. Their texts are therefore
			// identical, and GetTFuncByText can only return the first such item in AllFuncList.
			fcAInptM_J.SetFunc(fcAInptM, MessageTranslator.TransMsg(26301), true);
			fcAInptM_M.SetFunc(fcAInptM, MessageTranslator.TransMsg(26302), true);
			fcAInptM_K.SetFunc(fcAInptM, MessageTranslator.TransMsg(26303), true);
			fcAInptM_N.SetFunc(fcAInptM, MessageTranslator.TransMsg(26304), true);
			fcAInptM_L.SetFunc(fcAInptM, MessageTranslator.TransMsg(26305), true);
			fcAInptM_I.SetFunc(fcAInptM, MessageTranslator.TransMsg(26306), true);
			fcAInptM_F.SetFunc(fcAInptM, MessageTranslator.TransMsg(26307), true);
			fcAInptM_T.SetFunc(fcAInptM, MessageTranslator.TransMsg(26308), true);
			fcAInptM_G.SetFunc(fcAInptM, MessageTranslator.TransMsg(26309), true);
			fcAInptM_B.SetFunc(fcAInptM, MessageTranslator.TransMsg(26310), true);
			fcAInptM_Z.SetFunc(fcAInptM, MessageTranslator.TransMsg(26311), true);
			fcAInptM_Q.SetFunc(fcAInptM, MessageTranslator.TransMsg(39350), true);
			fcAInptM_U.SetFunc(fcAInptM, MessageTranslator.TransMsg(26312), true);
			fcAInptM_D.SetFunc(fcAInptM, MessageTranslator.TransMsg(26313), true);
			fcAInptM_Sagy.SetFunc(fcAInptM, MessageTranslator.TransMsg(45295));
			fcAInptM_Hatu.SetFunc(fcAInptM, MessageTranslator.TransMsg(45296));
			fcAInptM_Gai.SetFunc(fcAInptM, MessageTranslator.TransMsg(45297));
			fcAInptM_Shikyu.SetFunc(fcAInptM, MessageTranslator.TransMsg(45298));
			envAInptM.Settei(fcN_Mate, MessageTranslator.TransMsg(26331), "");
			// fcAInptM_Modi hangs under the setting envAInptM, and so does fcDaitai_Shizai further
			// down, not under the menu fcAInptM.
			fcAInptM_Modi.SetFunc(envAInptM, MessageTranslator.TransMsg(38297));
			fcAInptK.SetMenu(fcN_Mate, MessageTranslator.TransMsg(25730), true);
			fcAInptK_J.SetFunc(fcAInptK, MessageTranslator.TransMsg(26301), true);
			fcAInptK_M.SetFunc(fcAInptK, MessageTranslator.TransMsg(26302), true);
			fcAInptK_K.SetFunc(fcAInptK, MessageTranslator.TransMsg(26303), true);
			fcAInptK_N.SetFunc(fcAInptK, MessageTranslator.TransMsg(26304), true);
			fcAInptK_L.SetFunc(fcAInptK, MessageTranslator.TransMsg(26305), true);
			fcAInptK_I.SetFunc(fcAInptK, MessageTranslator.TransMsg(26306), true);
			fcAInptK_F.SetFunc(fcAInptK, MessageTranslator.TransMsg(26307), true);
			fcAInptK_T.SetFunc(fcAInptK, MessageTranslator.TransMsg(26308), true);
			fcAInptK_G.SetFunc(fcAInptK, MessageTranslator.TransMsg(26309), true);
			fcAInptK_B.SetFunc(fcAInptK, MessageTranslator.TransMsg(26310), true);
			fcAInptK_Z.SetFunc(fcAInptK, MessageTranslator.TransMsg(26311), true);
			fcAInptK_Q.SetFunc(fcAInptK, MessageTranslator.TransMsg(39350), true);
			fcAInptK_U.SetFunc(fcAInptK, MessageTranslator.TransMsg(26312), true);
			fcAInptK_D.SetFunc(fcAInptK, MessageTranslator.TransMsg(26313), true);
			fcAInptK_Sagy.SetFunc(fcAInptK, MessageTranslator.TransMsg(45295));
			fcAInptK_Hatu.SetFunc(fcAInptK, MessageTranslator.TransMsg(45296));
			fcAInptK_Gai.SetFunc(fcAInptK, MessageTranslator.TransMsg(45297));
			fcAInptK_Shikyu.SetFunc(fcAInptK, MessageTranslator.TransMsg(45298));
			fcDaitai_Shizai.SetFunc(envAInptM, MessageTranslator.TransMsg(46691));
			// The children of fcPrinMateJitu use messages 46890 to 46907. The children of
			// fcPrinSagyJitu share eight of these: 46890 to 46893, 46900, 46901, 46903 and 46905.
			fcPrinMateJitu.SetMenu(fcN_Mate, MessageTranslator.TransMsg(46814), true);
			fcPrinMateJitu_Sagy.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46890));
			fcPrinMateJitu_Hatu.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46891));
			fcPrinMateJitu_Gai.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46892));
			fcPrinMateJitu_Shikyu.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46893));
			fcPrinMateJitu_AkubuJ.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46894));
			fcPrinMateJitu_AkubuM.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46895));
			fcPrinMateJitu_AkubuK.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46896));
			fcPrinMateJitu_AkubuN.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46897));
			fcPrinMateJitu_AkubuL.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46898));
			fcPrinMateJitu_AkubuI.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46899));
			fcPrinMateJitu_AkubuF.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46900));
			fcPrinMateJitu_AkubuT.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46901));
			fcPrinMateJitu_AkubuG.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46902));
			fcPrinMateJitu_AkubuB.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46903));
			fcPrinMateJitu_AkubuZ.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46904));
			fcPrinMateJitu_AkubuQ.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46905));
			fcPrinMateJitu_AkubuU.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46906));
			fcPrinMateJitu_AkubuD.SetFunc(fcPrinMateJitu, MessageTranslator.TransMsg(46907));
			fcQIrai.SetMenu(fcN_Mate, MessageTranslator.TransMsg(26316), false);
			OutPutDataMate.SetOutPutData(fcN_Mate, MessageTranslator.TransMsg(31252));
			envQIrai.Settei(fcQIrai, MessageTranslator.TransMsg(38144), "");
			// fcWHost and its setting envWHost are both passed OptSCM. fcWHost's flag is false,
			// unlike the print and input menus around it.
			fcWHost.SetMenu(fcN_Mate, MessageTranslator.TransMsg(28358), OptSCM, false);
			envWHost.Settei(fcWHost, MessageTranslator.TransMsg(41543), OptSCM);
			fcPPay.SetMenu(fcN_Mate, MessageTranslator.TransMsg(44102), true);
			fcAPay.SetMenu(fcN_Mate, MessageTranslator.TransMsg(44106), true);

			fcN_Act.SetMenu(fcRoot, MessageTranslator.TransMsg(26317), false);
			fcPrinSagy.SetMenu(fcN_Act, MessageTranslator.TransMsg(45225), true);
			fcPrinS_Sagy.SetFunc(fcPrinSagy, MessageTranslator.TransMsg(45225));
			fcPrinS_Hatu.SetFunc(fcPrinSagy, MessageTranslator.TransMsg(45224));
			fcPrinS_Gai.SetFunc(fcPrinSagy, MessageTranslator.TransMsg(45293));
			fcPrinS_Shikyu.SetFunc(fcPrinSagy, MessageTranslator.TransMsg(45294));
			fcPrinS_Honjitu.SetFunc(fcPrinSagy, MessageTranslator.TransMsg(30875));
			fcPrinSagy_Shori.Settei(fcPrinSagy, MessageTranslator.TransMsg(26332), "");
			fcAInpt.SetMenu(fcN_Act, MessageTranslator.TransMsg(26318), true);
			fcAInpt_J.SetFunc(fcAInpt, MessageTranslator.TransMsg(26319), true);
			fcAInpt_M.SetFunc(fcAInpt, MessageTranslator.TransMsg(26320), true);
			fcAInpt_K.SetFunc(fcAInpt, MessageTranslator.TransMsg(26321), true);
			fcAInpt_N.SetFunc(fcAInpt, MessageTranslator.TransMsg(26322), true);
			fcAInpt_L.SetFunc(fcAInpt, MessageTranslator.TransMsg(26323), true);
			fcAInpt_I.SetFunc(fcAInpt, MessageTranslator.TransMsg(26324), true);
			fcAInpt_F.SetFunc(fcAInpt, MessageTranslator.TransMsg(26307), true);
			fcAInpt_T.SetFunc(fcAInpt, MessageTranslator.TransMsg(26325), true);
			fcAInpt_G.SetFunc(fcAInpt, MessageTranslator.TransMsg(26326), true);
			fcAInpt_B.SetFunc(fcAInpt, MessageTranslator.TransMsg(26327), true);
			fcAInpt_Z.SetFunc(fcAInpt, MessageTranslator.TransMsg(26328), true);
			fcAInpt_Q.SetFunc(fcAInpt, MessageTranslator.TransMsg(39350), true);
			fcAInpt_U.SetFunc(fcAInpt, MessageTranslator.TransMsg(26329), true);
			fcAInpt_D.SetFunc(fcAInpt, MessageTranslator.TransMsg(26330), true);
			fcAInpt_Sagy.SetFunc(fcAInpt, MessageTranslator.TransMsg(45295));
			fcAInpt_Hatu.SetFunc(fcAInpt, MessageTranslator.TransMsg(45296));
			fcAInpt_Gai.SetFunc(fcAInpt, MessageTranslator.TransMsg(45297));
			fcAInpt_Shikyu.SetFunc(fcAInpt, MessageTranslator.TransMsg(45298));
			envAInput.Settei(fcN_Act, MessageTranslator.TransMsg(26331), "");
			// fcAInpt_Modi and fcDaitai hang under the setting envAInput. fcDaitai alone in this
			// group is passed OptDaitai.
			fcAInpt_Modi.SetFunc(envAInput, MessageTranslator.TransMsg(38298));
			envAInput_Shori.Settei(envAInput, MessageTranslator.TransMsg(26332), "");
			envAInput_KAct.Settei(envAInput, MessageTranslator.TransMsg(26333), "");
			envAInput_PAct.Settei(envAInput, MessageTranslator.TransMsg(42892), "");
			envAInput_Excpt.Settei(envAInput, MessageTranslator.TransMsg(26334), "");
			envAInput_HAct.Settei(envAInput, MessageTranslator.TransMsg(26335), "");
			envAInput_Num.Settei(envAInput, MessageTranslator.TransMsg(31253), "");
			fcRevCheck.SetFunc(fcAInpt, MessageTranslator.TransMsg(32932));
			fcDaitai.SetFunc(envAInput, MessageTranslator.TransMsg(46692), OptDaitai);
			fcPrinSagyJitu.SetMenu(fcN_Act, MessageTranslator.TransMsg(46816), true);
			fcPrinSagyJitu_Sagy.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46890));
			fcPrinSagyJitu_Hatu.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46891));
			fcPrinSagyJitu_Gai.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46892));
			fcPrinSagyJitu_Shikyu.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46893));
			fcPrinSagyJitu_AkubuJ.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46908));
			fcPrinSagyJitu_AkubuM.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46909));
			fcPrinSagyJitu_AkubuK.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46910));
			fcPrinSagyJitu_AkubuN.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46911));
			fcPrinSagyJitu_AkubuL.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46912));
			fcPrinSagyJitu_AkubuI.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46913));
			fcPrinSagyJitu_AkubuF.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46900));
			fcPrinSagyJitu_AkubuT.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46901));
			fcPrinSagyJitu_AkubuG.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46914));
			fcPrinSagyJitu_AkubuB.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46903));
			fcPrinSagyJitu_AkubuZ.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46915));
			fcPrinSagyJitu_AkubuQ.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46905));
			fcPrinSagyJitu_AkubuU.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46916));
			fcPrinSagyJitu_AkubuD.SetFunc(fcPrinSagyJitu, MessageTranslator.TransMsg(46917));
			fcAInptH.SetMenu(fcN_Act, MessageTranslator.TransMsg(28361), true);
			fcAInptH_H.SetFunc(fcAInptH, MessageTranslator.TransMsg(31254), true);
			fcAInptH_C.SetFunc(fcAInptH, MessageTranslator.TransMsg(31255), true);
			fcDaitaiH.SetFunc(fcAInptH, MessageTranslator.TransMsg(46693), OptDaitai);
			// fcASing and envSingou are passed OptSingouki, but the four fcASing_ children use the
			// plain two-argument SetFunc.
			fcASing.SetMenu(fcN_Act, MessageTranslator.TransMsg(13938), OptSingouki, false);
			envSingou.Settei(fcASing, MessageTranslator.TransMsg(26338), OptSingouki);
			fcASing_Sagy.SetFunc(fcASing, MessageTranslator.TransMsg(45295));
			fcASing_Hatu.SetFunc(fcASing, MessageTranslator.TransMsg(45296));
			fcASing_Gai.SetFunc(fcASing, MessageTranslator.TransMsg(45297));
			fcASing_Shikyu.SetFunc(fcASing, MessageTranslator.TransMsg(45298));
			// fcPPick and fcAPick take OptHaraidasi and fcQAtok takes OptSeiban. envPick hangs
			// under fcPPick.
			fcPPick.SetMenu(fcN_Act, MessageTranslator.TransMsg(45227), OptHaraidasi, true);
			fcQAtok.SetMenu(fcN_Act, MessageTranslator.TransMsg(33379), OptSeiban, true);
			fcAPick.SetMenu(fcN_Act, MessageTranslator.TransMsg(30201), OptHaraidasi, true);
			envPick.Settei(fcPPick, MessageTranslator.TransMsg(26340), OptHaraidasi);
			fcATAct.SetMenu(fcN_Act, MessageTranslator.TransMsg(32548), true);
			envATAct.Settei(fcATAct, MessageTranslator.TransMsg(32933), "");
			fcARire.SetMenu(fcN_Act, MessageTranslator.TransMsg(33299), OptRireki, true);
			fcASoko.SetMenu(fcN_Act, MessageTranslator.TransMsg(25736), true);
			fcAKens.SetMenu(fcN_Act, MessageTranslator.TransMsg(26337), OptHinsitu, true);
			fcQSeib.SetMenu(fcN_Act, MessageTranslator.TransMsg(34934), OptSeiban, true);
			envQSeib.Settei(fcQSeib, MessageTranslator.TransMsg(34935), "");
			fcAOkur.SetMenu(fcN_Act, MessageTranslator.TransMsg(14766), true);
			envOkur.Settei(fcAOkur, MessageTranslator.TransMsg(26341), "");
			OutPutDataAct.SetOutPutData(fcN_Act, MessageTranslator.TransMsg(31256));

			fcN_Sales.SetMenu(fcRoot, MessageTranslator.TransMsg(26342), false);
			fcJRece.SetMenu(fcN_Sales, MessageTranslator.TransMsg(25943), OptJyuchuu, true);
			fcOrikomiAll.Settei(fcJRece, MessageTranslator.TransMsg(39926), OptJyuchuu);
			fcOrikominouki.Settei(fcJRece, MessageTranslator.TransMsg(39927), OptJyuchuu);
			fcOrikomisyutu.Settei(fcJRece, MessageTranslator.TransMsg(39928), OptJyuchuu);
			fcOrikomiNo.Settei(fcJRece, MessageTranslator.TransMsg(39929), OptJyuchuu);
			envJRece.Settei(fcJRece, MessageTranslator.TransMsg(32934), OptJyuchuu);
			fcJSkyu.SetMenu(fcN_Sales, MessageTranslator.TransMsg(26345), OptJyuchuu, true);
			// fcJNyuk itself is given no option, while its setting envJNyuk is passed OptJyuchuu.
			fcJNyuk.SetMenu(fcN_Sales, MessageTranslator.TransMsg(8879), true);
			envJNyuk.Settei(fcJNyuk, MessageTranslator.TransMsg(26346), OptJyuchuu);
			fcJMitu.SetMenu(fcN_Sales, MessageTranslator.TransMsg(26347), OptProj, true);
			envJMitu.Settei(fcJMitu, MessageTranslator.TransMsg(36117), OptProj);
			fcWTrml.SetMenu(fcN_Sales, MessageTranslator.TransMsg(28362), true);
			envWTrml.Settei(fcWTrml, MessageTranslator.TransMsg(41544), "");
			OutPutDataSales.SetOutPutData(fcN_Sales, MessageTranslator.TransMsg(31258));

			fcN_Shukka.SetMenu(fcRoot, MessageTranslator.TransMsg(26349), false);
			fcJRire.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(45652), OptJyuchuu, true);
			fcJPrin.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(45230), OptJyuchuu, true);
			// This SetMenu overload takes two option fields, OptJyuchuu and OptHaraidasi, before
			// the flag. fcJPick and fcJPAct are the only items BuildFuncList sets up with it.
			fcJPick.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(44529), OptJyuchuu, OptHaraidasi, true);
			fcJPAct.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(44531), OptJyuchuu, OptHaraidasi, true);
			// envJPick, envJPact and envJPrin hang on fcN_Shukka itself rather than on fcJPick,
			// fcJPAct and fcJPrin.
			envJPick.Settei(fcN_Shukka, MessageTranslator.TransMsg(45119), OptJyuchuu);
			envJPact.Settei(fcN_Shukka, MessageTranslator.TransMsg(45120), OptJyuchuu);
			envJPrin.Settei(fcN_Shukka, MessageTranslator.TransMsg(45299), OptJyuchuu);
			fcJInpt.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(25740), OptJyuchuu, true);
			fcJLnkA.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(44884), OptJyuchuu, true);
			// fcJInpt_Modi uses the two-argument SetFunc, while the letter entries S, V, X, R, P
			// and Y pass true.
			fcJInpt_Modi.SetFunc(fcJInpt, MessageTranslator.TransMsg(36329));
			fcJInpt_S.SetFunc(fcJInpt, MessageTranslator.TransMsg(32936), true);
			fcJInpt_V.SetFunc(fcJInpt, MessageTranslator.TransMsg(32937), true);
			fcJInpt_X.SetFunc(fcJInpt, MessageTranslator.TransMsg(32938), true);
			fcJInpt_R.SetFunc(fcJInpt, MessageTranslator.TransMsg(26353), true);
			fcJInpt_P.SetFunc(fcJInpt, MessageTranslator.TransMsg(26354), true);
			fcJInpt_Y.SetFunc(fcJInpt, MessageTranslator.TransMsg(26355), true);
			envJInpt.Settei(fcN_Shukka, MessageTranslator.TransMsg(26331), OptJyuchuu);
			fcPrinRAct.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(46822), OptJyuchuu, true);
			fcPrinRAct_AkubuS.SetFunc(fcPrinRAct, MessageTranslator.TransMsg(46918));
			fcPrinRAct_AkubuV.SetFunc(fcPrinRAct, MessageTranslator.TransMsg(46919));
			fcPrinRAct_AkubuX.SetFunc(fcPrinRAct, MessageTranslator.TransMsg(46920));
			fcPrinRAct_AkubuR.SetFunc(fcPrinRAct, MessageTranslator.TransMsg(46921));
			fcPrinRAct_AkubuP.SetFunc(fcPrinRAct, MessageTranslator.TransMsg(46922));
			fcPrinRAct_AkubuY.SetFunc(fcPrinRAct, MessageTranslator.TransMsg(46923));
			// fcHaiso and fcHLoad are menus passed OptHaiso and false. Their setting envHaiso
			// hangs on fcN_Shukka.
			fcHaiso.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(38602), OptHaiso, false);
			envHaiso.Settei(fcN_Shukka, MessageTranslator.TransMsg(38477), OptHaiso);
			fcHLoad.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(38604), OptHaiso, false);
			fcJOkur.SetMenu(fcN_Shukka, MessageTranslator.TransMsg(26357), OptJyuchuu, true);
			OutPutDataShukka.SetOutPutData(fcN_Shukka, MessageTranslator.TransMsg(31260));

			fcN_Srvc.SetMenu(fcRoot, MessageTranslator.TransMsg(40599), OptSrvc, false);
			fcVSrvc.SetMenu(fcN_Srvc, MessageTranslator.TransMsg(40352), OptSrvc, true);
			fcVRsrv.SetMenu(fcN_Srvc, MessageTranslator.TransMsg(40613), OptSrvc, false);
			envSrvc.Settei(fcN_Srvc, MessageTranslator.TransMsg(40699), OptSrvc);

			fcN_Cost.SetMenu(fcRoot, MessageTranslator.TransMsg(26358), false);
			// Four of the five cost menus pass true with no option. fcQGnkB is passed OptSeiban
			// and fcQGnkL OptRireki.
			fcQCost.SetMenu(fcN_Cost, MessageTranslator.TransMsg(17553), true);
			fcQGnkS.SetMenu(fcN_Cost, MessageTranslator.TransMsg(32606), true);
			fcQGnkI.SetMenu(fcN_Cost, MessageTranslator.TransMsg(15731), true);
			fcQGnkB.SetMenu(fcN_Cost, MessageTranslator.TransMsg(33352), OptSeiban, true);
			fcQGnkL.SetMenu(fcN_Cost, MessageTranslator.TransMsg(21351), OptRireki, true);
			envQAPrice.Settei(fcN_Cost, MessageTranslator.TransMsg(26359), "");
			envQKanniKeisan.Settei(fcN_Cost, MessageTranslator.TransMsg(26360), "");
			envQGenka.Settei(fcN_Cost, MessageTranslator.TransMsg(26361), "");
			OutPutDataCost.SetOutPutData(fcN_Cost, MessageTranslator.TransMsg(31262));
			fcN_Master.SetMenu(fcRoot, MessageTranslator.TransMsg(8876), false);
			envMaster.Settei(fcN_Master, MessageTranslator.TransMsg(26362), "");
			envMaster_Item.Settei(envMaster, MessageTranslator.TransMsg(26363), "");
			envMaster_Prts.Settei(envMaster, MessageTranslator.TransMsg(26364), "");
			envMaster_Other.Settei(envMaster, MessageTranslator.TransMsg(26365), "");
			// fcMTogo is a menu that holds fcQLTog and fcMTmpl. These are the only two menus of
			// this group not placed directly on fcN_Master.
			fcMTogo.SetMenu(fcN_Master, MessageTranslator.TransMsg(44044), true);
			fcQLTog.SetMenu(fcMTogo, MessageTranslator.TransMsg(44091), true);
			fcMItem.SetMenu(fcN_Master, MessageTranslator.TransMsg(755), true);
			fcMSect.SetMenu(fcN_Master, MessageTranslator.TransMsg(1321), true);
			fcMWMan.SetMenu(fcN_Master, MessageTranslator.TransMsg(32546), true);
			fcMPrts.SetMenu(fcN_Master, MessageTranslator.TransMsg(756), true);
			fcMCale.SetMenu(fcN_Master, MessageTranslator.TransMsg(764), true);
			fcMWork.SetMenu(fcN_Master, MessageTranslator.TransMsg(765), OptKoutei, true);
			fcMKout.SetMenu(fcN_Master, MessageTranslator.TransMsg(13055), OptKoutei, true);
			fcMTank.SetMenu(fcN_Master, MessageTranslator.TransMsg(759), true);
			fcMJika.SetMenu(fcN_Master, MessageTranslator.TransMsg(13056), true);
			fcMTeik.SetMenu(fcN_Master, MessageTranslator.TransMsg(33756), OptJyuchuu, true);
			fcMBunk.SetMenu(fcN_Master, MessageTranslator.TransMsg(4468), true);
			fcMDivi.SetMenu(fcN_Master, MessageTranslator.TransMsg(13057), OptMultiLocation, true);
			fcMChng.SetMenu(fcN_Master, MessageTranslator.TransMsg(766), OptFMRP, true);
			fcMInfo.SetMenu(fcN_Master, MessageTranslator.TransMsg(34013), OptMInfo, true);
			envMInfo.Settei(fcMInfo, MessageTranslator.TransMsg(34239), OptMInfo);
			fcMCust.SetMenu(fcN_Master, MessageTranslator.TransMsg(760), OptJyuchuu, true);
			fcMBaik.SetMenu(fcN_Master, MessageTranslator.TransMsg(768), OptJyuchuu, true);
			fcMCurr.SetMenu(fcN_Master, MessageTranslator.TransMsg(758), true);
			fcMBank.SetMenu(fcN_Master, MessageTranslator.TransMsg(9323), OptJyuchuu, true);
			fcMPack.SetMenu(fcN_Master, MessageTranslator.TransMsg(38266), OptHaiso, true);
			fcMVhcl.SetMenu(fcN_Master, MessageTranslator.TransMsg(38334), OptHaiso, true);
			fcMArea.SetMenu(fcN_Master, MessageTranslator.TransMsg(38336), OptHaiso, true);
			fcMSPrt.SetMenu(fcN_Master, MessageTranslator.TransMsg(40350), OptSrvc, true);
			fcMPay.SetMenu(fcN_Master, MessageTranslator.TransMsg(44095), true);
			fcMTmpl.SetMenu(fcMTogo, MessageTranslator.TransMsg(44679), true);
			// The search branch is attached with SetFunc. The SetSearchFrm calls below take an
			// option field only for entries such as fcSWork or fcSMfct.
			fcN_Search.SetFunc(fcRoot, MessageTranslator.TransMsg(34556));
			fcSItem.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(26369));
			fcSTank.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(34842));
			fcSJika.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(34844));
			fcSSect.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(26370));
			fcSCust.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(26371));
			fcSCurr.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(35535));
			fcSZaik.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(35777));
			fcSWork.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(26372), OptKoutei);
			fcSKout.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(26373), OptKoutei);
			fcSSlip.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(28364));
			fcSSAct.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(34240));
			fcSJExcept.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(41582), OptJyuchuu);
			fcSMfct.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(32631), OptSeiban);
			fcSSeib.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(33369), OptSeiban);
			fcSProj.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(33572), OptProj);
			fcSRece.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(26375), OptJyuchuu);
			fcSBaik.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(30016), OptJyuchuu);
			fcSBank.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(32511), OptJyuchuu);
			fcSWMan.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(32510));
			fcSTeik.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(33744), OptProj);
			fcSInfo.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(34020), OptMInfo);
			fcSVhcl.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(38332), OptHaiso);
			fcSPayM.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(44094));
			fcSTogo.SetSearchFrm(fcN_Search, MessageTranslator.TransMsg(44097));
			// OutPutDataMaster is set up after the search forms, but its parent is still
			// fcN_Master.
			OutPutDataMaster.SetOutPutData(fcN_Master, MessageTranslator.TransMsg(31263));
			fcN_KanriD.SetMenu(fcRoot, MessageTranslator.TransMsg(32365), false);
			fcQMMst.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(44393), true);
			fcQZaik.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(26377), true);
			envZaik.Settei(fcQZaik, MessageTranslator.TransMsg(26378), "");
			fcQZold.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(23880), true);
			fcQList.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(34359), true);
			fcQListH.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(26382), true);
			fcQListP.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(45960), true);
			fcQListSH.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(33573), true);
			fcQUkeb.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(26384), true);
			fcJList.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(26385), OptJyuchuu, true);
			envQList.Settei(fcN_KanriD, MessageTranslator.TransMsg(26386), "");
			fcQKaik.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(8564), true);
			envKaik.Settei(fcQKaik, MessageTranslator.TransMsg(26387), "");
			fcJUrik.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(8569), OptJyuchuu, true);
			envUrikSeikyuu.Settei(fcJUrik, MessageTranslator.TransMsg(26388), OptJyuchuu);
			fcQRire.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(4096), OptRireki, true);
			fcQSika.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(8565), true);
			// envRireki and envQuality hang under fcQRire and are passed OptRireki and OptHinsitu
			// respectively.
			envRireki.Settei(fcQRire, MessageTranslator.TransMsg(26389), OptRireki);
			envQuality.Settei(fcQRire, MessageTranslator.TransMsg(26390), OptHinsitu);
			fcQSaiB.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(13367), OptSai, true);
			OutPutDataKanri.SetOutPutData(fcN_KanriD, MessageTranslator.TransMsg(32939));
			fcXQaVw.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(40203), false);

			fcN_Ment.SetMenu(fcRoot, MessageTranslator.TransMsg(6652), false);
			// The ec... maintenance menus pass false and no option. envDeleteOld hangs under
			// ecDeleteOld.
			ecCheck.SetMenu(fcN_Ment, MessageTranslator.TransMsg(26393), false);
			ecReCalc.SetMenu(fcN_Ment, MessageTranslator.TransMsg(28366), false);
			ecDeleteOld.SetMenu(fcN_Ment, MessageTranslator.TransMsg(26395), false);
			envDeleteOld.Settei(ecDeleteOld, MessageTranslator.TransMsg(34936), "");
			ecUpdate.SetMenu(fcN_Ment, MessageTranslator.TransMsg(29468), false);
			fcQFuku.SetMenu(fcN_Ment, MessageTranslator.TransMsg(26399), false);
			fcEnvTana.SetMenu(fcN_Ment, MessageTranslator.TransMsg(26400), true);
			envTana.Settei(fcEnvTana, MessageTranslator.TransMsg(32940), "");
			envTanaYomi.Settei(fcEnvTana, MessageTranslator.TransMsg(40322), "");
			envTanaKaki.Settei(fcEnvTana, MessageTranslator.TransMsg(40323), "");
			fcStartLastDate.Settei(fcN_Ment, MessageTranslator.TransMsg(7724), "");
			fcEnvRirekiZaikoDiff.SetMenu(fcN_Ment, MessageTranslator.TransMsg(21079), OptRireki, false);

			fcS_User.SetMenu(fcRoot, MessageTranslator.TransMsg(26412), false);
			fcEKngn.SetMenu(fcS_User, MessageTranslator.TransMsg(26413), false);
			fcEUser.SetMenu(fcS_User, MessageTranslator.TransMsg(26414), false);
			// envEUser is created with SetMenu under fcS_User. envEGroup, envEUserKanri and
			// envLogIn hang under it.
			envEUser.SetMenu(fcS_User, MessageTranslator.TransMsg(28376), false);
			envEGroup.Settei(envEUser, MessageTranslator.TransMsg(31266), "");
			envEUserKanri.Settei(envEUser, MessageTranslator.TransMsg(13080), "");
			envLogIn.Settei(envEUser, MessageTranslator.TransMsg(31267), "");
			fcSecurity.SetMenu(fcRoot, MessageTranslator.TransMsg(21844), false);
			envSecurity_Teik.Settei(fcSecurity, MessageTranslator.TransMsg(4647), "");
			envSecurity_Plan.Settei(fcSecurity, MessageTranslator.TransMsg(8193), "");
			envSecurity_Denp.Settei(fcSecurity, MessageTranslator.TransMsg(4664), "");
			envSecurity_Act.Settei(fcSecurity, MessageTranslator.TransMsg(9133), "");
			envSecurity_Trace.Settei(fcSecurity, MessageTranslator.TransMsg(43579), OptRireki);
			envSecurity_Hinsitu.Settei(fcSecurity, MessageTranslator.TransMsg(43580), OptHinsitu);
			envSecurity_Rece.Settei(fcSecurity, MessageTranslator.TransMsg(25738), OptJyuchuu);
			envSecurity_RAct.Settei(fcSecurity, MessageTranslator.TransMsg(4674), OptJyuchuu);
			envSecurity_KanriD.Settei(fcSecurity, MessageTranslator.TransMsg(32365), "");
			envSecurity_Master.Settei(fcSecurity, MessageTranslator.TransMsg(12570), "");
			envSecurity_Sys.Settei(fcSecurity, MessageTranslator.TransMsg(26425), "");
			envSecurity_ErrBousi.Settei(fcSecurity, MessageTranslator.TransMsg(44394), "");
			// envSecurity_UserWhere uses SetFunc, unlike the other envSecurity_ items. Every named
			// default role, Admin included, lists it in the third array.
			envSecurity_UserWhere.SetFunc(fcSecurity, MessageTranslator.TransMsg(46628));

			// The write-log items go under the hidden fcNoSet branch. envWriteLogOmitFields...
			// hangs one level lower, under fcWriteLogOmitFields.
			fcWriteLogAllOpe.Settei(fcNoSet, MessageTranslator.TransMsg(26417), OptNaibuTou);
			envWriteLogAllOpeDb.Settei(fcWriteLogAllOpe, MessageTranslator.TransMsg(26418), OptNaibuTou);
			envWriteLogAllOpeMaster.Settei(fcWriteLogAllOpe, MessageTranslator.TransMsg(3960), OptNaibuTou);
			envWriteLogAllOpePlan.Settei(fcWriteLogAllOpe, MessageTranslator.TransMsg(26419), OptNaibuTou);
			envWriteLogAllOpeAct.Settei(fcWriteLogAllOpe, MessageTranslator.TransMsg(26420), OptNaibuTou);
			fcWriteLogOmitFields.Settei(fcWriteLogAllOpe, MessageTranslator.TransMsg(26421), OptNaibuTou);
			envWriteLogOmitFieldsMaster.Settei(fcWriteLogOmitFields, MessageTranslator.TransMsg(3960), OptNaibuTou);
			envWriteLogOmitFieldsPlan.Settei(fcWriteLogOmitFields, MessageTranslator.TransMsg(26419), OptNaibuTou);
			envWriteLogOmitFieldsAct.Settei(fcWriteLogOmitFields, MessageTranslator.TransMsg(26420), OptNaibuTou);
			// fcXMngeVw belongs to the user branch fcS_User, while OutPutDataKanriLog and
			// fcSecretCommand go under fcSecurity.
			fcXMngeVw.SetMenu(fcS_User, MessageTranslator.TransMsg(40700), false);
			OutPutDataKanriLog.SetOutPutData(fcSecurity, MessageTranslator.TransMsg(40701));
			fcSecretCommand.SetFunc(fcSecurity, MessageTranslator.TransMsg(26416));

			fcDatabase.SetMenu(fcRoot, MessageTranslator.TransMsg(26447), false);
			fcConnection.SetMenu(fcDatabase, MessageTranslator.TransMsg(26448), false);
			envDB.SetMenu(fcDatabase, MessageTranslator.TransMsg(45121), false);
			envDB_KetaCale.Settei(envDB, MessageTranslator.TransMsg(26450), "");
			// Here Settei's third argument is a translated message string rather than an option
			// field or an empty string. envDB_View and its children use one message for the text
			// and a different one for that argument.
			envDB_MojiKeta.Settei(envDB, MessageTranslator.TransMsg(26451), MessageTranslator.TransMsg(31275));
			envDB_DecimalPoint.Settei(envDB, MessageTranslator.TransMsg(26453), MessageTranslator.TransMsg(31275));
			envDB_Hais.Settei(envDB, MessageTranslator.TransMsg(38477), OptHaiso);
			envDB_View.Settei(envDB, MessageTranslator.TransMsg(34558), MessageTranslator.TransMsg(34559));
			envDB_ViewGenka.Settei(envDB_View, MessageTranslator.TransMsg(34560), MessageTranslator.TransMsg(34561));
			envDB_ViewKaik.Settei(envDB_View, MessageTranslator.TransMsg(34562), MessageTranslator.TransMsg(34563));
			envDB_ViewUrik.Settei(envDB_View, MessageTranslator.TransMsg(34564), MessageTranslator.TransMsg(34565));
			envDB_ViewChart.Settei(envDB_View, MessageTranslator.TransMsg(40218), MessageTranslator.TransMsg(40219));
			envDBField.Settei(envDB, MessageTranslator.TransMsg(8885), "");
			envBetuDB.Settei(envDB, MessageTranslator.TransMsg(26457), "");
			fcS_Sys.SetMenu(fcRoot, MessageTranslator.TransMsg(26425), false);
			fcSettei.SetMenu(fcRoot, MessageTranslator.TransMsg(45122), false);
			fcSystemDate.Settei(fcSettei, MessageTranslator.TransMsg(11729), "");
			fcFieldKanri.Settei(fcSettei, MessageTranslator.TransMsg(8885), "");
			envConvert.Settei(fcSettei, MessageTranslator.TransMsg(28378), "");
			envConvert_Bumo.Settei(envConvert, MessageTranslator.TransMsg(36494), "");
			envConvert_Cust.Settei(envConvert, MessageTranslator.TransMsg(36495), OptJyuchuu);
			envHardkey.SetMenu(fcSettei, MessageTranslator.TransMsg(3903), false);
			envNetwork.Settei(fcSettei, MessageTranslator.TransMsg(8916), "");
			envUserButton.Settei(fcSettei, MessageTranslator.TransMsg(31269), "");
			envMySelect.Settei(fcSettei, MessageTranslator.TransMsg(31270), "");
			envEMail.Settei(fcSettei, MessageTranslator.TransMsg(26427), "");
			envEMail_Set.Settei(envEMail, MessageTranslator.TransMsg(26428), "");
			envEMail_Server.Settei(envEMail, MessageTranslator.TransMsg(40994), "");
			envEMail_Msg.Settei(envEMail, MessageTranslator.TransMsg(26429), "");
			envEmail_SCM.Settei(fcSettei, MessageTranslator.TransMsg(40995), "");
			envSCMKyoutuu.Settei(envEmail_SCM, MessageTranslator.TransMsg(40996), "");
			envSCMHost.Settei(envEmail_SCM, MessageTranslator.TransMsg(40997), OptSCM);
			envSCMTrml.Settei(envEmail_SCM, MessageTranslator.TransMsg(40998), "");
			envSCM_Msg.Settei(envEmail_SCM, MessageTranslator.TransMsg(41771), "");
			envTashaSys.Settei(fcSettei, MessageTranslator.TransMsg(9197), "");
			envTashaSys_Sales.Settei(envTashaSys, MessageTranslator.TransMsg(26432), OptJyuchuu);
			envGazou.Settei(fcSettei, MessageTranslator.TransMsg(26436), "");
			envYobidasi.Settei(fcSettei, MessageTranslator.TransMsg(26437), "");
			envKanzanTani.Settei(fcSettei, MessageTranslator.TransMsg(26438), "");
			envDousa.Settei(fcSettei, MessageTranslator.TransMsg(26439), "");
			envHyouji.Settei(fcSettei, MessageTranslator.TransMsg(26440), "");
			envLanguage.Settei(fcSettei, MessageTranslator.TransMsg(35216), "");
			envDropDownList.Settei(fcSettei, MessageTranslator.TransMsg(33574), "");
			envShortCutKey.Settei(fcSettei, MessageTranslator.TransMsg(26441), "");
			envMessage.Settei(fcSettei, MessageTranslator.TransMsg(9259), "");
			envKey.Settei(fcSettei, MessageTranslator.TransMsg(26441), "");
			envPos.Settei(fcSettei, MessageTranslator.TransMsg(264), "");
			envColor.Settei(fcSettei, MessageTranslator.TransMsg(26442), "");
			envPrinFile.Settei(fcSettei, MessageTranslator.TransMsg(32941), "");
			envExcelPrint.Settei(envPrinFile, MessageTranslator.TransMsg(32942), "");
			envDirectPrint.Settei(envPrinFile, MessageTranslator.TransMsg(39930), "");
			envFlgs.Settei(fcSettei, MessageTranslator.TransMsg(28377), "");
			// fcXLogVw is set up among the settings calls, but its parent is fcN_KanriD. Its
			// position in this method does not change where it hangs.
			fcXLogVw.SetMenu(fcN_KanriD, MessageTranslator.TransMsg(43993), true);
			// These menus hang on fcS_Sys. envFields, fcFieldKanri and envDBField all use message
			// 8885, so their texts match.
			envFields.SetMenu(fcS_Sys, MessageTranslator.TransMsg(8885), false);
			envUserFields.SetMenu(fcS_Sys, MessageTranslator.TransMsg(44789), false);
			ecConvert.SetMenu(fcS_Sys, MessageTranslator.TransMsg(28378), false);
			fcConvert_Bumo.SetFunc(ecConvert, MessageTranslator.TransMsg(11320));
			fcConvert_Cust.SetFunc(ecConvert, MessageTranslator.TransMsg(11323), OptJyuchuu);
			fcConvert_Order.SetFunc(ecConvert, MessageTranslator.TransMsg(13079));
			fcXContVw.SetMenu(fcS_Sys, MessageTranslator.TransMsg(26443), false);
			fcTrnDict.SetMenu(fcS_Sys, MessageTranslator.TransMsg(35113), false);
			fcTableVw.SetMenu(fcS_Sys, MessageTranslator.TransMsg(13225), false);
			fcEVerUp.SetMenu(fcS_Sys, MessageTranslator.TransMsg(26444), false);
			// envVerUp is a setting under fcSettei, whereas fcEVerUp just above is a menu under
			// fcS_Sys. Its third argument is again a message string.
			envVerUp.Settei(fcSettei, MessageTranslator.TransMsg(26445), MessageTranslator.TransMsg(31274));
			fcQZaikAct.SetMenu(fcS_Sys, MessageTranslator.TransMsg(38656), OptSeiban, false);
			envQZaikAct.Settei(fcSettei, MessageTranslator.TransMsg(38686), OptSeiban);

			// The text is two messages joined with no separator between them.
			envChara.Settei(fcSettei, MessageTranslator.TransMsg(39042) + MessageTranslator.TransMsg(37748), "");

			envHelp.Settei(fcSettei, MessageTranslator.TransMsg(3865), "");

			// The dashboard menus all pass false and no option. envDashBoard and OutPutDataChart
			// complete the branch.
			fcDashBoard.SetMenu(fcRoot, MessageTranslator.TransMsg(33545), false);
			fcShincP.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40052), false);
			fcShincJ.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40115), false);
			fcNouritu.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40116), false);
			fcCostDown.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40105), false);
			fcJyuchuuTehai.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40117), false);
			fcBudomari.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40118), false);
			fcZaikSuii.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40119), false);
			fcTeitai.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40156), false);
			fcSeisanDaka.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40120), false);
			fcMaster.SetMenu(fcDashBoard, MessageTranslator.TransMsg(40121), false);
			envDashBoard.Settei(fcDashBoard, MessageTranslator.TransMsg(40122), "");
			OutPutDataChart.SetOutPutData(fcDashBoard, MessageTranslator.TransMsg(40075));

			// Every operation-log summary menu under fcMentLog passes OptNaibuTou and false. Their
			// setting envMentLog is placed under fcSecurity, while OutPutDataMentLog stays under
			// fcMentLog.
			fcMentLog.SetMenu(fcRoot, MessageTranslator.TransMsg(36332), false);
			fcQLSlp.SetMenu(fcMentLog, MessageTranslator.TransMsg(36930), OptNaibuTou, false);
			fcQLSAC.SetMenu(fcMentLog, MessageTranslator.TransMsg(36379), OptNaibuTou, false);
			fcQLHik.SetMenu(fcMentLog, MessageTranslator.TransMsg(36931), OptNaibuTou, false);
			fcQLHAc.SetMenu(fcMentLog, MessageTranslator.TransMsg(36380), OptNaibuTou, false);
			fcQLRec.SetMenu(fcMentLog, MessageTranslator.TransMsg(36381), OptNaibuTou, false);
			fcQLRAc.SetMenu(fcMentLog, MessageTranslator.TransMsg(36382), OptNaibuTou, false);
			fcQLPAc.SetMenu(fcMentLog, MessageTranslator.TransMsg(36621), OptNaibuTou, false);
			fcQLHed.SetMenu(fcMentLog, MessageTranslator.TransMsg(37545), OptNaibuTou, false);
			fcQLItm.SetMenu(fcMentLog, MessageTranslator.TransMsg(37547), OptNaibuTou, false);
			fcQLSct.SetMenu(fcMentLog, MessageTranslator.TransMsg(37553), OptNaibuTou, false);
			fcQLMan.SetMenu(fcMentLog, MessageTranslator.TransMsg(37565), OptNaibuTou, false);
			fcQLPrt.SetMenu(fcMentLog, MessageTranslator.TransMsg(37567), OptNaibuTou, false);
			fcQLCur.SetMenu(fcMentLog, MessageTranslator.TransMsg(37561), OptNaibuTou, false);
			fcQLTnk.SetMenu(fcMentLog, MessageTranslator.TransMsg(37573), OptNaibuTou, false);
			fcQLBnk.SetMenu(fcMentLog, MessageTranslator.TransMsg(37571), OptNaibuTou, false);
			fcQLDiv.SetMenu(fcMentLog, MessageTranslator.TransMsg(37569), OptNaibuTou, false);
			fcQLChg.SetMenu(fcMentLog, MessageTranslator.TransMsg(37559), OptNaibuTou, false);
			fcQLKou.SetMenu(fcMentLog, MessageTranslator.TransMsg(37557), OptNaibuTou, false);
			fcQLJik.SetMenu(fcMentLog, MessageTranslator.TransMsg(37555), OptNaibuTou, false);
			fcQLCal.SetMenu(fcMentLog, MessageTranslator.TransMsg(37645), OptNaibuTou, false);
			fcQLCst.SetMenu(fcMentLog, MessageTranslator.TransMsg(37577), OptNaibuTou, false);
			fcQLBai.SetMenu(fcMentLog, MessageTranslator.TransMsg(37575), OptNaibuTou, false);
			fcQLTek.SetMenu(fcMentLog, MessageTranslator.TransMsg(37550), OptNaibuTou, false);
			fcQLWrk.SetMenu(fcMentLog, MessageTranslator.TransMsg(37563), OptNaibuTou, false);
			fcQLZai.SetMenu(fcMentLog, MessageTranslator.TransMsg(37646), OptNaibuTou, false);
			fcQLPyA.SetMenu(fcMentLog, MessageTranslator.TransMsg(46115), OptNaibuTou, false);
			fcQLNyk.SetMenu(fcMentLog, MessageTranslator.TransMsg(46117), OptNaibuTou, false);
			fcQLSky.SetMenu(fcMentLog, MessageTranslator.TransMsg(46119), OptNaibuTou, false);

			envMentLog.Settei(fcSecurity, MessageTranslator.TransMsg(36383), "");

			OutPutDataMentLog.SetOutPutData(fcMentLog, MessageTranslator.TransMsg(46375));

			// envSecurity_Approve is set up here, apart from the other envSecurity_ settings, and
			// is passed OptNaibuTou.
			envSecurity_Approve.Settei(fcSecurity, MessageTranslator.TransMsg(26293), OptNaibuTou);
			#region 設定系
			// The settings-branch items all pass an empty string to Settei, except fcN_Cmpny,
			// which is a menu under fcN_Settei.
			fcN_Settei.SetMenu(fcRoot, MessageTranslator.TransMsg(26402), false);
			fcN_Cmpny.SetMenu(fcN_Settei, MessageTranslator.TransMsg(13097), false);
			envOrders.Settei(fcN_Settei, MessageTranslator.TransMsg(31278), "");
			envOrders_All.Settei(envOrders, MessageTranslator.TransMsg(28371), "");
			envOrders_Denp.Settei(envOrders, MessageTranslator.TransMsg(45123), "");
			envOrders_Hand.Settei(envOrders, MessageTranslator.TransMsg(45124), "");
			envOrders_Rece.Settei(envOrders, MessageTranslator.TransMsg(45125), "");
			envOrders_Pay.Settei(envOrders, MessageTranslator.TransMsg(45126), "");
			envDesName.Settei(fcN_Settei, MessageTranslator.TransMsg(31279), "");
			envVolKanzan.Settei(fcN_Settei, MessageTranslator.TransMsg(26403), "");
			envQCurr.Settei(fcN_Settei, MessageTranslator.TransMsg(26410), "");
			envGyoumuDousa.Settei(fcN_Settei, MessageTranslator.TransMsg(26439), "");
			envBunrClor.Settei(fcN_Settei, MessageTranslator.TransMsg(26404), "");
			envKetasuuHasuuCale_Hasuu.Settei(fcN_Settei, MessageTranslator.TransMsg(26405), "");
			envKetasuuHasuuCale_Cale.Settei(fcN_Settei, MessageTranslator.TransMsg(26406), "");
			envKetasuuHasuuCale_DateFormat.Settei(fcN_Settei, MessageTranslator.TransMsg(26407), "");
			envKetasuuHasuuCale_DayShift.Settei(fcN_Settei, MessageTranslator.TransMsg(26408), "");
			envKetasuuHasuuCale_NumFormat.Settei(fcN_Settei, MessageTranslator.TransMsg(39043), "");
			envTenkai.Settei(fcN_Settei, MessageTranslator.TransMsg(28375), "");
			// The special operations are attached with SetFunc under fcTokubetuOpe. envForm and
			// the level settings follow directly on fcRoot.
			fcTokubetuOpe.SetFunc(fcRoot, MessageTranslator.TransMsg(36384));
			fcXSQL.SetFunc(fcTokubetuOpe, MessageTranslator.TransMsg(26458));
			fcHenkan.SetFunc(fcTokubetuOpe, MessageTranslator.TransMsg(26461));
			fcMsgSWFukkatu.SetFunc(fcTokubetuOpe, MessageTranslator.TransMsg(26462));
			fcNoShutDown.SetFunc(fcTokubetuOpe, MessageTranslator.TransMsg(36708));
			fcKaijyoDoing.SetFunc(fcTokubetuOpe, MessageTranslator.TransMsg(39296));
			fcCanSetOther.SetFunc(fcTokubetuOpe, MessageTranslator.TransMsg(31277));
			envForm.SetFunc(fcRoot, MessageTranslator.TransMsg(43568));
			envTenkaigyaku.SetFunc(envForm, MessageTranslator.TransMsg(43569));
			fcAllLevelSettei.SetMenu(fcRoot, MessageTranslator.TransMsg(45039), false);
			fcGrpLevelSettei.SetMenu(fcRoot, MessageTranslator.TransMsg(45041), false);
			fcPrvLevelSettei.SetMenu(fcRoot, MessageTranslator.TransMsg(45040), false);
			fcN_UserForm.SetFunc(fcRoot, MessageTranslator.TransMsg(46083));
			fcN_UserSearchForm.SetFunc(fcRoot, MessageTranslator.TransMsg(46121));
			OutPutDataUserForm.SetOutPutData(fcN_UserForm, MessageTranslator.TransMsg(46122));
			#endregion
			// Options are configured only after every item that refers to them has been set up.
			// ReadFuncs calls SetOptions a second time after loading stored values.
			SetOptions();

			// User forms are loaded only when the table definitions report the form table as
			// created. Without that table the catalog holds just its fixed fields.
			if (AppStartup.Teigi.GetTable(AppStartup.EFrmTbl).IsCreated) {
				MakeUserFormFuncList();
			}
		}

		/// <summary>
		/// Gives fcOptRoot and each Opt field a name and a number through AddOpt. fcOptRoot uses a
		/// translated message. The others take their name from LicenseCore.OptNameList indexed by
		/// an OptCd value. OptHinsitu and OptSai pass 2 and all others pass 1. OptHaiso reads the
		/// PTJBi entry and OptMInfo the BMInfo entry, not entries named after themselves. OptPull
		/// and OptMultiPlant are configured here although BuildFuncList passes neither to any item.
		/// </summary>
		private void SetOptions() {
			#region オプション
			fcOptRoot.AddOpt(MessageTranslator.TransMsg(3234), 1);

			OptFMRP.AddOpt(LicenseCore.OptNameList[OptCd.FMRP], 1);

			OptSetSeisan.AddOpt(LicenseCore.OptNameList[OptCd.SetSeisan], 1);

			OptHeijyun.AddOpt(LicenseCore.OptNameList[OptCd.Heijyun], 1);
			OptMultiLocation.AddOpt(LicenseCore.OptNameList[OptCd.MultiLocation], 1);
			OptBumoGant.AddOpt(LicenseCore.OptNameList[OptCd.BumoGant], 1);
			OptKoutei.AddOpt(LicenseCore.OptNameList[OptCd.Koutei], 1);
			OptHaraidasi.AddOpt(LicenseCore.OptNameList[OptCd.Haraidasi], 1);
			OptTransaction.AddOpt(LicenseCore.OptNameList[OptCd.Transaction], 1);
			OptSingouki.AddOpt(LicenseCore.OptNameList[OptCd.Singouki], 1);
			OptJyuchuu.AddOpt(LicenseCore.OptNameList[OptCd.Jyuchuu], 1);

			OptRireki.AddOpt(LicenseCore.OptNameList[OptCd.Rireki], 1);

			OptHinsitu.AddOpt(LicenseCore.OptNameList[OptCd.Hinsitu], 2);

			OptSeiban.AddOpt(LicenseCore.OptNameList[OptCd.Seiban], 1);
			OptProj.AddOpt(LicenseCore.OptNameList[OptCd.Proj], 1);

			OptMInfo.AddOpt(LicenseCore.OptNameList[OptCd.BMInfo], 1);
			OptSCM.AddOpt(LicenseCore.OptNameList[OptCd.SCM], 1);
			OptNaibuTou.AddOpt(LicenseCore.OptNameList[OptCd.NaibuTou], 1);
			OptPull.AddOpt(LicenseCore.OptNameList[OptCd.Pull], 1);
			OptMultiPlant.AddOpt(LicenseCore.OptNameList[OptCd.MultiPlant], 1);
			OptDelv.AddOpt(LicenseCore.OptNameList[OptCd.Delv], 1);
			OptSai.AddOpt(LicenseCore.OptNameList[OptCd.Sai], 2);

			OptHaiso.AddOpt(LicenseCore.OptNameList[OptCd.PTJBi], 1);
			OptSrvc.AddOpt(LicenseCore.OptNameList[OptCd.Srvc], 1);

			OptDaitai.AddOpt(LicenseCore.OptNameList[OptCd.Daitai], 1);
			#endregion
		}

		/// <summary>
		/// ・MakeRoleListの初期化。各権限の使用可能な機能の定義
		/// ・TXMNGEテーブルにRoleがない時に書き込む
		/// </summary>
		public void MakeRoleListDef() {
			// Rebuilds the default role set. It empties AllRoleList, then calls SetRole on a new
			// Role for each of eighteen named roles, passing a name and three FuncItem arrays, and
			// finally calls SetSiyouOptRole on one more Role. The local Role variables are not
			// read again after their call. MakeFunctionList runs this method when the management
			// table holds no ordinary role rows.
			AllRoleList.Clear();

			// 全権限
			Role roleAdmin = new Role();
			// Admin's first array holds fcRoot and the three level settings, and its second array
			// is empty. Its third array lists single entries of the input, print and signal groups
			// plus envSecurity_UserWhere. Admin is the only role that puts fcRoot in the first
			// array. Every other role puts fcRoot in the second.
			roleAdmin.SetRole("Admin", new FuncItem[]{
				fcRoot, fcAllLevelSettei, fcGrpLevelSettei,fcPrvLevelSettei

			}, new FuncItem[]{}, new FuncItem[]{
				fcAInpt_Hatu,fcAInpt_Gai,fcAInpt_Shikyu,fcAInptK_Sagy,fcAInptM_Sagy,
				fcPrinS_Hatu,fcPrinS_Gai,fcPrinS_Shikyu, fcPrinM_Sagy,
				fcASing_Hatu, fcASing_Gai, fcASing_Shikyu,
				fcAInptM_D, fcAInptM_J, fcAInptM_K, fcAInptM_N,fcAInptM_L,
				fcAInptM_I, fcAInptM_F, fcAInptM_T,fcAInptM_G,fcAInptM_B,fcAInptM_Z,fcAInptM_Q,fcAInptM_U,
				fcAInptK_T, envSecurity_UserWhere,
				fcPrinMateJitu_Sagy,fcPrinMateJitu_AkubuT,
				fcPrinSagyJitu_Hatu,fcPrinSagyJitu_Gai,fcPrinSagyJitu_Shikyu,
			});

			// 生産部門の責任者のためのセット権限
			Role roleSeizouSekinin = new Role();
			// Leader roles such as this one list fcGrpLevelSettei in the first array and
			// fcAllLevelSettei in the second. This one names whole branches (fcN_Plan, fcN_Act,
			// fcN_Settei, fcN_Teikei, fcN_KanriD, fcN_Ment, fcN_Master) plus fcHenkan and
			// fcCanSetOther.
			roleSeizouSekinin.SetRole("SeizouSekinin", new FuncItem[]{
				fcN_Plan, 	fcN_Act, fcN_Settei, fcN_Teikei, fcN_KanriD, fcN_Ment, fcN_Master,
				fcHenkan,fcCanSetOther,envForm, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[] {
				fcRoot, fcXLogVw, fcAllLevelSettei
			},
				new FuncItem[]{
				fcAInpt_Hatu,fcAInpt_Gai,fcAInpt_Shikyu, fcSecurity, fcASing_Hatu,fcASing_Gai,fcASing_Shikyu,
				fcXMngeVw, fcXSQL, fcSecretCommand,
				fcPrinS_Hatu,fcPrinS_Gai,fcPrinS_Shikyu, fcPrinM_Sagy, fcS_User,
				fcTableVw,fcNoShutDown, fcKaijyoDoing
					,fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere,
				fcPrinSagyJitu_Hatu,fcPrinSagyJitu_Gai,fcPrinSagyJitu_Shikyu
             });

			// 生産計画の担当者のためのセット権限
			Role roleKeikakuSakusei = new Role();
			// Staff roles such as this one put both fcAllLevelSettei and fcGrpLevelSettei in the
			// second array. This one's first array adds fcETeik to fcN_Plan.
			roleKeikakuSakusei.SetRole("KeikakuSakusei", new FuncItem[]{
				fcN_Plan, fcETeik,envForm, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand, fcS_User,
				fcTableVw, fcNoShutDown, fcKaijyoDoing,
				fcPrinM_Sagy, fcPrinS_Hatu,fcPrinS_Gai,fcPrinS_Shikyu,
				fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
			});

			// 工程管理の担当者のためのセット権限
			Role rolekouteiKanri = new Role();
			// Its second array holds envAInput, fcJInpt and envJInpt besides fcRoot, fcXLogVw and
			// two level settings. Its third array also contains fcPrinMate.
			rolekouteiKanri.SetRole("kouteiKanri", new FuncItem[]{
				fcN_Act, envForm,fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, envAInput, fcJInpt, envJInpt
				,fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			}, new FuncItem[]{
				fcAInpt_Hatu,fcAInpt_Gai,fcAInpt_Shikyu, fcASing_Hatu,fcASing_Gai,fcASing_Shikyu, fcSecurity,
				fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand,fcPrinS_Hatu,fcPrinS_Gai,
				fcPrinS_Shikyu, fcPrinMate, fcS_User, fcTableVw
				,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere,
				fcPrinSagyJitu_Hatu,fcPrinSagyJitu_Gai,fcPrinSagyJitu_Shikyu
			});

			// 資材部門の責任者のためのセット権限
			Role roleSizaiSekinin = new Role();
			// Like SeizouSekinin, but built around fcN_Mate instead of fcN_Plan and fcN_Act. Its
			// first array also holds fcPApprove, and its third includes fcPrinSagy.
			roleSizaiSekinin.SetRole("SizaiSekinin", new FuncItem[]{
				fcN_Mate, fcN_Settei, fcN_Teikei, fcN_KanriD, fcN_Ment, fcN_Master,
				fcHenkan,fcPApprove,fcCanSetOther,envForm, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei
			},new FuncItem[]{
				fcAInptK_Sagy,fcAInptM_Sagy, fcSecurity, fcXMngeVw, fcXSQL, fcSecretCommand
					,fcPrinSagy, fcPrinM_Sagy, fcS_User, fcTableVw, fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere,
				fcPrinMateJitu_Sagy,fcPrinMateJitu_AkubuT
			});

			// 資材部門の担当者のためのセット権限
			Role roleSizaiTantou = new Role();
			// The staff counterpart of SizaiSekinin. Its first array holds only fcN_Mate, envForm
			// and fcPrvLevelSettei, and fcHenkan moves to the third array.
			roleSizaiTantou.SetRole("SizaiTantou", new FuncItem[]{
				fcN_Mate,envForm, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			},new FuncItem[]{
				fcAInptK_Sagy,fcAInptM_Sagy, fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand,
				fcPrinSagy, fcPrinM_Sagy, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere,
				fcPrinMateJitu_Sagy,fcPrinMateJitu_AkubuT
			});

			// 検収担当者のためのセット権限
			Role roleKenshuutantou = new Role();
			// Its first array names fcAInptM_Modi, fcAInptM and fcAInptK instead of a branch. The
			// third array lists every fcAInptM letter entry except M and D, together with
			// fcPrinSagy and fcPrinMate.
			roleKenshuutantou.SetRole("Kenshuutantou", new FuncItem[]{
				fcAInptM_Modi, fcAInptM, fcAInptK,envForm, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			},new FuncItem[]{
				fcAInptM_Sagy,fcAInptK_Sagy, fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand,
				fcPrinSagy, fcPrinMate, fcAInptM_J, fcAInptM_K  , fcAInptM_N     ,fcAInptM_L     ,
				fcAInptM_I         ,fcAInptM_F         ,fcAInptM_T       ,fcAInptM_G       ,
				fcAInptM_B          ,fcAInptM_Z         ,fcAInptM_Q     ,fcAInptM_U     ,    fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
				,fcPrinMateJitu_Sagy,fcPrinMateJitu_AkubuT
			});

			// 受入部の担当者のためのセット権限
			Role roleUkeireTantou = new Role();
			// Differs from Kenshuutantou by leaving fcAInptK out of the first array and listing it
			// in the third instead.
			roleUkeireTantou.SetRole("UkeireTantou", new FuncItem[]{
				fcAInptM_Modi, fcAInptM, envForm, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			},new FuncItem[]{
				fcAInptM_Sagy, fcAInptK, fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand,
				fcPrinSagy, fcPrinMate, fcAInptM_J, fcAInptM_K  , fcAInptM_N     ,fcAInptM_L     ,
				fcAInptM_I         ,fcAInptM_F,fcAInptM_T       ,fcAInptM_G       ,
				fcAInptM_B          ,fcAInptM_Z         ,fcAInptM_Q     ,fcAInptM_U     ,    fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
					,fcPrinMateJitu_Sagy,fcPrinMateJitu_AkubuT
			});

			// 営業部門の責任者のためのセット権限
			Role roleEigyouSekinin = new Role();
			// Its first array centres on fcN_Sales with the settings, linkage, management,
			// maintenance and master branches. Its third array, like EigyouTantou's, leaves out
			// fcJSkyu and fcJNyuk.
			roleEigyouSekinin.SetRole("EigyouSekinin", new FuncItem[]{
				fcN_Sales, fcN_Settei, fcN_Teikei, fcN_KanriD, fcN_Ment, fcN_Master,
				fcHenkan, fcCanSetOther,envForm,fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay, envSecurity_UserWhere
			});

			// 出荷部門の責任者のためのセット権限
			Role roleShukkaSekininn = new Role();
			// Its first array centres on fcN_Shukka with the settings, management, maintenance and
			// master branches plus fcHenkan and fcCanSetOther.
			roleShukkaSekininn.SetRole("ShukkaSekininn", new FuncItem[]{
				 fcN_Settei, fcN_KanriD, fcN_Shukka, fcN_Ment, fcN_Master,
				 fcHenkan, fcCanSetOther, envForm, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand,
				fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
			});

			// 営業部門の担当者のためのセット権限
			Role roleEigyouTantou = new Role();
			// The staff counterpart of EigyouSekinin. Its first array holds fcN_Sales and fcETeik,
			// and its third again lacks fcJSkyu and fcJNyuk.
			roleEigyouTantou.SetRole("EigyouTantou", new FuncItem[]{
				fcN_Sales, fcETeik,envForm, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay, envSecurity_UserWhere
			});

			// 出荷部門担当者のためのセット権限
			Role roleShukkaTantou = new Role();
			// fcJInpt is the only business item in its first array. Its setting envJInpt goes to
			// the second array with fcRoot.
			roleShukkaTantou.SetRole("ShukkaTantou", new FuncItem[]{
				fcJInpt,envForm, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, envJInpt, fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
			});

			// 原価責任者のためのセット権限
			Role roleGenkaSekinin = new Role();
			// Its first array combines fcN_Cost with the settings, master and management branches.
			roleGenkaSekinin.SetRole("GenkaSekinin", new FuncItem[]{
				fcN_Cost, fcN_Settei, fcN_Master,fcN_KanriD, envForm, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
			});

			// 会計責任者のためのセット権限
			Role roleKeiriSekinin = new Role();
			// The two Keiri roles put fcPPay, fcAPay, fcMPay, fcJSkyu and fcJNyuk in the first
			// array. Most other roles list these in the third.
			roleKeiriSekinin.SetRole("KeiriSekinin", new FuncItem[]{
				fcPPay, fcAPay, fcMPay,fcJSkyu, fcJNyuk, envForm, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, envSecurity_UserWhere
			});

			// 会計担当者のためのセット権限
			Role roleKeiriTantou = new Role();
			// The staff counterpart of KeiriSekinin, with fcGrpLevelSettei moved to the second
			// array.
			roleKeiriTantou.SetRole("KeiriTantou", new FuncItem[]{
				fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envForm, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei,fcGrpLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, envSecurity_UserWhere
			});

			// 製品設計部門の責任者のためのセット権限
			Role roleSekkeiSekinin = new Role();
			// Its first array names single master items, fcMItem, fcMPrts, fcMInfo and the setting
			// envMInfo, rather than a whole branch.
			roleSekkeiSekinin.SetRole("SekkeiSekinin", new FuncItem[]{
				fcMItem, fcMPrts, fcMInfo, envMInfo,envForm, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
			});

			// システム管理者のためのセット権限
			Role roleSystemKanri = new Role();
			// Besides Admin, this is the only role whose first array holds all three level
			// settings. That array also has fcS_Sys, fcSettei, fcXSQL, envAutoExec and
			// envWriteLogAllOpeDb. Its second array holds just fcRoot and fcXLogVw.
			roleSystemKanri.SetRole("SystemKanri", new FuncItem[]{
				fcS_Sys, envAutoExec, fcXSQL, envWriteLogAllOpeDb, fcHenkan, envForm, fcSettei,
				fcAllLevelSettei, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw
			}, new FuncItem[]{
				fcSecurity, fcXMngeVw, fcSecretCommand, fcPrinSagy, fcPrinMate, fcS_User, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay,fcJSkyu, fcJNyuk, envSecurity_UserWhere
			});

			// ユーザ管理者のためのセット権限
			Role roRoleUserKanri = new Role();
			// Its first array holds fcSecurity and fcS_User. Every other role except Admin places
			// both of these in its third array.
			roRoleUserKanri.SetRole("UserKanri", new FuncItem[]{
				fcSecurity, fcS_User, fcCanSetOther, envForm, fcGrpLevelSettei, fcPrvLevelSettei
			}, new FuncItem[]{
				fcRoot, fcXLogVw, fcAllLevelSettei
			}, new FuncItem[]{
				fcXMngeVw, fcXSQL, fcHenkan, fcSecretCommand,
				fcPrinSagy, fcPrinMate, fcTableVw
					,fcNoShutDown, fcKaijyoDoing, fcPPay, fcAPay, fcMPay ,fcJSkyu, fcJNyuk, envSecurity_UserWhere
			});

			// 使用オプションの権限
			Role roPtRoleSiyouOpt = new Role();
			//使用オプションの権限は別に作る。
			roPtRoleSiyouOpt.SetSiyouOptRole();

		}

		/// <summary>全ファンクション作成</summary>		
		private void InitFuncNames() {
			// Walks every instance field, public or not, and keeps those whose current value is a
			// FuncItem. A null field or a field of another type is skipped. An item that already
			// has a Name keeps it, and the rest take the field name as written, for example
			// fcN_Plan. Writing the value back stores the same object again. ClearFuncList later
			// replaces these names with uppercased ones for public fields.
			foreach (System.Reflection.FieldInfo fi in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)) {
				if (fi.GetValue(this) is FuncItem) {
					FuncItem fc = (FuncItem)fi.GetValue(this);
					if (TextExtensions.isNull(fc.Name)) {
						fc.Name = fi.Name;
					}
					fi.SetValue(this, fc);
				}
			}
		}


		/// <summary>各ユーザ環境で利用できるファンクションのみをリストに格納する</summary>						
		public void MakeFunctionList(SettingStore RL, bool fromDB) {
			// Brings the catalog into a usable state in a fixed order. It counts stored function
			// rows, rebuilds the tree, loads stored item values if there are any, loads or creates
			// roles, and finally links parents and children. With fromDB false both counts stay 0,
			// so the tree is rebuilt and linked, RL is never queried and AllRoleList is left as it
			// was.
			try {
				int cnt = 0;
				if (fromDB) {
					// The SECTION value is the constant FUNCTIONS, already uppercase, quoted
					// through ledgerDb.
					cnt = RL.GetInt("select count(*) from " + AppStartup.MngeTbl + " where SECTION=" + ledgerDb.QuoteValue(cFunc.ToUpper()));
				}

				// Runs before ReadFuncs, so stored values are applied after the built-in setup,
				// not before it.
				BuildFuncList();

				// ReadFuncs runs only when at least one function row exists, so a fresh database
				// keeps the built-in items untouched.
				if (cnt != 0) {
					ReadFuncs();
				}

				cnt = 0;
				if (fromDB) {
					// Counts only ordinary role rows. Rows whose ENTRY is DEFAULTTKENGEN or
					// MYROLENAME and rows whose STRVAL is KOUNYUUOPT are excluded. NotEqOrNull is
					// used for the ENTRY tests.
					cnt = RL.GetInt("select count(*) from " + AppStartup.MngeTbl + " where SECTION=" + ledgerDb.QuoteValue(cRole.ToUpper()) + " and " + AppStartup.LedgerDb.NotEqOrNull("ENTRY", ledgerDb.QuoteValue("DEFAULTTKENGEN")) + " and " + AppStartup.LedgerDb.NotEqOrNull("ENTRY", ledgerDb.QuoteValue("MYROLENAME")) + " and " + AppStartup.LedgerDb.NotEqOrNull("STRVAL", ledgerDb.QuoteValue("KounyuuOpt".ToUpper())));

					if (cnt == 0) {
						// With no ordinary role rows the built-in role set from MakeRoleListDef is
						// used. This method does not write it to the table.
						this.MakeRoleListDef();
					}
					else {
						ReadRoles(RL);
					}

					// Outside Normal system mode an extra Role is created only to call
					// RemoveMikanOpt on it.
					if (AppGlobals.SystemMode != TSystemMode.Normal) {
						Role roSncRoleOpt = new Role();
						roSncRoleOpt.RemoveMikanOpt();
					}
				}

				//子供機能の追加
				SetAllChildren();
			}
			catch (System.Exception ex) {
				// Any exception in the steps above stops the sequence at that point and is shown,
				// not rethrown. Later steps such as SetAllChildren then do not run.
				AppStartup.Err.Show(MessageTranslator.TransMsg(26499), ex);
			}
		}


		/// <summary>
		/// ファンクションの読み出し
		/// </summary>
		/// <param name="nm">ファンクション名</param>
		/// <returns>TFunc：該当するファンクション</returns>
		public FuncItem GetTFunc(string nm) {
			// Exact-key lookup in the sorted index. Callers must pass the uppercased field name,
			// such as FCN_PLAN, or a user form's FORMNAME; the string fcN_Plan finds nothing. An
			// unknown name returns null, and a null name makes SortedList throw
			// ArgumentNullException.
			if (funcs.ContainsKey(nm)) {
				return funcs[nm];
			}
			return null;
		}

		/// <summary>
		/// Linear search over AllFuncList by display text, returning the first match or null.
		/// Several items share a text because BuildFuncList reuses message numbers. For example,
		/// 26331 is used for envAInptM, envAInput and envJInpt, and only the first of these in list
		/// order can be returned.
		/// </summary>
		public FuncItem GetTFuncByText(string txt) {
			foreach (FuncItem fc in AllFuncList) {
				if (fc.Text == txt) {
					return fc;
				}
			}
			return null;
		}

		/// <summary>
		/// Loads stored values into every public FuncItem field except fcRoot. It passes the field
		/// name in its written casing, for example fcN_Plan, not the uppercased Name. User forms
		/// are not fields and are not read here. An exception is shown and ends the loop, which
		/// leaves the later fields unread and skips the second SetOptions call.
		/// </summary>
		private void ReadFuncs() {
			try {
				foreach (System.Reflection.FieldInfo fi in GetType().GetFields()) {
					if (fi.FieldType == typeof(FuncItem)) {
						FuncItem fc = (FuncItem)fi.GetValue(this);
						if (fc != fcRoot) {
							fc.ReadFrom(fi.Name);
						}
					}
				}
				// SetOptions runs again so that the AddOpt calls on the option items come after
				// anything ReadFrom changed.
				SetOptions();
			}
			catch (System.Exception ex) {
				AppStartup.Err.Show("●", ex);
			}
		}


		/// <summary>権限リストをMngeTblテーブルから読み込む</summary>
		private void ReadRoles(SettingStore htv) {
			// Replaces AllRoleList with role rows read from the management table. The query ranks
			// the rows by ENT, which is the numeric ENTRY for ordinary roles and 9999 for the
			// SiyouOpt row. Entries 0, 1 and 2 would therefore come first and SiyouOpt after them.
			// Rows for DEFAULTTKENGEN, MYROLENAME and KounyuuOpt are filtered out.
			AllRoleList.Clear();

			var rc12 = new MngeData2(htv);
			TMngeRc rr;
			rr = default(TMngeRc);
			// Records whether a stored role named SiyouOpt was read. Without one, SetSiyouOptRole
			// builds that role after the loop.
			bool yopyoptexist = false;
			if (rc12.GetSQL("Select m.*,(case when STRVAL=" + ledgerDb.QuoteValue("SiyouOpt")
				+ " then 9999 when STRVAL=" + ledgerDb.QuoteValue("KounyuuOpt")
				+ " then 10000 else " + ledgerDb.SQL.StrToInt("ENTRY") + " end) as ENT from " + AppStartup.MngeTbl + " m where m.SECTION=" + ledgerDb.QuoteValue(cRole.ToUpper())
				+ " and " + AppStartup.LedgerDb.NotEqOrNull("m.ENTRY", ledgerDb.QuoteValue("DEFAULTTKENGEN")) + " and " + AppStartup.LedgerDb.NotEqOrNull("m.ENTRY", ledgerDb.QuoteValue("MYROLENAME")) + " and m.STRVAL<>" + ledgerDb.QuoteValue("KounyuuOpt") + " order by ENT")) {
				do {
					// The whole current row is copied into rr and passed to a new Role's ReadRole.
					// After that only the Role's Name is read.
					rr = rc12.All;
					Role roMngeRole = new Role();
					roMngeRole.ReadRole(rr);
					if (roMngeRole.Name == "SiyouOpt") { yopyoptexist = true; }
				} while (rc12.Next());
			}
			if (yopyoptexist == false) {
				Role roLogSetRole = new Role();
				roLogSetRole.SetSiyouOptRole();
			}
		}

		/// <summary>機能リストの初期設定の為のメンバ削除</summary>
		private void ClearFuncList() {
			// Empties both registries and refills them from every public FuncItem field; GetFields
			// without flags returns only public members. Each item is renamed to its uppercased
			// field name, so fcN_Plan becomes FCN_PLAN. fcClose is renamed too but kept out of
			// both registries. The objects themselves stay the same, so references held elsewhere,
			// such as in GyoumuFuncList, stay valid. User forms from an earlier run are dropped
			// here.
			AllFuncList.Clear();
			funcs.Clear();

			foreach (System.Reflection.FieldInfo fi in GetType().GetFields()) {
				if (fi.FieldType == typeof(FuncItem)) {
					FuncItem fc = (FuncItem)fi.GetValue(this);
					fc.Name = fi.Name.ToUpper();
					if (fc.Name != "FCCLOSE") {
						AllFuncList.Add(fc);
						funcs.Add(fc.Name, fc);
					}
				}
			}
		}

		/// <summary>差し込みフォーム用の機能名</summary>
		public static System.String cAllFunc = MessageTranslator.TransMsg(26254);
		/// <summary>差し込みフォーム用のオプション名</summary>
		public static System.String cAllOpt = MessageTranslator.TransMsg(26255);
		#endregion
		//その他のメソッド
		#region その他のメソッド


		/// <summary>
		/// AllFuncList内に定義されている各々のFuncの
		/// ParentFuncのメンバのChildrenにそのFuncを加える。
		/// </summary>
		public void SetAllChildren() {
			// For each item in AllFuncList, AddFamily records the item itself and each ancestor,
			// and the direct parent records the item through AddChild. Example: if fcPInpt's
			// parent is fcN_Plan and fcN_Plan's is fcRoot, fcPInpt.AddFamily receives fcPInpt,
			// fcN_Plan and fcRoot, and fcN_Plan.AddChild receives fcPInpt. Nothing here clears
			// links left by an earlier call.
			foreach (var fcx in this.AllFuncList) {
				fcx.AddFamily(fcx);
				// f is declared before it is assigned so that the lambda can call itself. It
				// climbs from the given item through ParentFunc and stops at a null parent.
				System.Action<FuncItem> f = null;
				f = (fc) => {
					if (fc != null) {
						fcx.AddFamily(fc);
						if (fc.ParentFunc != null) {
							f(fc.ParentFunc);
						}
					}
				};

				// An item with no parent other than fcRoot or fcOptRoot gets only itself as
				// family, and a message naming it is shown.
				if (fcx.ParentFunc == null) {
					if (TextExtensions.NotIn(fcx, fcRoot, fcOptRoot)) {
						util.MsgS("TFunc ga tadasiku settei site inai mono ari Name=" + fcx.Name);
					}
				}
				else {
					// An item that lists itself as its own parent is not added as its own child.
					if (fcx.ParentFunc != fcx) {
						fcx.ParentFunc.AddChild(fcx);
					}
					f(fcx.ParentFunc);
				}

			}
		}

		/// <summary>
		/// 1.クラス初期化時に、自身で定義したファンクション群（ファイル内の最初に定義しているもの）を
		///   functionsテーブルに登録するためのメソッド
		/// </summary>
		public void WriteAllFuncs() {
			// Writes every item in AllFuncList through WriteTo, including user forms when they
			// were loaded. fcClose is not in the list, so it is not written here.
			foreach (var fc in this.AllFuncList) {
				fc.WriteTo();
			}
		}

		/// <summary>
		/// 2.クラス初期化時に、&lt;AllRoleList&gt;に定義したROLEのデータをMngeTblテーブルにて更新
		/// </summary>
		public void WriteAllRoles() {
			// Writes each role whose isOptItem is false, using its list index as the entry number.
			// A skipped option role still uses up an index: if index 2 is an option role, the
			// written entries are 0, 1, 3 and so on. Existing rows are not deleted first.
			for (int i = 0; i < AllRoleList.Count; i++) {
				if (!AllRoleList[i].isOptItem) { AllRoleList[i].WriteRole(i); }
			}
		}

		/// <summary>AllRoleListの定義されている権限の内容を上書きして、Manageテーブルに登録します</summary>
		public void WriteAllModifyRoles() {
			// First deletes the ordinary role rows, keeping DEFAULTTKENGEN, MYROLENAME and
			// KounyuuOpt rows. Then it writes every role in AllRoleList with its index as the
			// entry number, option roles included, unlike WriteAllRoles. ReportDb.GetInt runs the
			// delete statement. There is no try block, so a failure reaches the caller.
			AppStartup.ReportDb.GetInt("delete from " + AppStartup.MngeTbl + " where SECTION=" + ledgerDb.QuoteValue(cRole.ToUpper())
				+ " and " + AppStartup.LedgerDb.NotEqOrNull("ENTRY", ledgerDb.QuoteValue("DEFAULTTKENGEN")) + " and " + AppStartup.LedgerDb.NotEqOrNull("ENTRY", ledgerDb.QuoteValue("MYROLENAME"))
				+ " and STRVAL<>" + ledgerDb.QuoteValue("KounyuuOpt"));

			for (int i = 0; i < AllRoleList.Count; i++) {
				AllRoleList[i].WriteRole(i);
			}
		}

		/// <summary>
		/// 3.AllRoleListの特定の権限をTXMNGEテーブルに書き込む。
		/// </summary>
		/// <param name="pos">AllRoleList内の位置</param>
		public void WriteRoles(int pos) {
			try {
				// The next entry number is MAX + 1 over numeric entries. This excludes
				// DEFAULTTKENGEN and MYROLENAME, as the other queries do.
				int entryNo = AppStartup.ReportDb.GetInt("Select MAX(" + ledgerDb.SQL.StrToInt("ENTRY") + ") from " + AppStartup.MngeTbl + " where SECTION=" + ledgerDb.QuoteValue(cRole.ToUpper()) + " and " + AppStartup.LedgerDb.NotEqOrNull("ENTRY", ledgerDb.QuoteValue("DEFAULTTKENGEN")) + " and " + AppStartup.LedgerDb.NotEqOrNull("ENTRY", ledgerDb.QuoteValue("MYROLENAME")));
				// Example: if the highest numeric entry among the counted rows is 17, the role is
				// written as entry 18.
				entryNo = entryNo + 1;
				// A pos outside AllRoleList throws inside the try and is only shown, and nothing
				// is written.
				AllRoleList[pos].WriteRole(entryNo);
			}
			catch (System.Exception ex) {
				AppStartup.Err.Show("●", ex);
			}
		}

		/// <summary> posを定義した権限をTxmnge テーブルより削除する。
		/// feature #4512
		/// </summary>
		/// <param name="pos">AllRoleList内の位置</param>
		public void DeleteRoles(int pos) {
			// pos both picks the role from AllRoleList and is passed to DeleteRole. Errors,
			// including an out-of-range pos, are shown with a message and not rethrown. Nothing
			// here removes the role from AllRoleList.
			try {
				AllRoleList[pos].DeleteRole(pos);
			}
			catch (System.Exception ex) {
				AppStartup.Err.Show(MessageTranslator.TransMsg(26501), ex);
			}
		}

		/// <summary>
		/// MyButtonListを作成するときに利用する。
		/// feature #5035
		/// </summary>
		public void ReadMyButton() {
			// Rebuilds MyBtnList from the current user's saved button string in the
			// TXMENU/MYBUTTON content row. Without a ready network only the close button is
			// listed. Each token is looked up as an item name and kept unless the session's right
			// for it equals Kengen.Kaijo. If no row exists, the close button alone is listed and
			// saved as the user's string. An exception also appends fcClose before the error is
			// shown.
			try {
				ContData rrTCont = new ContData();
				TContRc rr;
				rr = default(TContRc);
				//構成を再読させるためにまずリストをクリアする。
				MyBtnList.Clear();
				if (!AppStartup.Network.IsReady) {
					MyBtnList.Add(fcClose);
					return;
				}
				if (rrTCont.GetSQL("Select * from " + AppStartup.ContTbl + " where USERID = " + ledgerDb.QuoteValue(AppGlobals.MyUserID.ToUpper())
					+ " and SECTION = 'TXMENU' and ENTRY = 'MYBUTTON' ")) {
					do {
						rr = rrTCont.All;
						// CutStr takes TextVal by ref and so consumes it, and the loop stops once
						// TextVal has become the empty string. Example: a string whose tokens are
						// FCN_PLAN then FCCLOSE yields fcN_Plan and then fcClose, provided the
						// right for fcN_Plan is not Kaijo.
						while (rr.TextVal != "") {
							FuncItem fc;
							string st = util.CutStr(ref rr.TextVal);
							if (TextExtensions.isNotNull(st)) {
								if (st != "FCCLOSE") {
									// A token that names no item returns null here, and that null
									// is passed to MyKengen as it is.
									fc = GetTFunc(st);
									if (AppStartup.Sessions.MyKengen(fc) != AppGlobals.Kengen.Kaijo) {
										MyBtnList.Add(fc);
									}
								}
								else {
									MyBtnList.Add(fcClose);
								}
							}
						}
					} while (rrTCont.Next());
				}
				else {
					MyBtnList.Add(fcClose);
					// fcClose.Name is FCCLOSE once ClearFuncList has run, which is the same token
					// the read loop checks for.
					string str = fcClose.Name;
					this.MyBtnWrite(str);
				}
			}
			catch (System.Exception ex) {
				MyBtnList.Add(fcClose);
				AppStartup.Err.Show(MessageTranslator.TransMsg(26502), ex);
			}
		}

		/// <summary>
		/// Stores strBtn as the current user's button string, under the same uppercased user id,
		/// TXMENU section and MYBUTTON entry that ReadMyButton queries. The record is written with
		/// the prv attribute. Errors are shown with a message and not rethrown.
		/// </summary>
		public void MyBtnWrite(string strBtn) {
			try {
				TContRc rr;
				rr = default(TContRc);
				rr.UserID = AppGlobals.MyUserID.ToUpper();
				rr.Section = "TXMENU";
				rr.Entry = "MYBUTTON";
				rr.TextVal = strBtn;
				contStore.WriteCntRc(rr, AppGlobals.AttribType.prv);
			}
			catch (System.Exception ex) {
				AppStartup.Err.Show(MessageTranslator.TransMsg(26503), ex);
			}
		}

		#region メニュー表示制御

		/// <summary>表示するメニューかどうか</summary>
		public bool HyoujiFuncByAtr(FuncItem fc,AppGlobals.AttribType OyaAtr) {
			// Each wider level also accepts the narrower flags. prv needs havePrv, pub accepts
			// havePrv or havePub, and sys accepts any of the three. Example: an item with only
			// haveSys set is shown under sys but not under pub or prv. Any other attribute value
			// returns false.
			bool func = false;

			if (OyaAtr == AppGlobals.AttribType.prv) {
				if (fc.havePrv) {
					func = true;
				}
			}
			else if (OyaAtr == AppGlobals.AttribType.pub) {
				if (fc.havePrv || fc.havePub) {
					func = true;
				}
			}
			else if (OyaAtr == AppGlobals.AttribType.sys) {
				if (fc.havePrv || fc.havePub || fc.haveSys) {
					func = true;
				}
			}

			return func;
		}

		/// <summary>
		/// Set画面において、ユーザリストに個人を表示するかどうか？
		/// </summary>
		public bool HyoujiSetByAtr(ConfigItem set, string PubUser, AppGlobals.AttribType OyaAtr) {
			// An entry with the same attribute as OyaAtr returns true at once. Under pub, a pub
			// entry, or a prv entry whose PubUser is not ALL, returns true. Under sys, pub and prv
			// entries return true. Under prv, any other attribute returns false. Example: OyaAtr
			// pub with a prv entry whose PubUser is U01 returns true, and the same entry with
			// PubUser ALL returns false.
			bool yn = true;
			if (OyaAtr == set.Attribute) {
				return yn;
			}
			if (OyaAtr == AppGlobals.AttribType.pub) {
				if (set.Attribute == AppGlobals.AttribType.pub || (set.Attribute == AppGlobals.AttribType.prv && PubUser != "ALL")) {
					return yn;
				}
			}
			else if (OyaAtr == AppGlobals.AttribType.sys) {
				if (set.Attribute == AppGlobals.AttribType.pub || set.Attribute == AppGlobals.AttribType.prv || (set.Attribute == AppGlobals.AttribType.sys && PubUser == "ALL")) {
					return yn;
				}
			}
			return false;
		}



		#endregion

		#endregion
	}
}

/*
 * Gathers the shared text of the application: table names, column names, marker values stored in
 * data, condition operators, transaction names, screen wording, choice lists and the items of
 * license mail. Table names and the database user are expression-bodied properties that read
 * AppStartup on every access. They therefore always show its current values, and they must not be
 * read before AppStartup holds them. Screen words and messages are likewise fetched from
 * MessageTranslator on every read rather than stored. The const strings are fixed at compile time
 * and copied into each caller, while a few static fields stay writable for startup or screens to
 * fill in.
 */
namespace AlneNix
{
    public static partial class AppGlobals
    {
        #region 表名（AppStartup の表名をそのまま返す）
        /// <summary>
        /// Each property is a pass-through with no cache: reading ItemTbl twice reads
        /// AppStartup.ItemTbl twice, so a change there is seen here at once.
        /// </summary>
        public static string AActTbl => AppStartup.AActTbl;
        public static string ATrnTbl => AppStartup.ATrnTbl;
        public static string BaikTbl => AppStartup.BaikTbl;
        public static string CaleTbl => AppStartup.CaleTbl;
        public static string ChngTbl => AppStartup.ChngTbl;
        public static string ContTbl => AppStartup.ContTbl;
        public static string CustTbl => AppStartup.CustTbl;
        public static string DenpTbl => AppStartup.DenpTbl;
        public static string DictTbl => AppStartup.DictTbl;
        public static string EPBMTbl => AppStartup.EPBMTbl;
        public static string EfldTbl => AppStartup.EfldTbl;
        public static string GnkLTbl => AppStartup.GnkLTbl;
        public static string HActTbl => AppStartup.HActTbl;
        public static string HTmpTbl => AppStartup.HTmpTbl;
        public static string HeadTbl => AppStartup.HeadTbl;
        public static string HikiTbl => AppStartup.HikiTbl;
        public static string HostTbl => AppStartup.HostTbl;
        public static string HsFcTbl => AppStartup.HsFcTbl;
        public static string IraiTbl => AppStartup.IraiTbl;
        public static string ItemTbl => AppStartup.ItemTbl;
        public static string JrnlTbl => AppStartup.JrnlTbl;
        public static string KoutTbl => AppStartup.KoutTbl;
        public static string LHAcTbl => AppStartup.LHAcTbl;
        public static string LHedTbl => AppStartup.LHedTbl;
        public static string LHikTbl => AppStartup.LHikTbl;
        public static string LPAcTbl => AppStartup.LPAcTbl;
        public static string LRAcTbl => AppStartup.LRAcTbl;
        public static string LRecTbl => AppStartup.LRecTbl;
        public static string LSAcTbl => AppStartup.LSAcTbl;
        public static string LSlpTbl => AppStartup.LSlpTbl;
        public static string LTogTbl => AppStartup.LTogTbl;
        public static string LnkPTbl => AppStartup.LnkPTbl;
        public static string MMstTbl => AppStartup.MMstTbl;
        public static string MngeTbl => AppStartup.MngeTbl;
        public static string PActTbl => AppStartup.PActTbl;
        public static string PayMTbl => AppStartup.PayMTbl;
        public static string ProjTbl => AppStartup.ProjTbl;
        public static string PrtsTbl => AppStartup.PrtsTbl;
        public static string RActTbl => AppStartup.RActTbl;
        public static string ReceTbl => AppStartup.ReceTbl;
        public static string SActTbl => AppStartup.SActTbl;
        public static string SectTbl => AppStartup.SectTbl;
        public static string SeibTbl => AppStartup.SeibTbl;
        public static string SeikTbl => AppStartup.SeikTbl;
        public static string SlipTbl => AppStartup.SlipTbl;
        public static string SrchTbl => AppStartup.SrchTbl;
        public static string TOrgTbl => AppStartup.TOrgTbl;
        public static string TankTbl => AppStartup.TankTbl;
        public static string TimeTbl => AppStartup.TimeTbl;
        public static string TmFcTbl => AppStartup.TmFcTbl;
        public static string TmplTbl => AppStartup.TmplTbl;
        public static string TogoTbl => AppStartup.TogoTbl;
        public static string TrmlTbl => AppStartup.TrmlTbl;
        public static string UfldTbl => AppStartup.UfldTbl;
        public static string UserTbl => AppStartup.UserTbl;
        public static string VBdmrTbl => AppStartup.VBdmrTbl;
        public static string WManTbl => AppStartup.WManTbl;
        public static string WorkTbl => AppStartup.WorkTbl;
        public static string ZLotTbl => AppStartup.ZLotTbl;
        public static string ZOldTbl => AppStartup.ZOldTbl;
        public static string ZaikTbl => AppStartup.ZaikTbl;
        public static string ZaisTbl => AppStartup.ZaisTbl;
        public static string ZuCdTbl => AppStartup.ZuCdTbl;
        /// <remarks>ビュー名の頭文字</remarks>
        public static string CharV = "V";
        /// <remarks>DB のユーザ（Oracle ではスキーマ）</remarks>
        public static string SQLUserName => AppStartup.Config.DataConn.User;
        #endregion

        #region 列名
        /// <summary>
        /// Column names are const, so their text is copied into every caller when compiled;
        /// changing one means rebuilding all code that uses it.
        /// </summary>
        public const string col_CODE = "CODE";
        public const string colBUMO = "BUMO";
        public const string colMAINBUMO = "MAINBUMO";
        public const string col_VENDOR = "VENDOR";
        public const string colINPUTDATE = "INPUTDATE";
        public const string colGENKA = "GENKA";
        public const string colHOKAN = "HOKAN";
        /// <remarks>一覧で色を付ける列（色は隣の区分列の値で決まる）</remarks>
        public const string SeibanFld = "SEIBAN";
        public const string KSeibanFld = "DOSEIBAN";
        public const string FukusuuFld = "DOFUKUSUU";
        public const string NextBumoFld = "NEXTBUMO";
        public const string LinkFld = "PORDER";
        /// <summary>
        /// LinkFld and KBan2Fld both name the PORDER column, so code using either one reads and
        /// writes the same column.
        /// </summary>
        public const string KLinkFld = "LINKSLIP";
        public const string RirekiFld = "PEDA";
        public const string KRirekiFld = "DORIREKIKO";
        public const string KBan1Fld = "KBAN";
        public const string KBan2Fld = "PORDER";
        public const string KouteiFld = "KOUTEI";
        public const string ZaikActFld = "SA";
        /// <remarks>システムメモ欄の長さ</remarks>
        public const int cSysNoteMax = 250;
        #endregion

        #region 決まった値
        /// <remarks>部門・得意先の既定値（起動時に設定 DefaultBumo / DefProjBumo が入る）</remarks>
        public static string cDefBumo = "";
        public static string cProjBumo = "";
        /// <summary>
        /// Looked up by message id 2334 on each read, so it returns whatever MessageTranslator
        /// gives at that moment, not a stored copy.
        /// </summary>
        public static string cDefaultBumoName => MessageTranslator.TransMsg(2334);
        /// <remarks>次工程なし</remarks>
        public const string NotNextBumo = "-";
        /// <remarks>全部門・全品番・全オプション</remarks>
        public const string cnstBumo = "ALL";
        public const string cnstCode = "ALL";
        public const string cnstOpt = "ALL";
        public const string AllOptPrts = "ALL";
        /// <remarks>複数の指図・製番にまたがる時の番号</remarks>
        public const string cFukuSuuPOrder = "*";
        public const string cFukuSuuSeiban = "*";
        /// <remarks>前月残の行の PORDER と、その表示</remarks>
        public const string ZengetuZ_1 = "*Z-1";
        public const string ZengetuZ0 = "*Z0";
        public const string ZengetuZ1 = "*Z1";
        /// <summary>
        /// The lookup key is nameof the property itself, so renaming cZengetuZ_1 changes the key to
        /// the new name and breaks the lookup unless MessageTranslator knows that name.
        /// </summary>
        public static string cZengetuZ_1 => MessageTranslator.TransMsg(nameof(cZengetuZ_1));
        public static string cZengetuZ0 => MessageTranslator.TransMsg(nameof(cZengetuZ0));
        public static string cZengetuZ1 => MessageTranslator.TransMsg(nameof(cZengetuZ1));
        /// <remarks>リモート入力の IDATE</remarks>
        public const string cRemoteInput = "REMOTE";
        /// <remarks>エラー終了でメッセージを出さない印</remarks>
        public const string cNoMsg = "NOMSG";
        /// <remarks>閉じないパネルの Tag</remarks>
        public static readonly object NoClose = "NOCLOSE";
        /// <summary>
        /// Writable, and it ends with a space, so text placed right after it stays separated.
        /// </summary>
        public static string cPreRelease = "PreRelease ";
        public const string cNotNandokuka = "";
        /// <remarks>オプション文字の任意の一文字（SQL の like と同じ）</remarks>
        public const char WildCard = '_';
        /// <summary>
        /// WildCard is only the single-letter SQL LIKE mark. This array also lists the SQL % and
        /// the file-pattern * and ?, so a scan for any of the four finds a wildcard in either
        /// style.
        /// </summary>
        public static char[] WildCards = new char[] { '_', '%', '*', '?' };
        /// <remarks>品番の工程表示で表示しない項目</remarks>
        public static string nnHyoujiItemDataSelectKoku = "";
        public static string KuuhakuStrForMsg = "";
        public static string JrnlIndentSpc = "  ";
        public static string JrnlLeftMargin = " ";
        public const int cMenuBtnLength = 120;
        public const int TButtonPadLeft = 4;
        /// <remarks>ツリーの絵の番号：開いた節</remarks>
        public const int OpenNode = 1;
        /// <remarks>待ち時間（秒、ミリ秒）</remarks>
        public const int LoopDelay = 1;
        /// <summary>
        /// LoopDelay counts seconds and SleepCount milliseconds, so the two are not
        /// interchangeable: one LoopDelay of 1 second equals ten SleepCount waits of 100.
        /// </summary>
        public const int SleepCount = 100;
        public static int RowNumLenOyaForWithku = 3;
        public static int RowNumLenKoForWithku = 3;
        public static int MaxDataCount99 = 99999;
        #endregion

        #region 条件の演算子（画面の表示と内部の印）
        /// <summary>
        /// Each screen symbol pairs by name with an internal code: = with EQ, =* with PEQ, *=* with
        /// INC, &gt;= with LG and &lt;= with SML. The hyphen for none is the same in both forms,
        /// and NOT has no separate code here.
        /// </summary>
        public const string cEQStr = "=";
        public const string cPEQStr = "=*";
        public const string cIncStr = "*=*";
        public const string cLGStr = ">=";
        public const string cSMLStr = "<=";
        public const string cNasiStr = "-";
        public const string cNotStr = "NOT";
        public const string cEQ = "EQ";
        public const string cPEQ = "PEQ";
        public const string cInc = "INC";
        public const string cLG = "LG";
        public const string cSML = "SML";
        public const string cNasi = "-";
        /// <remarks>値の選択肢の「未定義」</remarks>
        public const string cMiteigi = "-";
        #endregion

        #region トランザクション名
        /// <summary>
        /// Henkan_ and Sousa_ end with an underscore, unlike the other transaction names.
        /// </summary>
        public const string cHenkan = "Henkan_";
        public const string cSousa = "Sousa_";
        public const string cCaleTenkai = "CaleTenkai";
        public const string cDhAddTransName = "DhAdd";
        public const string cDhUpdateTransName = "DhUpdate";
        public const string cDhDelTransName = "DhDel";
        public const string cHenkanDoing = "HenkanDoing";
        #endregion

        #region 画面の文言
        /// <summary>
        /// Each property reads MessageTranslator on every access, keyed by its own name through
        /// nameof. The text therefore follows the translator's current answer, and renaming a
        /// property changes its key.
        /// </summary>
        public static string cOpen => MessageTranslator.TransMsg(nameof(cOpen));
        public static string cClose => MessageTranslator.TransMsg(nameof(cClose));
        public static string cCancel => MessageTranslator.TransMsg(nameof(cCancel));
        public static string cTekiyou => MessageTranslator.TransMsg(nameof(cTekiyou));
        public static string cUserNote => MessageTranslator.TransMsg(nameof(cUserNote));
        public static string YoseMigiHe => MessageTranslator.TransMsg(nameof(YoseMigiHe));
        public static string YoseLeftHe => MessageTranslator.TransMsg(nameof(YoseLeftHe));
        public static string cTel => MessageTranslator.TransMsg(nameof(cTel));
        public static string cFMRPKoteiStr2 => MessageTranslator.TransMsg(nameof(cFMRPKoteiStr2));
        public static string cFMRPKoteiStr3 => MessageTranslator.TransMsg(nameof(cFMRPKoteiStr3));
        public static string EndLog => MessageTranslator.TransMsg(nameof(EndLog));
        #endregion

        #region メッセージ
        /// <summary>
        /// Messages follow the same pattern as the screen words: the key is the property name, read
        /// fresh each time.
        /// </summary>
        public static string EndMsg => MessageTranslator.TransMsg(nameof(EndMsg));
        public static string NoTarget => MessageTranslator.TransMsg(nameof(NoTarget));
        public static string PrintControlLockedMsg => MessageTranslator.TransMsg(nameof(PrintControlLockedMsg));
        public static string MsgDoNotInputPriorMonth => MessageTranslator.TransMsg(nameof(MsgDoNotInputPriorMonth));
        public static string MsgDoNotDelPriorMonth => MessageTranslator.TransMsg(nameof(MsgDoNotDelPriorMonth));
        public static string MsgDoNotInputPriorPriorMonth => MessageTranslator.TransMsg(nameof(MsgDoNotInputPriorPriorMonth));
        public static string MsgDoNotDelPriorPriorMonth => MessageTranslator.TransMsg(nameof(MsgDoNotDelPriorPriorMonth));
        public static string MsgDoNotInputNextMonth => MessageTranslator.TransMsg(nameof(MsgDoNotInputNextMonth));
        public static string MsgDoNotDelNextMonth => MessageTranslator.TransMsg(nameof(MsgDoNotDelNextMonth));
        public static string MsgDoNotInputNextMonthNdate => MessageTranslator.TransMsg(nameof(MsgDoNotInputNextMonthNdate));
        public static string ShiboriMsg => MessageTranslator.TransMsg(nameof(ShiboriMsg));
        public static string NoShiboriMsg => MessageTranslator.TransMsg(nameof(NoShiboriMsg));
        public static string cTargetSelectMsg => MessageTranslator.TransMsg(nameof(cTargetSelectMsg));
        public static string cCancelMsg => MessageTranslator.TransMsg(nameof(cCancelMsg));
        public static string cDoPSumiSet => MessageTranslator.TransMsg(nameof(cDoPSumiSet));
        public static string cPrtsChangedMsg => MessageTranslator.TransMsg(nameof(cPrtsChangedMsg));
        public static string cShiftErrMsg => MessageTranslator.TransMsg(nameof(cShiftErrMsg));
        #endregion

        #region 選択肢の一覧（「名前=値:表示;値:表示…」）
        /// <summary>
        /// Each list is rebuilt on every read, calling TransMsg once per choice, which is ten calls
        /// for this one. As a worked case, take DDListPStatus below: splitting at = gives the name
        /// PSTATUS. Splitting the rest at ; then gives eight pairs such as 16:16, where value and
        /// display are the same number and need no translation.
        /// </summary>
        public static string DDListPsumi => "PSUMI=:" + MessageTranslator.TransMsg(31992) + ";P:" + MessageTranslator.TransMsg(31993) + ";Z:" + MessageTranslator.TransMsg(41561)
            + ";N:" + MessageTranslator.TransMsg(37165) + ";B:" + MessageTranslator.TransMsg(43564) + ";I:" + MessageTranslator.TransMsg(31998) + ";W:" + MessageTranslator.TransMsg(31938)
            + ";H:" + MessageTranslator.TransMsg(37163) + ";D:" + MessageTranslator.TransMsg(3770) + ";Q:" + MessageTranslator.TransMsg(43565);
        public static string DDListProjOnly => "PROJONLY=0:" + MessageTranslator.TransMsg(31838) + ";1:" + MessageTranslator.TransMsg(31839) + ";2:" + MessageTranslator.TransMsg(31840)
            + ";3:" + MessageTranslator.TransMsg(31841);
        public static string DDListPStatus => "PSTATUS=0:0;5:5;6:6;7:7;8:8;16:16;17:17;18:18";
        public static string DDListSLevel => "SLEVEL=0:" + MessageTranslator.TransMsg(32140) + ";1:" + MessageTranslator.TransMsg(3232) + ";2:" + MessageTranslator.TransMsg(14598)
            + ";3:" + MessageTranslator.TransMsg(3723);
        /// <summary>
        /// The stored codes are three letters each (CSH, CHK, TRS, BLL, OFS and OTR), each shown
        /// with a translated display.
        /// </summary>
        public static string DDListPayH => "PAYH=CSH:" + MessageTranslator.TransMsg(9372) + ";CHK:" + MessageTranslator.TransMsg(9373) + ";TRS:" + MessageTranslator.TransMsg(33174)
            + ";BLL:" + MessageTranslator.TransMsg(9353) + ";OFS:" + MessageTranslator.TransMsg(9374) + ";OTR:" + MessageTranslator.TransMsg(4200);
        /// <remarks>受注状況の一覧（受注画面が内示回数から作る）</remarks>
        public static string DDListRStatus = "";
        #endregion

        #region ライセンス（メール）
        /// <remarks>メール本文の項目名</remarks>
        public const string cKeyStr = "TXLICENSE";
        /// <summary>
        /// Fixed item names for the mail body, the same text in every language.
        /// </summary>
        public const string cNKey = "NKEY";
        public const string LicenseId = "LID";
        public const string cSendTime = "SENDTIME";
        public const string cStartTime = "STARTTIME";
        public const string cMachineName = "MACHINE";
        public const string cMailTest = "TEST";
        /// <remarks>ライセンス元から返る本文の印</remarks>
        public const string cNotFound = "NOTFOUND";
        public const string cStopSendLicense = "STOPSENDLICENSE";
        public const string cStopRemote = "STOPREMOTE";
        public const string cKadouchuu = "KADOUCHUU";
        public const string cKeikoku = "KEIKOKU";
        /// <summary>
        /// Each reply marker above has a translated counterpart here, looked up by the
        /// counterpart's own name.
        /// </summary>
        public static string cNotFoundStr => MessageTranslator.TransMsg(nameof(cNotFoundStr));
        public static string cStopSendLicenseMsg => MessageTranslator.TransMsg(nameof(cStopSendLicenseMsg));
        public static string cStopRemoteMsg => MessageTranslator.TransMsg(nameof(cStopRemoteMsg));
        public static string cKadouchuuMsg => MessageTranslator.TransMsg(nameof(cKadouchuuMsg));
        public static string cLicenseErrMsg => MessageTranslator.TransMsg(nameof(cLicenseErrMsg));
        /// <remarks>サービスに送る合図（行番号と重ならない負の値）</remarks>
        public const int MailMarkOfStart = -1;
        public const int MailMarkOfStop = -3;
        public const int MailMarkOfTest = -4;
        /// <remarks>メールの既定のポート</remarks>
        public const string csmtp = "587";
        public const string cimap = "143";
        /// <remarks>ライセンス元のメールサーバ（ここでは無い）</remarks>
        public static string SendHost = "";
        public static string ReciveHost = "";
        public static string UsMailHost = "";
        public static string UsMailAdr = "";
        public static string UsMailPW = "";
        public static string FuMailHost = "";
        public static string FuMailAdr = "";
        public static string _StartTime = "";
        public static string _SendTime = "";
        #endregion
    }
}

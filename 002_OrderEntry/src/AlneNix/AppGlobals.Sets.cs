/*
 * Defines the code groups that the rest of the program checks field values against, for DOSEIBAN,
 * DOFUKUSUU, PICKKU/KIGENKUBU, AKUBU, PSUMI/FROMPS and TFieldTp. The display-name and SQL in-list
 * strings are expression-bodied properties built from those arrays on every read, so a change to
 * an array shows up in the next string. It also hands out list-row colours per key from a fixed
 * palette, holding a running counter and a key-to-slot map. It keeps the form and table name lists
 * too. SetTblSet must run after connecting, once the schema-qualified table names on AppStartup
 * are known; it builds the log-table map and the work-table list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
    public static partial class AppGlobals
    {
        #region 製番区分(DOSEIBAN)の組合せ  0:製番なし 1:f 2:b 3:j 4:s
        public static int[] f0_SeibanSet = new int[] { 1, 0 };
        public static int[] fb_SeibanSet = new int[] { 1, 2 };
        public static int[] fbs_SeibanSet = new int[] { 1, 2, 4 };
        /// <summary>
        /// temp_fbs_SeibanSet is a separate array with the same contents as fbs_SeibanSet, so
        /// writing an element into one leaves the other unchanged.
        /// </summary>
        public static int[] temp_fbs_SeibanSet = new int[] { 1, 2, 4 };
        public static int[] bs_SeibanSet = new int[] { 2, 4 };
        public static int[] bjs_SeibanSet = new int[] { 2, 3, 4 };
        public static int[] fbjs_SeibanSet = new int[] { 1, 2, 3, 4 };
        public static int[] f0j_SeibanSet = new int[] { 1, 0, 3 };
        public static int[] fs0_SeibanSet = new int[] { 1, 4, 0 };
        /// <remarks>DOSEIBAN の値ごとの名前（品目マスタの選択肢と同じ文言）</remarks>
        public static string[] DoSeiban => new string[] { MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31814), MessageTranslator.TransMsg(31816), MessageTranslator.TransMsg(31818), MessageTranslator.TransMsg(31820) };
        /// <remarks>bs_SeibanSet の名前</remarks>
        public static string bs_SeibanMSG => string.Join(",", bs_SeibanSet.Select(i => DoSeiban[i]));
        #endregion

        #region 複数区分(DOFUKUSUU)の組合せ  0:単品 5:支給
        /// <summary>
        /// MultiHikiSet and NotMultiHikiSet split 0–5 with no overlap, and so do NextBumoSet and
        /// NotNextBumoSet; BunkSet is the union of BunkHikiSet and BunkSeikSet. Keep these pairs in
        /// step when adding a value.
        /// </summary>
        public static int[] MultiHikiSet = new int[] { 2, 3 };
        public static int[] NotMultiHikiSet = new int[] { 0, 1, 4, 5 };
        public static int[] BunkHikiSet = new int[] { 2 };
        public static int[] BunkSeikSet = new int[] { 3 };
        public static int[] BunkSet = new int[] { 2, 3 };
        public static int[] NextBumoSet = new int[] { 3, 4 };
        public static int[] NotNextBumoSet = new int[] { 0, 1, 2, 5 };
        public static int[] SikyuuSet = new int[] { 5 };
        public static int[] PluralSet = new int[] { 1, 2, 3, 4, 5 };
        /// <remarks>DOFUKUSUU の値ごとの名前（品目マスタの選択肢と同じ文言）</remarks>
        private static string DoFukusuuName(int i)
        {
            // Value 5 has its own message number; every other value maps to 31808 plus the value,
            // so value 2 reads message 31810 and value 3 reads 31811.
            return i == 5 ? MessageTranslator.TransMsg(3073) : MessageTranslator.TransMsg(31808 + i);
        }
        /// <summary>
        /// These strings are rebuilt on every read, calling TransMsg once per element; MultiHikiMsg
        /// is the names of 2 and 3 joined by a comma.
        /// </summary>
        public static string MultiHikiMsg => string.Join(",", MultiHikiSet.Select(DoFukusuuName));
        public static string NextBumoMsg => string.Join(",", NextBumoSet.Select(DoFukusuuName));
        public static string NotNextBumoMsg => string.Join(",", NotNextBumoSet.Select(DoFukusuuName));
        #endregion

        #region ピック区分(PICKKU)・期限区分(KIGENKUBU)
        /// <summary>
        /// Values 3 and 13 appear in both PickOyaSet and PickKoSet, so one value can pass both
        /// checks; PickKoByPoSet is a subset of PickKoSet.
        /// </summary>
        public static int[] PickOyaSet = new int[] { 1, 3, 13 };
        public static int[] PickKoSet = new int[] { 2, 3, 12, 13 };
        public static int[] PickKoByPoSet = new int[] { 12, 13 };
        public static int[] KigenAutoCalcSet = new int[] { 1 };
        public static int[] NeedKigenSet = new int[] { 1, 2, 3 };
        /// <remarks>NOKANRI：管理しない</remarks>
        public const int Kanrisinai = 9;
        #endregion

        #region 実績区分(AKUBU)の組合せ
        public static string[] SeikiKubuSet = new string[] { "I", "J", "K", "L", "M", "N" };
        /// <remarks>Kinds a result adds to the slip's TJITU. M (carry-in) adds to TJITUM instead, and the
        /// K result that follows may take up to TJITUM-TJITU (ActivityValidator.NewAct, NewActCheck).</remarks>
        public static string[] SeikiHaneiSet = new string[] { "I", "J", "K", "L", "N" };
        /// <remarks>Kinds of the exception (off-plan) results, the results screen's off-plan bar (InputForm BarAKubuOffPlan);
        /// C and H are the withdrawal screen's kinds.</remarks>
        public static string[] ExceptKubuSet = new string[] { "F", "T", "B", "D", "G", "Z", "Q", "U" };
        /// <summary>
        /// jSeikiKubuSet and jSeikiHaneiSet hold the same codes but are separate arrays, so editing
        /// one does not change the other.
        /// </summary>
        public static string[] jSeikiKubuSet = new string[] { "S", "V", "X" };
        public static string[] jSeikiHaneiSet = new string[] { "S", "V", "X" };
        public static string[] jExceptKubuSet = new string[] { "R" };
        public static string[] jKubuSet = new string[] { "S", "V", "X", "R" };
        /// <summary>
        /// KubuSet is SeikiKubuSet plus C and H, and it is the list that AKubuItems shows.
        /// </summary>
        public static string[] KubuSet = new string[] { "I", "J", "K", "L", "M", "N", "C", "H" };
        /// <remarks>Kinds of the issue results (XHACT): those the slips' results issue, and H and C, the
        /// issue results screen's own (WithdrawalForm.NewActCheck and DelAct refuse any other kind).</remarks>
        public static string[] HikiKubuSet = new string[] { "I", "J", "K", "L", "N", "T", "Z", "Q", "H", "C" };
        /// <summary>
        /// H is also in SeibanExceptKubuSet and HikiKubuSet, so changing how H is handled touches
        /// all three groups.
        /// </summary>
        public static string[] ExceptHikiAriKubuSet = new string[] { "H" };
        public static string[] SeibanExceptKubuSet = new string[] { "C", "H" };
        public static string[] ZaikInKubuSetch = new string[] { "I", "L", "T", "Z" };
        public static string[] ZaikOutKubuSetch = new string[] { "J", "K", "N" };
        public static string[] jZaikOutKubuSetch = new string[] { "S", "V", "X" };
        /// <remarks>SQL の in( ) に入れる形（各区分を引用符で囲んでカンマで区切る）</remarks>
        private static string KubuIn(IEnumerable<string> kubu)
        {
            // Each code is passed through MojiIns_static and the results are joined with commas;
            // for { "C", "H" } this gives the two quoted literals separated by one comma, and an
            // empty array yields an empty string.
            return string.Join(",", kubu.Select(k => SqlBuilder.MojiIns_static(k)));
        }
        /// <summary>
        /// Each of these properties builds a new string on every read from the current array
        /// contents.
        /// </summary>
        public static string SeikiKubu => KubuIn(SeikiKubuSet);
        public static string SeikiHaneiKubu => KubuIn(SeikiHaneiSet);
        public static string ExceptKubu => KubuIn(ExceptKubuSet);
        public static string jSeikiKubu => KubuIn(jSeikiKubuSet);
        public static string jSeikiHaneiKubu => KubuIn(jSeikiHaneiSet);
        public static string jExceptKubu => KubuIn(jExceptKubuSet);
        public static string ZaikInKubuSet => KubuIn(ZaikInKubuSetch);
        public static string ZaikOutKubuSet => KubuIn(ZaikOutKubuSetch);
        public static string HikiateTaishouKubuSet => KubuIn(HikiKubuSet);
        /// <summary>
        /// SeibanHikiateKubu uses SeikiKubuSet, so its text equals SeikiKubu; likewise
        /// VGnkBTaishouKubuSet equals SeikiHaneiKubu.
        /// </summary>
        public static string SeibanHikiateKubu => KubuIn(SeikiKubuSet);
        public static string VGnkBTaishouKubuSet => KubuIn(SeikiHaneiSet);
        /// <remarks>区分の一覧（項目の説明に出す）</remarks>
        public static string AKubuItems => string.Join(",", KubuSet);
        /// <summary>
        /// Unlike the KubuIn strings, this joins the raw codes without quotes, giving S,V,X,R.
        /// </summary>
        public static string AKubuJItems => string.Join(",", jKubuSet);
        /// <remarks>ピック実績を取り消した時の区分</remarks>
        public const string PickDeletedKubu = "D";
        #endregion

        #region 手配状況(PSUMI)・発生元(FROMPS)
        public static string[] cPSumiSet = new string[] { "S", "V" };
        public static string[] cFromPSSet = new string[] { "SP", "PP" };
        #endregion

        #region 項目種類(TFieldTp)の組合せ
        /// <remarks>数値を表示する項目（右寄せ）</remarks>
        public static TFieldTp[] IntDcmTpSet = new TFieldTp[] {
            TFieldTp.tpVol, TFieldTp.tpTank, TFieldTp.tpGaku, TFieldTp.tpTime, TFieldTp.tpATime, TFieldTp.tpLead, TFieldTp.tpLoad,
            TFieldTp.tpFuryou, TFieldTp.tpSiyou, TFieldTp.tpRate, TFieldTp.tpKanzan, TFieldTp.tpSeikVol, TFieldTp.tpZaik, TFieldTp.tpZaiTai,
            TFieldTp.tpJVol, TFieldTp.tpIVol, TFieldTp.tpSiyouKo, TFieldTp.tpKTank, TFieldTp.tpTTank, TFieldTp.tpATank, TFieldTp.tpTGaku,
            TFieldTp.tpNTank, TFieldTp.tpNGaku, TFieldTp.tpFTank, TFieldTp.tpFGaku, TFieldTp.tpJBTank, TFieldTp.tpJBGaku, TFieldTp.tpJCTank,
            TFieldTp.tpJCGaku, TFieldTp.tpJSGaku, TFieldTp.tpJFTank, TFieldTp.tpJFGaku, TFieldTp.tpJFTax, TFieldTp.tpZTank, TFieldTp.tpVTank,
            TFieldTp.tpCTank, TFieldTp.tpTax, TFieldTp.tpVol0, TFieldTp.tpZGaku, TFieldTp.tpCurrRate, TFieldTp.tpInteger, TFieldTp.tpRitu,
            TFieldTp.tpJPGaku, TFieldTp.tpNoKanzanVol, TFieldTp.tpPlusMinusVol, TFieldTp.tpStZaik, TFieldTp.tpDBTank, TFieldTp.tpDBGaku,
            TFieldTp.tpVolMitu, TFieldTp.tpTaxRate };
        /// <remarks>外貨の仕入側・売上側の単価、金額、レート</remarks>
        public static TFieldTp[] RateCurrKaiTpSet = new TFieldTp[] { TFieldTp.tpCurrRate, TFieldTp.tpFTank, TFieldTp.tpFGaku };
        /// <summary>
        /// The sales-side set adds tpJFTax, and both sets include tpCurrRate; every member of both
        /// sets is also in IntDcmTpSet.
        /// </summary>
        public static TFieldTp[] RateCurrUriTpSet = new TFieldTp[] { TFieldTp.tpCurrRate, TFieldTp.tpJFTank, TFieldTp.tpJFGaku, TFieldTp.tpJFTax };
        #endregion

        #region 処理中の排他
        public static DoingType[] DoingAll = (DoingType[])System.Enum.GetValues(typeof(DoingType));
        public static DoingType[] DoingAllForSeiban = DoingAll;
        /// <remarks>ガント表示中でも製番展開できる時：ガントは除く</remarks>
        public static DoingType[] DoingAllForCanSeibTenkaiDoingGantt = DoingAll.Where(d => d != DoingType.dtBumonGant && d != DoingType.dtSeibGant).ToArray();
        public static DoingType[] DoingAllForMakeSlip = DoingAll;
        public static DoingType[] DoingAllForTran = DoingAll;
        #endregion

        #region 一覧の色分け
        /// <summary>
        /// Eight pastel colours that GetColor cycles through in order.
        /// </summary>
        private static readonly Color[] ColorOrder = new Color[] {
            Color.FromArgb(255, 230, 230), Color.FromArgb(230, 255, 230), Color.FromArgb(230, 230, 255), Color.FromArgb(255, 255, 210),
            Color.FromArgb(255, 230, 255), Color.FromArgb(210, 255, 255), Color.FromArgb(255, 240, 220), Color.FromArgb(235, 225, 255) };
        private static readonly Dictionary<string, int> ColorNoOfKey = new Dictionary<string, int>();
        /// <summary>
        /// Starts at -1 so that the first new key is given slot 0.
        /// </summary>
        private static int ColorOrderNo = -1;

        /// <summary>
        /// 色の割当てをやり直す。次に新しいキーが来た時は no の次の色から割り当てる
        /// </summary>
        public static void ResetColorOrder(int no)
        {
            // After ResetColorOrder(2) the next new key gets number 3; ResetColorOrder(-1) brings
            // back the state at start-up.
            ColorNoOfKey.Clear();
            ColorOrderNo = no;
        }

        /// <summary>
        /// キー（品番・製番）ごとに同じ色を返す。初めてのキーには次の色を割り当てる。Dark は文字色用
        /// </summary>
        public static Color GetColor(string key, bool Dark)
        {
            int no;
            // A null key is stored as an empty string, since a Dictionary key cannot be null, so
            // null and "" share one colour.
            if (!ColorNoOfKey.TryGetValue(key ?? "", out no))
            {
                // The counter only advances for a key not seen since the last reset, so a key
                // keeps its colour between calls.
                ColorOrderNo++;
                no = ColorOrderNo;
                ColorNoOfKey.Add(key ?? "", no);
            }
            // The double modulo keeps the index in 0–7 even when the number is negative. After
            // ResetColorOrder(-5) the first key gets -4; -4 % 8 is -4, plus 8 is 4, and 4 % 8 is
            // 4.
            Color c = ColorOrder[((no % ColorOrder.Length) + ColorOrder.Length) % ColorOrder.Length];
            // Dark returns the same palette slot passed through ControlPaint.Dark, so text and
            // background for one key match.
            return Dark ? ControlPaint.Dark(c) : c;
        }

        public static Color GetColor(PlanItem plan, bool Dark)
        {
            // This calls GetColor with plan.Code, so a null plan throws NullReferenceException.
            return GetColor(plan.Code, Dark);
        }

        public static Dictionary<string, Color> BunrColorDict = new Dictionary<string, Color>();
        #endregion

        #region 画面・表・項目の一覧
        /// <summary>
        /// ActFrm includes AInptH, which InptFrm does not list.
        /// </summary>
        public static List<string> InptFrm = new List<string> { "AInpt", "AInptK", "AInptM", "ASing", "APick", "JNyuk", "JRece", "PInpt", "PInptH", "PSeib", "PDelv", "ETranRead", "ETranWrite" };
        public static List<string> TranInptFrmList = new List<string>();
        public static List<string> ViewFrmList = new List<string>();
        public static List<string> MultiTblFrm = new List<string>();
        public static List<string> ActFrm = new List<string> { "AInpt", "AInptM", "AInptK", "ASing", "AInptH" };
        public static List<string> TranFrm = new List<string>();
        public static List<string> TranReadOnlyList = new List<string>();
        public static List<string> KeyNumReadOnlyList = new List<string>();
        public static List<string> MeisUpdNoWherePtn = new List<string>();
        public static List<string> optJyucTblSet = new List<string>();
        /// <summary>
        /// Empty until SetTblSet fills it.
        /// </summary>
        public static string[] LocalTblSet = new string[] { };
        /// <remarks>履歴表（L で始まる表）と、その元の表ごとの履歴表。SetTblSet で作る</remarks>
        public static List<string> LogTblSet = new List<string>();
        public static Dictionary<string, List<string>> LogTblDict = new Dictionary<string, List<string>>();

        /// <summary>
        /// 接続後、表名（スキーマ付き）が決まってから表の組合せを作る
        /// </summary>
        public static void SetTblSet()
        {
            // Clearing first lets SetTblSet run again, for example after reconnecting, without
            // LogTblDict.Add throwing on keys already present; Add still throws if two base-table
            // names come out equal.
            LogTblSet.Clear();
            LogTblDict.Clear();
            // Each base table maps to a one-element list holding its log table, and the same name
            // is appended to LogTblSet.
            System.Action<string, string> add = (tbl, logTbl) =>
            {
                LogTblSet.Add(logTbl);
                LogTblDict.Add(tbl, new List<string> { logTbl });
            };
            // The order of these calls is the order of LogTblSet.
            add(AppStartup.HActTbl, AppStartup.LHAcTbl);
            add(AppStartup.HeadTbl, AppStartup.LHedTbl);
            add(AppStartup.HikiTbl, AppStartup.LHikTbl);
            add(AppStartup.PActTbl, AppStartup.LPAcTbl);
            add(AppStartup.RActTbl, AppStartup.LRAcTbl);
            add(AppStartup.ReceTbl, AppStartup.LRecTbl);
            add(AppStartup.SActTbl, AppStartup.LSAcTbl);
            add(AppStartup.SlipTbl, AppStartup.LSlpTbl);
            add(AppStartup.TogoTbl, AppStartup.LTogTbl);
            // The users' work tables: their definitions (LocalTable) key them by USERID, and their callers
            // delete and read a user's own rows by it.
            LocalTblSet = new string[] { AppStartup.CostTbl, AppStartup.SrchTbl, AppStartup.DenpTbl, AppStartup.HTmpTbl };
        }
        public static string[] MojiChkFldList = new string[] { };
        public static string[] MailHeaderList = new string[] { "TO", "CC", "BCC", "FROM", "SUBJECT" };
        /// <remarks>トリガーを作った表（表名と 0）</remarks>
        public static Dictionary<string, int> TriggerTblList = new Dictionary<string, int>();
        /// <remarks>引当を消した時に資材発注も消すもの（HID と 2）</remarks>
        public static Dictionary<int, int> DelPickByDelHikiList = new Dictionary<int, int>();
        /// <remarks>ロール名と表示名</remarks>
        public static Dictionary<string, string> RoleNC = new Dictionary<string, string>();

        public static string GetRoleCaption(string name)
        {
            string caption;
            // A null name is looked up as the empty string, and a name with no entry is returned
            // as it came in, null included.
            return RoleNC.TryGetValue(name ?? "", out caption) ? caption : name;
        }

        /// <remarks>DB 接続種類の文字列（TDBConnType の順）</remarks>
        public static string[] TDBConnTypeStrs = new string[] { "MSSQL", "ORACLE", "ORACLE_ODP", "POSTGRESQL", "MDB", "DB2", "" };
        /// <remarks>接続種類の選択肢（表示名 Key と値 Value）</remarks>
        public static KeyValuePair<string, TDBConnType>[] DBConnTypeStrsAry = new KeyValuePair<string, TDBConnType>[] { new KeyValuePair<string, TDBConnType>("MSSQL", TDBConnType.MSSQLType), new KeyValuePair<string, TDBConnType>("ORACLE", TDBConnType.OracleType), new KeyValuePair<string, TDBConnType>("ORACLE_ODP", TDBConnType.OracleODPType) };
        /// <summary>
        /// This holds the same three pairs as DBConnTypeStrsAry but is a separate array, so the two
        /// lists can change independently.
        /// </summary>
        public static KeyValuePair<string, TDBConnType>[] DBConnTypeMngeStrsAry = new KeyValuePair<string, TDBConnType>[] { new KeyValuePair<string, TDBConnType>("MSSQL", TDBConnType.MSSQLType), new KeyValuePair<string, TDBConnType>("ORACLE", TDBConnType.OracleType), new KeyValuePair<string, TDBConnType>("ORACLE_ODP", TDBConnType.OracleODPType) };
        public static KeyValuePair<string, TDBAuth>[] DBAuthStrsAry = new KeyValuePair<string, TDBAuth>[] { new KeyValuePair<string, TDBAuth>("DBServerAuth", TDBAuth.DBServerAuth), new KeyValuePair<string, TDBAuth>("WindowsAuth", TDBAuth.WindowsAuth) };
        public static DBType WideType = DBType.DBSQLServer;
        /// <remarks>小数桁数ごとの最小単位（これ未満はゼロとみなす）</remarks>
        public static decimal[] MinasiGosa = new decimal[] { 1m, 0.1m, 0.01m, 0.001m, 0.0001m, 0.00001m, 0.000001m, 0.0000001m, 0.00000001m, 0.000000001m, 0.0000000001m };
        #endregion
    }
}

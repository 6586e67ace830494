/*
 * Drives a data-entry screen over the AppStartup.JikaTbl rows, which are keyed by CODE, VENDOR and
 * WCODE and use the literal "NONE" as a WCODE value. The constructor sets the panel flags and
 * installs a JikaFormLibrary as Lib. Each_Load builds extra menu entries whose handlers write
 * through MasterChecker or a direct SQL UPDATE and then call Redisplay(0). The hooks
 * DesNameFilter, EachValidatingChk, EachCheckDataTable and EachCheckUpdateRecord shape the list
 * query and vet field edits, the whole edited table and the record being saved. When
 * SystemSettings.CanFukusuuWCodeJika is off, the validation hooks refuse two WCODE variants for
 * one CODE/VENDOR pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    public partial class JikaForm : DataEntryForm
    {
        public static JikaForm Instance;
        /// <summary>
        /// Holds the same JikaFormLibrary instance that the constructor also assigns to Lib.
        /// </summary>
        public JikaFormLibrary FrmLib;
        /// <summary>
        /// These items are only created here; Each_Load sets their text, names and click handlers
        /// and attaches them to the menu.
        /// </summary>
        MacroMenuItem MenuAdd = new MacroMenuItem(), MenuForStime = new MacroMenuItem(),
                    MenuForStimeKout = new MacroMenuItem(), MenuForFlat = new MacroMenuItem(),
                    MenuAll = new MacroMenuItem();

        //  自家消費一覧
        public JikaForm()
        {
            // The FrmCnt flags are assigned before InitializeComponent runs; of the seven, only
            // UseMainMei and UseBarMaster are true.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseBarMaster = true;

            InitializeComponent();

            FrmLib = new JikaFormLibrary();       // 共通処理モジュールをFrmLib に実体化
            Lib = FrmLib;                   // 基本部でのFrmLib は本物はCJM_AAyから参照できないので、ダミーをLib に入れておき、継承部で共通処理モジュールの実体と入れ替える。
        }

        /// <summary>
        /// Relabels two destination toggle buttons, removes BtnDesHatu and BtnDesShikyu from the
        /// bar, and builds the data-management submenu.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
            ActiveDh.BtnDesKansei.Text  = MessageTranslator.TransMsg(30610);      // 加工中
            ActiveDh.BtnDesKout.Text    = MessageTranslator.TransMsg(28320);      // 工程品

            // After these removals, the toggles left on the bar are the ones DesNameFilter reads:
            // BtnDesKansei, BtnDesKout and BtnDesGai.
            ActiveDh.BarDesName.Items.Remove(ActiveDh.BtnDesHatu);
            ActiveDh.BarDesName.Items.Remove(ActiveDh.BtnDesShikyu);

            MenuAdd.Text = MessageTranslator.TransMsg(13992);       // イメージの入力
            MenuAdd.Name = "MenuAdd";
            // MenuAdd goes to position 0 as a parent item; its four children are the MasterChecker
            // actions below.
            MenuDataKanri.DropDownItems.Insert(0, MenuAdd);

            MenuForStime.Text = MessageTranslator.TransMsg(37386);
            MenuForStime.Name = "ForStime";
            MenuForStime.Click += ForStime;
            MenuAdd.DropDownItems.Add(MenuForStime);

            MenuForStimeKout.Text = MessageTranslator.TransMsg(37387);          // 工程品 不足日より手配する
            MenuForStimeKout.Name = "ForStimeKout";
            MenuForStimeKout.Click += ForStimeKout;
            MenuAdd.DropDownItems.Add(MenuForStimeKout);

            MenuForFlat.Text = MessageTranslator.TransMsg(37388);                  // 自家消費に展開する
            MenuForFlat.Name = "forFlat";
            MenuForFlat.Click += ForFlat;
            MenuAdd.DropDownItems.Add(MenuForFlat);

            MenuAll.Text = MessageTranslator.TransMsg(37389);                      // 手配計画のすべてに展開する
            MenuAll.Name = "All";
            MenuAll.Click += MenuAll_Click;
            MenuAdd.DropDownItems.Add(MenuAll);

            // MenuMotoSyukei comes from InitializeComponent. Index 1 places it directly after
            // MenuAdd.
            MenuDataKanri.DropDownItems.Insert(1, MenuMotoSyukei);
            MenuMotoSyukei.Click += MenuMotoSyukeiClick;
        }

        // 項目メニュー
        public void MenuMotoSyukeiClick(object sender, EventArgs e)
        {
            // 自家消費の手配先を工程品にしたから検索
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(35785)))
            {
                // If the user declines the confirmation dialog, nothing is written.
                return;
            }
            // For each JikaTbl row with WCODE "NONE" whose ItemTbl entry (same CODE and VENDOR)
            // has a JCODE, and which has a sibling row for the same CODE whose WCODE is a KoutTbl
            // WCODE of that JCODE, DTIME and STIME are overwritten with the sums of those sibling
            // rows. For example, NONE row A/V with siblings A/W1 (DTIME 3) and A/W2 (DTIME 4),
            // both listed for the JCODE, gets DTIME 7. The two subqueries differ only in the
            // summed column and must be changed together.
            SqlHelper.ExeSQL(" update " + AppStartup.JikaTbl + " set DTIME= " +
                            " ( select sum(DTIME) from " +
                            " ( select j.CODE,j.VENDOR,i.JCODE,w.WCODE from " +
                            AppStartup.JikaTbl + " j left join " + AppStartup.ItemTbl + " i on " +
                            " j.CODE=i.CODE and j.VENDOR=i.VENDOR and j.WCODE= " +
                            SqlHelper.MojiIns("NONE") +
                            " left join " + AppStartup.KoutTbl + " w on w.JCODE = i.JCODE where " +
                                        SqlHelper.IsNotNull("i.JCODE") + " and " +
                                        SqlHelper.IsNotNull("w.WCODE") +
                                        " ) jc," + AppStartup.JikaTbl + " j " +
                                        " where jc.WCODE = j.WCODE " +
                                        " and jc.CODE = j.CODE " +
                                        " and " + AppStartup.JikaTbl + ".CODE = jc.CODE " +
                                        " and " + AppStartup.JikaTbl + ".VENDOR = jc.VENDOR " +
                                        " group by j.CODE,jc.VENDOR ), " +
                            "STIME=" +
                            " ( select sum(STIME) from " +
                            " ( select j.CODE,j.VENDOR,i.JCODE,w.WCODE from " +
                            AppStartup.JikaTbl + " j left join " + AppStartup.ItemTbl + " i on " +
                            " j.CODE=i.CODE and j.VENDOR=i.VENDOR and j.WCODE=" +
                            SqlHelper.MojiIns("NONE") +
                            " left join " + AppStartup.KoutTbl + " w on w.JCODE = i.JCODE where " +
                                        SqlHelper.IsNotNull("i.JCODE") + " and " +
                                        SqlHelper.IsNotNull("w.WCODE") +
                                        " ) jc," + AppStartup.JikaTbl + " j " +
                                        " where jc.WCODE = j.WCODE " +
                                        " and jc.CODE = j.CODE " +
                                        " and " + AppStartup.JikaTbl + ".CODE = jc.CODE " +
                                        " and " + AppStartup.JikaTbl + ".VENDOR = jc.VENDOR " +
                                        " group by j.CODE,jc.VENDOR ) " +
                            SqlHelper.SetInputDate() + " Where " +
                                // 手配先が他工程品でない手配先が指定してある手配計画
                           " exists ( select * from " +
                           AppStartup.ItemTbl + " i left join " + AppStartup.JikaTbl + " j on " +
                                        " j.CODE=i.CODE left join " + AppStartup.KoutTbl + " w on " +
                                        " w.JCODE=i.JCODE where " +
                                        " i.CODE=" + AppStartup.JikaTbl + ".CODE and " +
                                        " i.VENDOR=" + AppStartup.JikaTbl + ".VENDOR and " +
                                        SqlHelper.IsNotNull("i.JCODE") + " and " +
                                        AppStartup.JikaTbl + ".WCODE = " +
                                        SqlHelper.MojiIns("NONE") + " and " +
                                        " j.WCODE <> " + SqlHelper.MojiIns("NONE") + " and " +
                                        " w.WCODE=j.WCODE " +
                                        " ) ");

            // Reloads the list so the new totals are shown.
            Redisplay(0);
        }
        // Dh：本体フォーム　whereStr：ここまでの選択条件
        override public string DesNameFilter(DataHouseControl Dh, string whereStr)
        {
            // fromOrgStr is read from Dh but never used below.
            string cs = "", fromOrgStr = Dh.FromOrgStr;

            // Each checked toggle adds one OR term. With BtnDesKansei and BtnDesGai checked, the
            // result is the two DESNAME LIKE terms joined by OR, wrapped in parentheses and ANDed
            // onto whereStr.
            if (Dh.BtnDesKansei.Checked)
            {
                cs = "v.DESNAME like " + SqlHelper.MojiIns("WORK%");
            }
            if (Dh.BtnDesKout.Checked)
            {
                // When BtnDesKansei is unchecked, cs is still empty here, so BetweenOr receives an
                // empty first operand.
                cs = SqlHelper.BetweenOr(cs, SqlHelper.NotEqOrNull("j.WCODE", SqlHelper.MojiIns("NONE")));
            }
            if (Dh.BtnDesGai.Checked)
            {
                cs = SqlHelper.BetweenOr(cs, "v.DESNAME like " + SqlHelper.MojiIns("GAIC%"));
            }
            // The parentheses keep the OR group intact when BetweenAnd joins it to whereStr.
            if (cs != "") cs = "(" + cs + ")";
            return SqlHelper.BetweenAnd(whereStr, cs);
        }

        /// <summary>
        /// Returns null when it raises no objection. It returns false and appends text to ErrStr
        /// when the CODE/VENDOR pair already has a row with a different WCODE.
        /// </summary>
        public override Boolean? EachValidatingChk(DataRowEditor AllData, String FName, Object FVal, ref String ErrStr)
        {
            Boolean? rc = null;

            if (FName == "WCODE")
            {
                // A blank WCODE is replaced with "NONE" before the uniqueness check below runs.
                if (TextExtensions.isNull(AllData.WCode))
                {
                    AllData.WCode = "NONE";      // 自家消費に登録するときは手配計画(工程付き)を無視
                }
            }
            // This check applies only when the setting is off, and only to edits of the three key
            // fields.
            if (!SystemSettings.CanFukusuuWCodeJika)
            {
                // 工程品を指定できない企業なら
                if (FName == "CODE" || FName == "WCODE" || FName == "VENDOR")
                {
                    // 工程品以外のキーなら
                    if (TextExtensions.isNotNull(AllData.Code) &&
                            TextExtensions.isNotNull(AllData.WCode) &&
                                AllData.WCode != "NONE" &&
                                    TextExtensions.isNotNullBumo(AllData.Vendor))
                    {
                        // Stays empty for a new row, so every existing non-NONE WCODE counts
                        // against it.
                        String addSQL = "";

                        // 更新なら元キーの条件を
                        if (TextExtensions.isNotNull(AllData.GetOrgVal("WCODE", -1)))
                        {
                            // When an existing row is edited, its original WCODE is excluded so
                            // the row does not collide with itself. For example, a row A/V/W1
                            // being edited is blocked only if a row such as A/V/W2 also exists.
                            addSQL = " and " + AppStartup.LedgerDb.NotEqOrNull("WCODE", SqlHelper.MojiIns(AllData.GetOrgVal("WCODE", -1).ToString()));
                        }

                        // 工程品以外のキーが存在したら
                        if (SqlHelper.GetInt("select count(*) from " + AppStartup.JikaTbl + " where CODE=" +
                            SqlHelper.MojiIns(AllData.Code) + " and VENDOR=" + SqlHelper.MojiIns(AllData.Vendor) + " and " +
                             AppStartup.LedgerDb.NotEqOrNull("WCODE", SqlHelper.MojiIns("NONE")) +
                             addSQL) > 0)
                        {
                            ErrStr += "\r\n" + MessageTranslator.TransMsg(30611) +
                                        "NONE" +
                                        MessageTranslator.TransMsg(30612) + "\r\n" +
                                        MessageTranslator.TransMsg(30613);
                            return false;
                        }
                    }
                }
            }
            // rc is never reassigned, so reaching this line always yields null.
            return rc;
        }
        /// <summary>
        /// Walks every row in memory rather than querying the database, so conflicts between
        /// unsaved rows are caught too.
        /// </summary>
        override public bool EachCheckDataTable(DataRowEditor AllData, out string ErrStr)
        {
            bool rc = true;
            ErrStr = "";

            // ExistRecord guards First and Next against an empty table.
            if ((AllData.ExistRecord) && (!SystemSettings.CanFukusuuWCodeJika))
            {
                AllData.First();
                do
                {
                    // 無視指定では無視
                    if (AllData.WCode != "NONE")
                    {
                        string cs = " CODE=" + SqlHelper.MojiInsS(AllData.Code) +
                            " and VENDOR=" + SqlHelper.MojiInsS(AllData.Vendor) + " and " +
                             AppStartup.LedgerDb.NotEqOrNull("WCODE", SqlHelper.MojiInsS(AllData.WCode));
                        // Matches other rows in the same table with the same CODE and VENDOR whose
                        // WCODE satisfies NotEqOrNull against this row's WCODE.
                        if (AllData.Table.Select(cs).Length > 0)
                        {
                            // 自家消費なのに、NONE以外の指定が存在
                            ErrStr = MessageTranslator.TransMsg(30611) + "NONE" +
                                    MessageTranslator.TransMsg(30612) + "\r\n" + MessageTranslator.TransMsg(30613);
                            AllData.EResult = ErrStr;
                            // The loop does not stop here, so every offending row gets its own
                            // EResult; ErrStr keeps only the last message.
                            rc = false;
                        }
                    }
                } while (AllData.Next());
            }
            return rc;
        }
        public override void EachCheckUpdateRecord(DataHouseControl Dh, Boolean NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // Vendor "ALL" is refused only when the network flag CanTourokuJikaNoCode is off.
            if (!(AppStartup.Network.CanTourokuJikaNoCode))
            {
                if (Dh.Database.Vendor == "ALL")
                {
                    // ALLは更新時に不可能。
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(43000));
                }
            }
            // The combination WCODE "NONE", CODE "ALL" and VENDOR "ALL" is refused regardless of
            // any setting.
            if (Dh.Database.WCode == "NONE" && Dh.Database.Code == "ALL" && Dh.Database.Vendor == "ALL")
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(43001));
            }
        }

        // イメージの入力
        private void ForStime(Object sender, EventArgs e)
        {
            // The handlers below all follow one pattern: they run a MasterChecker action and
            // reload only if it reports at least one added row.
            int cnt = MasterChecker.AddForStime();
            // 登録したデータがあるのなら
            if (cnt > 0) Redisplay(0);
        }

        // 手配先別入庫日
        private void ForStimeKout(Object sender, EventArgs e)
        {
            int cnt = MasterChecker.AddForStimeKout();
            // 登録したデータがあるのなら
            if (cnt > 0) Redisplay(0);
        }

        private void ForFlat(Object sender, EventArgs e)
        {
            int cnt = MasterChecker.AddForFlat();
            // 登録したデータがあるのなら
            if (cnt > 0) Redisplay(0);
        }

        // 手配計画の追加を選択していなくても全部実行することは確認
        private void MenuAll_Click(object sender, EventArgs e)
        {
            // Declining the confirmation skips AddAll and the end message.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(33455) + "\r\n" + MessageTranslator.TransMsg(14935))) return;

            int cnt = MasterChecker.AddAll();
            // 登録したデータがあるのなら
            if (cnt > 0) Redisplay(0);
            // The end message is shown whether or not any row was added.
            UiMessages.MsgEnd(AppGlobals.EndMsg);
        }

    }   // FAS
}   // ns

/*
 * Maintenance form for section records, built on the DataEntryForm base. The constructor sets
 * layout flags, builds the controls and attaches a SectionSummary library. Each_Load then binds a
 * second data handle to the address tab, may seed a default section and adds two menu items. The
 * validation overrides check a record on each field edit and again before it is saved; the save
 * check also records change timestamps. Menu and toolbar handlers copy rate columns across the
 * section table and run two summaries through FrmLib, each followed by Redisplay(0) so the grid
 * shows the new values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Empty subclass of SharedServices; it adds no members of its own.
    /// </summary>
    public class DefaultSectionForm : SharedServices { }

    public class SectionForm : DataEntryForm
    {
        #region ***** コンポーネント一覧 *****
        /// <summary>
        /// Created in Init with its Click handler attached, but only placed in the main menu by
        /// Each_Load, at index 2.
        /// </summary>
        private MacroMenuItem MenuCountOkure;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stays null until Each_Load creates it and inserts it at the top of the data-management
        /// menu, wired to RDSMD_Click.
        /// </summary>
        private MacroMenuItem MenuReplaceRate;
        /// <summary>
        /// Tool strip added to PnlHeader in Init; its only item is TBtnLevel.
        /// </summary>
        private StatefulToolStrip ttStrp1;
        private MacroButton TBtnLevel;

        private System.Windows.Forms.TabPage TabAdr;
        private SplitPanelControl PnlBaseAdr;
        /// <summary>
        /// Rate-copy panel, hidden at design time; RDSMD_Click opens it with Switch(1) and a
        /// confirmed copy in BtnRateOkikae_Click closes it with Switch(-1).
        /// </summary>
        private TransactionPanel PnlRate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private MacroButton2 BtnRateOkikae;
        /// <summary>
        /// Its _ItemIndex picks which of the six column copies BtnRateOkikae_Click runs, so the
        /// order of its items must match the case order there.
        /// </summary>
        private RadioButtonGroup RdoRateKousin;
        #endregion

        #region ***** フォーム内変数 *****
        /// <summary>
        /// ライブラリクラス
        /// </summary>
        public SectionSummary FrmLib;

        /// <summary>
        /// 本体のフォームのインスタンスを取得
        /// </summary>
        public static SectionForm Instance;

        /// <summary>
        /// TabAdr に表示するデータ
        /// </summary>
        public DataHouseControl AddressDataHandle;

        #endregion

        #region ***** エントリポイント *****
        /// <summary>
        /// フォームのプロパティを設定し、ライブラリをインスタンス化
        /// </summary>
        public SectionForm()
        {

            // フォームのプロパティを本体の画面に合わせる -----
            FrmCnt.UseMainMei = true;
            // Flags go into FrmCnt before Init() runs; the marker comment below requires component
            // setup to come after them.
            FrmCnt.UseSubDh = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseTabCnt = true;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseNaviPanel = false;
            FrmCnt.UseBarMaster = true;
            FrmCnt.UseBarDesName = false;

            // **********コンポーネント， フォームのプロパティを本体の画面に合わせるの下！***********************

            Init();

            // フォームライブラリのインスタンス化 -----
            FrmLib = new SectionSummary();
            // The same instance is stored in the base-class Lib field, so base code and this
            // form's handlers share one library object.
            Lib = FrmLib;
        }
        #endregion

        #region ***** テスト用 *****

        /// <summary>
        /// Debug-button handler: it moves focus to the BUMO editor and replays the key sequence
        /// "A;Enter" into it through ClickInvoker.CallKeyDown.
        /// </summary>
        public override void On_DebBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // BUMO入力コントロール取得（デバッグ用）
                EditDbControl eb = MainDh.FindEditDb("BUMO", true);
                // The empty handler is attached only while the simulated keys are sent, and is
                // removed right after CallKeyDown returns.
                eb.KeyDown += eb_KeyDown;

                eb.Focus();

                ClickInvoker.CallKeyDown(typeof(EditDbControl), eb, "A;Enter");
                eb.KeyDown -= eb_KeyDown;

            }
            catch (Exception exx)
            {
                // Any failure, including FindEditDb finding nothing, is shown through Err.Show
                // under the label "Deb" and not rethrown.
                Err.Show("Deb", exx);
            }

        }

        /// <summary>
        /// Empty handler; it exists only so the debug routine has something to attach and detach.
        /// </summary>
        void eb_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion

        #region ***** フォーム・コントロール系 *****
        /// <summary>
        /// フォームロード addhandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, EventArgs e)
        {
            // Binds AddressDataHandle to the TabAdr tab and both halves of PnlBaseAdr, with MainDh
            // as the handle passed beside it; SetActiveDh later switches to this handle when that
            // tab is selected.
            SetAllDh(ref AddressDataHandle, MainDh, 1, TabAdr, true, PnlBaseAdr.Panel1, PnlBaseAdr.Panel2, PnlBaseAdr, true, true);

            // The menu item was built in Init but is only placed here, at index 2 of the main
            // menu, once the base menu exists.
            MenuMain.Items.Insert(2, MenuCountOkure);

            // ==========================================================
            // 他のオブジェクトを参照するイベント処理
            // ==========================================================
            if (MainDh.bSrc.Count == 1 && SystemSettings.MakeDefaultBumo)
            {
                // 部課が未登録ならデフォルト部課を登録する
                if (SqlHelper.GetInt("select Count(BUMO) from " + AppStartup.SectTbl) == 0 && MainDh.Database.Table.Rows[0].RowState == DataRowState.Added)
                {
                    // Only runs when the main source holds exactly one row, that row is still
                    // Added (unsaved) and the section table has no BUMO rows at all. The blank new
                    // row is dropped before the default section is inserted directly in SQL.
                    MainDh.Database.Table.Rows[0].Delete();
                    // Inserts SystemSettings.DefaultBumo with the default name, plus whatever
                    // date/user columns SqlHelper.DateUserStr(false) and DateUserVal(false) add to
                    // the column and value lists.
                    SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + AppStartup.SectTbl + " (BUMO,BNAME" + SqlHelper.DateUserStr(false) + ") Values (" + SqlHelper.QuoteValue(SystemSettings.DefaultBumo) + "," + SqlHelper.QuoteValue(AppGlobals.cDefaultBumoName) + SqlHelper.DateUserVal(false) + ")", true);
                    // Requeries the active handle so the grid shows the row just inserted and not
                    // the deleted blank one.
                    this.DoSQL(ActiveDh);
                }
            }

            // データ管理メニューにレート置換メニューを追加する。
            MenuReplaceRate = new MacroMenuItem(MessageTranslator.TransMsg(45153));
            // The menu item is created here at runtime, not in Init, so its text comes from
            // MessageTranslator when the form loads.
            MenuReplaceRate.Name = "MenuReplaceRate";
            // Index 0 puts it at the top of the data-management dropdown.
            MenuDataKanri.DropDownItems.Insert(0, MenuReplaceRate);
            // Clicking it only opens PnlRate; the copy itself runs from BtnRateOkikae_Click.
            MenuReplaceRate.Click += RDSMD_Click;
        }

        /// <summary>
        /// フォームShown addhandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Nullデータ</param>
        public override void Each_Shown(object sender, EventArgs e)
        {
            // ========================================
            // コンポーネントのプロパティ設定 ===== イベント処理と同じ意味
            // ========================================
            if (!CaleOpened) return;

            // When the power calendar setting is off, the CALEPOWERN field is hidden and locked
            // both in the detail panel and in the grid. Nothing here runs unless CaleOpened is
            // true.
            if (!SystemSettings.UsePowerCalendar)
            {
                // The key is checked in Dict first, and the control is then looked up by name in
                // Panel1. Both checks guard the indexers below, which would otherwise fail when
                // the field is not on this form.
                if (MainDh.Dict.ContainsKey("CALEPOWERN"))
                {
                    if (PnlBaseMain.Panel1.Controls.Contains(MainDh.Dict["CALEPOWERN"]))
                    {
                        // Setting both _ReadOnly and _OrgReadOnly as well as hiding the control
                        // keeps the field locked even if its original read-only state is restored
                        // later.
                        PnlBaseMain.Panel1.Controls[MainDh.Dict["CALEPOWERN"].Name].Visible = false;
                        ((EditDbControl)PnlBaseMain.Panel1.Controls[MainDh.Dict["CALEPOWERN"].Name])._ReadOnly = true;
                        ((EditDbControl)PnlBaseMain.Panel1.Controls[MainDh.Dict["CALEPOWERN"].Name])._OrgReadOnly = true;
                    }
                }
                // The grid column is checked separately because the field may be in the grid but
                // not in the panel, or the reverse.
                if (MainDh.Grid.Columns.Contains("CALEPOWERN"))
                {
                    MainDh.Grid.Columns["CALEPOWERN"].Visible = false;
                }

                // Re-sorts the editors in the detail panel after the field has been hidden.
                ClickInvoker.SortEditDb(MainDh.MeisaiPanel);
                
            }
            
        }

        // ************************************************************
        // フォーム・コントロールの Event
        // ************************************************************

        /// <summary>
        /// タブ変更（TabCntMain）時の DB, パネルを取得
        /// </summary>
        public override void SetActiveDh()
        {
            // The base sets ActiveDh and ActivePnl for its own tabs first; the override below must
            // follow it, or the base call would replace the address-tab choice.
            base.SetActiveDh();

            // TabAdr が表示中だったらその選択に変更
            if (TabCntMain.SelectedTab == TabAdr)
            {
                // With the address tab selected, saves and searches go to AddressDataHandle and
                // the PnlBaseAdr panel.
                ActiveDh = AddressDataHandle;
                ActivePnl = PnlBaseAdr;
            }
        }

        // ***** 機能処理 *****

        #region 各番地Check系

        /// <summary>
        /// データ更新後に 各テーブルへの入力チェック (InsertAfter / UpdateAfter / DeleteAfter)
        /// 注意) トランザクション処理中
        /// </summary>
        /// <param name="Dh">実行したFTVのDh</param>
        /// <param name="NewRecord">新規登録かどうか</param>
        public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
        }

        /// <summary>
        /// データ更新前に 各テーブルへの入力チェック (InsertBefore / UpdateBefore / DeleteBefore)
        /// 注意) トランザクション処理中
        /// </summary>
        /// <param name="DelDb">実行したBUのDb</param>
        /// <param name="Cancel">処置中止かどうか</param>
        public override void EachCheckAfterBefCmtDelete(DataRowEditor DelDb, ref bool Cancel)
        {
            // 更新日時を記録する
            CommonLib.WriteKeyChangedTime("XSECT", ((SectionTable)DelDb).All);
        }
        #endregion

        #region テーブルの画面入力チェック(軽量)

        /// <summary>
        /// データ入力直後に毎回チェック(軽量) addhandler(各コントロールのValidatingイベントにて)
        /// </summary>
        /// <param name="AllData">入力中のデータ</param>
        /// <param name="FName">チェックしているフィールド名</param>
        /// <param name="FVal">入力値</param>
        /// <param name="ErrStr">エラー時の詳細メッセージ（発生内容で処理・メッセージを変えたいとき）</param>
        /// <returns>エラー時はfalse,特に理由がなければnull</returns>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
        {
            // Null means "no objection". Only the BUMO confirmation or the DESNAME check below
            // change it, and FName matches at most one of them per call.
            bool? RetBool = null;

            // 既存データの部課コードを変更するときは確認する
            if (AppGlobals.TextReadWrite == false &&
                FName == "BUMO" && AllData.DbState != DataRowState.Added)
                if (AllData.OrgVal("BUMO").ToString() != FVal.ToString() && !(BatchPanel.Visible) && !UiMessages.MsgDlg(MessageTranslator.TransMsg(47141) + "\r\n" + MessageTranslator.TransMsg(47282) + "\r\n\r\n" + MessageTranslator.TransMsg(47143)))
                    RetBool = false;


            // 名称チェック
            if (FName == "DESNAME")
            {
                // Convert.ToString turns a null value into an empty string, which CheckVendor then
                // accepts as "nothing to check".
                string dDesname = Convert.ToString(FVal);
                // The result comes straight from CheckVendor, so a valid name gives true rather
                // than null; any message is added to ErrStr.
                RetBool = CheckVendor(AllData.Bumo, dDesname, ref ErrStr);
            }

            // 区分変更時に締日を設定する
            if (AppGlobals.TextReadWrite == false &&
                FName == "GKU" )
                if (UiMessages.ConvI(AllData.OrgVal("GKU")) != UiMessages.ConvI(FVal))
                    if (UiMessages.ConvI(FVal) == 0)
                        AllData.Sime = UiMessages.ConvI(AppStartup.Teigi.GetField(AppStartup.SectTbl, "SIME").DefaultVal);
                    else
                        if (UiMessages.ConvI(AllData.OrgVal("GKU")) == 0)
                            AllData.Sime = 0;


            // Example for the GKU block above: from 0 to 2 sets Sime to 0; from 1 to 0 restores
            // the table-definition default for SIME; from 1 to 2 leaves Sime as it is.
            return RetBool;
        }

        #endregion

        #region テーブルの画面入力チェック(重量)

        /// <summary>
        /// データ更新前に必ずチェックされる addhandler
        /// </summary>
        /// <param name="Dh">実行したFTVのDh</param>
        /// <param name="NewRecord">新規登録かどうか</param>
        /// <param name="koushinMode">更新モード 削除orUpdate</param>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            // Called before any database read in this check.
            SqlHelper.SetNoLockCheck();

            // 部課コードの入力チェック
            if (TextExtensions.isNull(Dh.Database.NewVal("BUMO").ToString()))
                Err.Pool(MessageTranslator.TransMsg(30672));

            // Each failed check adds its message with Err.Pool instead of stopping, so every
            // problem in the record is collected in a single pass.
            if (Dh.Database.NewVal("BUMO").ToString() == AppGlobals.cDefBumo)
                Err.Pool(MessageTranslator.TransMsg(37952));

            // 取引先として登録済みの部課コードのチェック
            string StrSQLx = "select VENDOR from " + AppStartup.ItemTbl + " where VENDOR=" + SqlHelper.QuoteValue(Dh.Database.NewVal("BUMO").ToString());
            // The VENDOR lookup is made once and used by both vendor checks below; an empty result
            // means no item row names this BUMO as its vendor.
            string uBumoDataVendor = SqlHelper.GetStrField(StrSQLx);
            // A record whose DESNAME matches "CONS" by IsEqDesName cannot use a BUMO that is
            // already an item vendor.
            if (UiMessages.IsEqDesName(Dh.Database.NewVal("DESNAME").ToString(), "CONS") && TextExtensions.isNotNull(uBumoDataVendor))
            {
                Err.Pool(MessageTranslator.TransMsg(20642) + "\r\n" + MessageTranslator.TransMsg(20643));
            }

            //取引先と社内は部課コードを取引先にすることはできない
            if (Dh.Database.GakuCode == 2 && (TextExtensions.isNotNull(uBumoDataVendor)))
            {
                // The same vendor conflict is pooled when GakuCode is 2, whatever the name is.
                Err.Pool(MessageTranslator.TransMsg(20642) + "\r\n" + MessageTranslator.TransMsg(20644));
            }

            // 新規以外で区分を 0 から 1,2 に変更した時は締日をクリア
            if (!NewRecord)
            {
                // Repeats the SIME clearing done during field validation, so a change of GKU from
                // 0 to 1 or 2 also clears SIME when the record is saved. New records are left
                // alone.
                if (TextExtensions.isNotNull(UiMessages.ConvS(Dh.Database.NewVal("GKU"))))
                {
                    if (UiMessages.ConvI(Dh.Database.OrgVal("GKU")) == 0)
                    {
                        if (TextExtensions.In(UiMessages.ConvI(Dh.Database.NewVal("GKU")), new int[] { 1, 2 }))
                        {
                            // Writes SIME straight into the record being saved, so the cleared
                            // value is stored with it.
                            Dh.Database.SetVal("SIME", 0);
                        }
                    }
                }
            }

            // 通貨
            if (TextExtensions.isNotNull(UiMessages.ConvS(Dh.Database.NewVal("CURRE"))))
            {
                // A currency code is only allowed when multiple currencies are enabled.
                if (!SystemSettings.UseFukusuuCurre)
                {
                    Err.Pool(MessageTranslator.TransMsg(25553));
                }
                else
                {
                    // The default currency needs no lookup; any other code must exist in the
                    // currency table, and an empty lookup result means it does not.
                    if (SystemSettings.DefaultCurre != Dh.Database.NewVal("CURRE").ToString())
                    {
                        if (SqlHelper.GetStrField("Select CURRE from " + AppStartup.CurrTbl + " where CURRE=" + SqlHelper.QuoteValue(Dh.Database.NewVal("CURRE").ToString())) == "")
                        {
                            Err.Pool(MessageTranslator.TransMsg(25552));
                        }
                    }
                }
            }
            // カレンダー
            if (Dh.Database.CaleN > AppStartup.Network.CaleCnt)
            {
                // Calendar numbers above the counts in AppStartup.Network are rejected; the
                // power-calendar number is checked against its own count below.
                Err.Pool(MessageTranslator.TransMsg(44266));
            }
            if (Dh.Database.CalePowerN > AppStartup.Network.CalePowerCnt)
            {
                Err.Pool(MessageTranslator.TransMsg(44267));
            }
            // 名称チェック
            string ResuktMag = "";
            // Runs the same name rules as field validation, this time on the new BUMO and DESNAME
            // values together.
            if (CheckVendor(Dh.Database.NewVal("BUMO").ToString(), Dh.Database.NewVal("DESNAME").ToString(), ref ResuktMag) == false)
            {
                Err.Pool(ResuktMag);
            }
            // Called after all checks have pooled their messages; the timestamps below are written
            // only if this call returns.
            SharedState.ErrF.Return(null);

            //--------更新情報を記録する
            if (!NewRecord && (Dh.Database.GetOrgVal("BUMO", -1).ToString() != Dh.Database.Bumo))
            {
                // 部課コードを変更しているとき
                CommonLib.WriteKeyChangedTime("XSECT", ((SectionTable)Dh.Database).AllOrg);
            }
            else
            {
                // Update
                CommonLib.WriteValChangededTime("XSECT", ((SectionTable)Dh.Database).All);
            }
        }

        /// <summary>
        /// 名称以下のチェック処理
        /// </summary>
        /// <param name="dBumo">入力した番号</param>
        /// <param name="dDesname">入力した名称</param>
        /// <param name="ErrMsgStr">エラー時の詳細メッセージ（発生内容で処理・メッセージを変えたいとき）</param>
        /// <returns>書き込みOKならYes</returns>
        public bool CheckVendor(string dBumo, string dDesname, ref string ErrMsgStr)
        {
            // Starts as true, so every path that does not set it accepts the name.
            bool RetBool = true;

            // With input checking off, every name is accepted.
            if (SystemSettings.InputCheck == false)
                return true;
            
            // A missing BUMO or name is not this check's concern and counts as valid; the required
            // BUMO check is made elsewhere.
            if (TextExtensions.isNullBumo(dBumo) || TextExtensions.isNull(dDesname))
                return true;

            // Unless TextReadWrite is true, the name must start with one of five fixed prefixes;
            // any other name fails at once with its own message.
            if (AppGlobals.TextReadWrite == false && !dDesname.StartsWith("SLIP") && !dDesname.StartsWith("WORK") && !dDesname.StartsWith("GAIC") && !dDesname.StartsWith("CONS") && !dDesname.StartsWith("KOUT"))
            {
                ErrMsgStr = TextExtensions.AddLine(ErrMsgStr, MessageTranslator.TransMsg(30673));
                return false;
            }

            // 外製品の場合
            if (dDesname.StartsWith("KOUT"))
            {
                // For names starting with "KOUT", the BUMO must not be a vendor on any item row.
                // Example: "KOUT01" with three matching rows gives a count of 3, so the result is
                // false.
                RetBool = SqlHelper.GetInt("select Count( * ) from " + AppStartup.ItemTbl + " where VENDOR=" + SqlHelper.QuoteValue(dBumo)) == 0;
            }

            // A KOUT failure adds a different message from the prefix failure above; both are
            // appended to ErrMsgStr with TextExtensions.AddLine, not replacing it.
            if (!RetBool)
            {
                ErrMsgStr = TextExtensions.AddLine(ErrMsgStr, MessageTranslator.TransMsg(30674));
            }
            return RetBool;
        }

        #endregion

        /// <summary>
        /// ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RDSMD_Click(object sender, EventArgs e)
        {
            // Opens the rate-copy panel with freshly translated options and selection reset to the
            // first item.
            RadioButtonGroup Rate = RdoRateKousin;
            // The three translated strings are joined into one _Items value.
            Rate._Items = MessageTranslator.TransMsg(45154) + MessageTranslator.TransMsg(45155) + MessageTranslator.TransMsg(45156);
            // Switch(1) shows PnlRate; BtnRateOkikae_Click hides it again with Switch(-1) after a
            // confirmed copy.
            PnlRate.Switch(1);
            // The index is reset after the items are set, so each opening starts on the first
            // choice.
            Rate._ItemIndex = 0;
        }

        /// <summary>
        /// ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRateOkikae_Click(object sender, EventArgs e)
        {
            // HapStr is the confirmation prompt; SQLStr is only used as the label when the update
            // fails.
            String HapStr = "", SQLStr = "";

            // The selected radio index is read twice, once for the texts and once for the SQL, and
            // the two switches must keep the same case order.
            RadioButtonGroup Rate = RdoRateKousin;

            // Six cases cover every ordered pair of RATE, ARATE and YRATE; each case copies one of
            // them into another for all rows of the section table.
            switch (Rate._ItemIndex)
            {
                case 0:
                    HapStr = MessageTranslator.TransMsg(45157);
                    SQLStr = MessageTranslator.TransMsg(45158);
                    break;
                case 1:
                    HapStr = MessageTranslator.TransMsg(45159);
                    SQLStr = MessageTranslator.TransMsg(45160);
                    break;
                case 2:
                    HapStr = MessageTranslator.TransMsg(45161);
                    SQLStr = MessageTranslator.TransMsg(45162);
                    break;
                case 3:
                    HapStr = MessageTranslator.TransMsg(45163);
                    SQLStr = MessageTranslator.TransMsg(45160);
                    break;
                case 4:
                    HapStr = MessageTranslator.TransMsg(45164);
                    SQLStr = MessageTranslator.TransMsg(45162);
                    break;
                case 5:
                    HapStr = MessageTranslator.TransMsg(45165);
                    SQLStr = MessageTranslator.TransMsg(45158);

                    break;
            }

            //ユーザーによる確認
            if (UiMessages.MsgDlg((HapStr)))
            {
                // The update is only run after the user confirms the prompt from the first switch.
                try
                {
                    switch (Rate._ItemIndex)
                    {
                        // Each statement has no WHERE clause, so every section row is changed, not
                        // just the rows on screen.
                        case 0:
                            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set ARATE=RATE");
                            break;
                        case 1:
                            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set YRATE=RATE");
                            break;
                        case 2:
                            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set RATE=ARATE");
                            break;
                        case 3:
                            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set YRATE=ARATE");
                            break;
                        case 4:
                            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set RATE=YRATE");
                            break;
                        case 5:
                            SqlHelper.ExeSQLNoInputDate("update " + AppStartup.SectTbl + " set ARATE=YRATE");
                            break;
                    }
                    //処理終了のメッセージ

                    PnlRate.Switch(-1);
                    // Requeries so the grid shows the copied rates, then shows the end message.
                    this.Redisplay(0);
                    UiMessages.MsgS(AppGlobals.EndMsg);
                }
                catch (Exception ex)
                {
                    // Any SQL failure is reported under the label chosen in the first switch, and
                    // the panel stays open.
                    AppStartup.Err.Show(SQLStr, ex);
                }
            }
        }

        /// <summary>
        /// 遅れ集計メニュークリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuCountOkure_Click(object sender, EventArgs e)
        {
            // Runs the lateness summary for a year-month the user confirms, optionally limited to
            // the rows matched by the current search.
            try
            {
                //集計用の基準年月値を変数へ入力
                string ALoadYM = UiMessages.CalcYYMM(AppGlobals.Today19S, -1) + TextExtensions.Substr(AppGlobals.Today19S, 6, 2);

                //ユーザーチェック
                TResultRc[] ResuktRc;
                // Three dialog rows: a label, a text box defaulting to ALoadYM and a check box
                // starting at "0". The text row is read back as ResuktRc[1] and the check box as
                // ResuktRc[2].
                DialogButton Yn = UiMessages.InputQuery(MessageTranslator.TransMsg(11435), "", new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", MessageTranslator.TransMsg(11438), "", TIQType.Lbl
                    , "", MessageTranslator.TransMsg(11436), ALoadYM, TIQType.Txt
                    , "", MessageTranslator.TransMsg(11437), "0", TIQType.Cbx, out ResuktRc);
                // Only Cancel stops here; OK goes on to the summary.
                if (Yn == DialogButton.Cancel)
                {
                    return;
                }

                // An empty filter means the summary covers every section.
                string S = "";
                //Sql文の追加。
                if (ActiveDh.SearchPanel.Visible && ActiveDh.WhereBunStr != null && TextExtensions.isNotNull(ActiveDh.WhereBunStr))
                {
                    // The condition tests WhereBunStr but uses WhereActStr. The "v." qualifiers
                    // are rewritten to the section table name so the clause fits the summary's
                    // query.
                    S = ActiveDh.WhereActStr.Replace("v.", " " + AppStartup.SectTbl + ".");
                }

                // 集計実行
                if (FrmLib.SumLateProgress(ResuktRc[2].Checked, ResuktRc[1].ResultStr, S))
                {
                    // Redisplay and the end message follow only when SumLateProgress returns true.
                    this.Redisplay(0);
                    UiMessages.MsgEnd(AppGlobals.EndMsg);
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, the filter or the summary are all reported here with an
                // empty label.
                AppStartup.Err.Show("", ex);
            }
        }

        /// <summary>
        /// 部課レベルの更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TBtnLevel_Click(object sender, EventArgs e)
        {
            // Runs the section-level update from a start date the user can edit and a mode picked
            // by the dialog button.
            try
            {
                //基準年月日値を入力
                bool boolfuga = true;
                int LstAls = 0;
                // Takes CaleFindStart from today with -1, then moves it with CaleOiage by the
                // negative of SystemSettings.AveLoad; the result is turned back into a date string
                // as the dialog default.
                LstAls = UiMessages.CaleOiage(UiMessages.CaleFindStart(AppGlobals.Today19S, -1, out boolfuga), (-SystemSettings.AveLoad), 0);
                string ALoadYMD = UiMessages.CutYMD(UiMessages.GetDate(LstAls));

                //ユーザーチェック
                TResultRc[] ResuktRc;
                // Two rows: an editable text box preset to ALoadYMD, read back as ResuktRc[0], and
                // a label built from four translated lines.
                DialogButton Yn = UiMessages.InputQuery(MessageTranslator.TransMsg(14105), "", new DialogButton[] { DialogButton.OK, DialogButton.No, DialogButton.Cancel }, MessageTranslator.TransMsg(30670), MessageTranslator.TransMsg(30671), ALoadYMD, TIQType.Txt, MessageTranslator.TransMsg(3952), MessageTranslator.TransMsg(32827) + "\r\n" + MessageTranslator.TransMsg(32828) + "\r\n" + MessageTranslator.TransMsg(32829) + "\r\n" + MessageTranslator.TransMsg(32830), "", TIQType.Lbl, out ResuktRc);
                // OK and No both go on; the button pressed is passed to SumLevel as Yn.
                if (Yn == DialogButton.Cancel) return; //キャンセル時の処置

                // Unlike the lateness summary, the active WHERE text is passed as is, with no "v."
                // rewrite.
                string S = "";
                //Sql文の追加。
                if (ActiveDh.SearchPanel.Visible && ActiveDh.WhereBunStr != null && TextExtensions.isNotNull(ActiveDh.WhereBunStr))
                {
                    S = ActiveDh.WhereActStr;
                }

                // 集計実行
                if (FrmLib.SumLevel(Yn, ResuktRc[0].ResultStr, S))
                {
                    // The grid is only refreshed when SumLevel reports success.
                    this.Redisplay(0);
                    UiMessages.MsgEnd(AppGlobals.EndMsg);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the date calculation, the dialog or SumLevel ends up here.
                AppStartup.Err.Show("", ex);
            }
        }

        #endregion

        #region コンポーネントデザイナが生成したコード


        /// <summary>
        ///  破棄
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The component container is only disposed on an explicit Dispose call, not during
            // finalization; the base cleanup runs in both cases.
            if (disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing );
        }
        /// <summary>
        /// デザイナサポートに必要なメソッドです。フォーム クラスで後から手動で変更しないでく
        ///      ださい。
        /// </summary>
        private void Init()
        {
            // Builds the controls this form adds and adjusts inherited ones. The constructor calls
            // it after the FrmCnt flags are set and before FrmLib exists.
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionForm));
            this.MenuCountOkure = new MacroMenuItem(this.components);
            this.ttStrp1 = new StatefulToolStrip();
            this.TBtnLevel = new MacroButton(this.components);
            this.TabAdr = new System.Windows.Forms.TabPage();
            this.PnlBaseAdr = new SplitPanelControl();
            this.PnlRate = new TransactionPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BtnRateOkikae = new MacroButton2();
            this.RdoRateKousin = new RadioButtonGroup();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.Pnl00Sita.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.ttStrp1.SuspendLayout();
            this.TabAdr.SuspendLayout();
            this.PnlRate.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DockPanelCondition
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(889, 59);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.ttStrp1);
            // SetChildIndex(..., 0) brings a control to the front of the z-order, so within each
            // container the control set last ends up frontmost.
            this.PnlHeader.Controls.SetChildIndex(this.ttStrp1, 0);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.TabAdr);
            // After these three calls the order from the front is TabMain, TabSub, then TabAdr.
            this.TabCntMain.Controls.SetChildIndex(this.TabAdr, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // PnlBaseMain
            // 
            this.PnlBaseMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // With Dock set to None, the anchors and the fixed location and size below decide
            // where the main panel sits.
            this.PnlBaseMain.Dock = System.Windows.Forms.DockStyle.None;
            this.PnlBaseMain.Location = new System.Drawing.Point(6, 6);
            this.PnlBaseMain.Size = new System.Drawing.Size(178, 75);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // MenuCountOkure
            // 
            this.MenuCountOkure.Name = "MenuCountOkure";
            this.MenuCountOkure.Size = new System.Drawing.Size(147, 22);
            this.MenuCountOkure.Text = MessageTranslator.TransMsg(11435);
            // The item's handler is wired here, but the item only appears once Each_Load inserts
            // it into the main menu.
            this.MenuCountOkure.Click += new System.EventHandler(this.MenuCountOkure_Click);
            // 
            // ttStrp1
            // 
            this.ttStrp1._AllUpOnClosing = false;
            this.ttStrp1.ClickThrough = false;
            this.ttStrp1.Dock = System.Windows.Forms.DockStyle.None;
            this.ttStrp1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TBtnLevel});
            this.ttStrp1.Location = new System.Drawing.Point(685, 2);
            this.ttStrp1.Name = "ttStrp1";
            // TBtnLevel is the only item on this strip.
            this.ttStrp1.Size = new System.Drawing.Size(52, 25);
            this.ttStrp1.TabIndex = 27;
            this.ttStrp1.Text = "ttStrp1";
            // 
            // TBtnLevel
            // 
            this.TBtnLevel._WriteSelectedRows = false;
            this.TBtnLevel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TBtnLevel.ForeColor = System.Drawing.Color.MediumBlue;
            this.TBtnLevel.Image = ((System.Drawing.Image)(resources.GetObject("TBtnLevel.Image")));
            this.TBtnLevel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnLevel.Name = "TBtnLevel";
            this.TBtnLevel.Size = new System.Drawing.Size(40, 22);
            this.TBtnLevel.Text = MessageTranslator.TransMsg(3310);
            this.TBtnLevel.ToolTipText = MessageTranslator.TransMsg(30676);
            // Runs the section-level update from the toolbar.
            this.TBtnLevel.Click += new System.EventHandler(this.TBtnLevel_Click);
            // 
            // TabAdr
            // 
            this.TabAdr.Controls.Add(this.PnlBaseAdr);
            this.TabAdr.Location = new System.Drawing.Point(4, 22);
            this.TabAdr.Name = "TabAdr";
            this.TabAdr.Padding = new System.Windows.Forms.Padding(3);
            this.TabAdr.Size = new System.Drawing.Size(156, 104);
            // Becomes the third tab; SetActiveDh checks for this page to switch to
            // AddressDataHandle.
            this.TabAdr.TabIndex = 2;
            this.TabAdr.Text = MessageTranslator.TransMsg(30098);
            this.TabAdr.UseVisualStyleBackColor = true;
            // 
            // PnlBaseAdr
            // 
            this.PnlBaseAdr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBaseAdr.Location = new System.Drawing.Point(3, 3);
            this.PnlBaseAdr.Name = "PnlBaseAdr";
            this.PnlBaseAdr.Size = new System.Drawing.Size(150, 98);
            // SetAllDh in Each_Load places the address data in Panel1 and Panel2 of this split
            // panel.
            this.PnlBaseAdr.SplitterDistance = 70;
            this.PnlBaseAdr.TabIndex = 0;
            // 
            // PnlRate
            // 
            this.PnlRate._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.PnlRate._BtnDoText = MessageTranslator.TransMsg(3988);
            this.PnlRate._CanClose = true;
            // NoBtn style; the panel's own button captions are set above, but the copy runs from
            // BtnRateOkikae.
            this.PnlRate._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.PnlRate._HeaderText = MessageTranslator.TransMsg(45153);
            this.PnlRate.BorderStyle = BorderStyle.FixedSingle;
            this.PnlRate.Controls.Add(this.label3);
            this.PnlRate.Controls.Add(this.label2);
            this.PnlRate.Controls.Add(this.BtnRateOkikae);
            this.PnlRate.Controls.Add(this.RdoRateKousin);
            this.PnlRate.Location = new System.Drawing.Point(624, 446);
            this.PnlRate.MinimumSize = new System.Drawing.Size(100, 28);
            this.PnlRate.Name = "PnlRate";
            this.PnlRate.OriginalHeight = 0;
            this.PnlRate.Size = new System.Drawing.Size(495, 237);
            this.PnlRate.TabIndex = 47;
            // Hidden until RDSMD_Click calls Switch(1).
            this.PnlRate.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(49, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(246, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = MessageTranslator.TransMsg(45166);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(49, 156);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(187, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = MessageTranslator.TransMsg(45167);
            // 
            // BtnRateOkikae
            // 
            this.BtnRateOkikae.Location = new System.Drawing.Point(79, 200);
            this.BtnRateOkikae.Name = "BtnRateOkikae";
            this.BtnRateOkikae.Size = new System.Drawing.Size(75, 23);
            this.BtnRateOkikae.TabIndex = 2;
            this.BtnRateOkikae.Text = MessageTranslator.TransMsg(3988);
            this.BtnRateOkikae.UseVisualStyleBackColor = true;
            // Runs the confirmed rate copy for the selected radio item.
            this.BtnRateOkikae.Click += new System.EventHandler(this.BtnRateOkikae_Click);
            // 
            // RdoRateKousin
            // 
            this.RdoRateKousin._Caption = MessageTranslator.TransMsg(45168);
            this.RdoRateKousin._ItemIndex = 0;
            // Left empty at design time; RDSMD_Click fills the items each time the panel opens.
            this.RdoRateKousin._Items = "";
            this.RdoRateKousin._PropertyName = null;
            this.RdoRateKousin._UseSSBinding = false;
            this.RdoRateKousin.Location = new System.Drawing.Point(30, 36);
            this.RdoRateKousin.Name = "RdoRateKousin";
            // _ItemIndex starts at 0 here and RDSMD_Click sets it to 0 again.
            this.RdoRateKousin.Size = new System.Drawing.Size(422, 108);
            this.RdoRateKousin.TabIndex = 1;
            this.RdoRateKousin.TabStop = false;
            this.RdoRateKousin.Text = MessageTranslator.TransMsg(45168);
            // 
            // MSect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            // PnlRate is added at form level, not inside a tab, so it can float above the other
            // panels.
            this.ClientSize = new System.Drawing.Size(1011, 555);
            this.Controls.Add(this.PnlRate);
            this.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Name = "MSect";
            this.Text = "MSect";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            // PnlRate gets index 0 last, so it sits in front of every other form-level control
            // when shown.
            this.Controls.SetChildIndex(this.PnlRate, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.Pnl00Sita.ResumeLayout(false);
            this.Pnl00Sita.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ttStrp1.ResumeLayout(false);
            this.ttStrp1.PerformLayout();
            this.TabAdr.ResumeLayout(false);
            this.PnlRate.ResumeLayout(false);
            this.PnlRate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        // ========================================
        // 各画面オーバーライドでよく使われるコード
        // ========================================
        public static System.Type FormType = typeof(SectionForm);    // ユーザ側コントロールから本体を呼び出すコードに
        
    }
}

/*
 * Filters and shows stock rows through a chain of toolbar toggles, a deadline-date panel and a
 * disposal panel, and can write off expired stock in bulk. MakeFilter turns the current toggle
 * states and the text of KigenHaikiWhereStr into a WHERE clause and joins it with the base filter.
 * Each button handler first calls MentBtnsChecked, which adjusts or clears the toggles, and then
 * calls ActiveDh.GetSiboriData, which extracts again through MakeFilter. SetOrgBtnsChecked and
 * ReSetBtnsChecked save and restore the form's own toggles alongside the base ones.
 * BtnDoHaiki_Click walks every row of MainData; for each row whose disposal quantity is positive
 * it updates one action table and the stock table and inserts a history record, with one
 * transaction per row.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;
using System.ComponentModel;



namespace OrderEntry
{
    public class SikaForm : DataEntryForm
    {

        public static SikaForm CurrentForm;

        /// <summary>
        /// Created in the constructor and also assigned to the base Lib, so the base form and this
        /// form use one instance.
        /// </summary>
        public SubFormLibrary FrmLib;
        /// <summary>
        /// These four fields hold the snapshot that SetOrgBtnsChecked takes and ReSetBtnsChecked
        /// writes back to the matching controls.
        /// </summary>
        public bool OrgBtnLotChecked;
        public bool OrgBtnZeroChecked;
        public bool OrgBtnHaikiSiboriChecked;
        public bool OrgdPnlKigenBtnDoChecked;
        /// <summary>
        /// Condition fragment built by BtnHaikiSibori_Click; MakeFilter wraps it in parentheses and
        /// ANDs it only while BtnHaikiSibori is checked and the text is not empty, so an empty
        /// string means no disposal narrowing.
        /// </summary>
        public string KigenHaikiWhereStr = "";

        public SikaForm()
        {

            //++ StyleMJ Settings ++//
            FrmCnt.UseMainMei = true;         //シーケンシャルP-d用にメインタイトル表示用DPanelを使用()
            FrmCnt.UseSubDh = false;          //シーケンシャルP-d用にサブ帳票の表示にDPanelを使用
            FrmCnt.UseTabCnt = false;         //シーケンシャルP-d用にタブコントロールを使用(=true)
            FrmCnt.UseLeftPanel = false;      //シーケンシャルP-d用に右側リストボックス表示用パネルを使用
            FrmCnt.UseSubMei = false;         //シーケンシャルP-d用に下部のナビゲーションバー用DPanelを使用(=true)
            FrmCnt.UseRightPanel = false;     //シーケンシャルP-d用に右側テキストファイル表示用パネルを使用
            FrmCnt.UseTreeView = true;        //シーケンシャルP-d用にtreeViewを使用
            FrmCnt.UseBarDesName = false;     //シーケンシャルP-q用に2段目のナビゲーションバーを使用する場合はtrue（基本的にquery型なのでfalse）

            //コントロール配置
            InitializeComponent();

            //Libクラスのインスタンスを作成
            FrmLib = new SubFormLibrary();
            // Sharing one object through Lib lets code in the base class reach this form's library
            // through its own field.
            Lib = FrmLib;

        }

        public override void Each_Load(object sender, System.EventArgs e)
        {
            // BtnDo becomes a toggle, so by the time BtnDoKigen_Click runs its Checked value
            // already shows the new state; MakeFilter reads the same flag.
            dPnlKigen.BtnDo.Click += BtnDoKigen_Click;
            dPnlKigen.BtnDo.CheckOnClick = true;
            // Each button is bound to an option field; the form is read-only only when both
            // Opt.Seiban and Opt.Rireki are false.
            PermissionChecker.SetObjFunc(BtnRireki.Name, Fields.OptRireki);
            PermissionChecker.SetObjFunc(BtnSeiban.Name, Fields.OptSeiban);
            ThisReadOnly = !Opt.Seiban && !Opt.Rireki;

        }






        //-----以下オーバーライド関数の宣言-----//

        public override string MakeFilter(DataHouseControl Dh) //抽出条件作成
        {

            // f later receives the base filter and then the combined result; fs holds the
            // comparison operator for the deadline date.
            string f = "", fs;
            // w collects this form's own conditions; each one is appended after
            // SqlHelper.PlusAnd(w), which prepares w for the next term.
            string w = "";
            if(TBtnLot.Checked)  w = SqlHelper.PlusAnd(w) + SqlHelper.IsNotNull("LOTNAME");
            if(TBtnZero.Checked) w = SqlHelper.PlusAnd(w) + "(ZAN>0)";

            // This is an exclusive-or: a condition is added only when exactly one of the two
            // buttons is on. For example, Rireki on and Seiban off adds DORIREKIKO=1 and
            // DOSEIBAN=0; both on or both off adds nothing.
            if (BtnRireki.Checked && !BtnSeiban.Checked || !BtnRireki.Checked && BtnSeiban.Checked)
            {                                               //どちらも選択されていない場合は指定しない。
                if (BtnRireki.Checked)                                                        //どちらかが選択されている場合
                    w = SqlHelper.PlusAnd(w) + "(DORIREKIKO=1 and DOSEIBAN=0)";
                else if (BtnSeiban.Checked)
                    w = SqlHelper.PlusAnd(w) + "(DORIREKIKO=0 and DOSEIBAN<>0)"; //(To_RirekiKo = 0) and (To_Saiban <> 0)
            }
            // The FROM is switched to a join of the two tables aliased s and z. The condition
            // matches them on CODE and HOKAN and keeps rows where z.TANAZEN differs from
            // z.ZAIKTANA.
            if (BtnTana.Checked)
            {                                               // tanazenが異なる
                MainDh.FromWorkStr = " from " + AppStartup.SikaTbl + " s," + AppStartup.ZaikTbl + " z";
                w = SqlHelper.PlusAnd(w) + "(s.CODE=z.CODE and s.HOKAN=z.HOKAN and z.TANAZEN<>z.ZAIKTANA)";
            }
            // [期限切れ廃棄の絞込み条件]を作る
            if (dPnlKigen.Visible && TextExtensions.isNotNull(tBxKigen.Text) && dPnlKigen.BtnDo.Checked)
            {
                // Item index 0 of the radio group gives "<="; every other index gives ">=".
                // Example: index 0 with a date entered yields FDATE<= followed by the quoted date.
                if (RdoKigen._ItemIndex == 0)
                {
                    fs = "<=";
                }
                else
                {
                    fs = ">=";
                }

                // The date text is normalized before it is quoted; the whole block applies only
                // while the panel is visible, the box is not empty and BtnDo is checked.
                string dateText = UiMessages.SetDateFormat(tBxKigen.Text);
                w = SqlHelper.PlusAnd(w) + " FDATE" + fs + SqlHelper.QuoteValue(UiMessages.SetDateFormat(dateText));
                // SQLの [FDATE<=期限日] 又は [FDATE>=期限日]となる
            }

            // [品目データ絞込み条件]を作る  
            if (BtnHaikiSibori.Checked && TextExtensions.isNotNull(KigenHaikiWhereStr))
            {
                // The parentheses keep the fragment's own and/or terms grouped when it is joined
                // with the other conditions.
                w = SqlHelper.PlusAnd(w) + "(" + KigenHaikiWhereStr + ")";
            }
            // SQLの [(KigenHaikiWhereStr)...] となる
            f = base.MakeFilter(Dh);

            // When the base filter is empty only w is returned. Otherwise BetweenAnd joins the
            // two; for example, w of (ZAN>0) with an empty base filter returns (ZAN>0) unchanged.
            if (TextExtensions.isNull(f))
                f = w;
            else
                f = SqlHelper.BetweenAnd(w, f); //共通関数でand内の()付け


            return f;
        }

        #region ボタン等のEventProc

        // リスト変更アクション

        private void Class_BtnChecked(object sender, System.EventArgs e)
        {
            // Click handler for the Lot, Zero, Rireki, Seiban and Tana toolbar buttons. A sender
            // that is not a MacroButton passes null, false and false.
            MacroButton BtnC = null;
            bool ch = false, act = false;
            if (sender is MacroButton)
            {
                BtnC = (MacroButton)sender;
                ch = BtnC.Checked;
                act = true;
            }
            MentBtnsChecked(BtnC, ch, act); // OrgBtnXXXChecked更新　ボタンチェックのon、off
            // Extraction runs after MentBtnsChecked, so MakeFilter sees the toggles as that method
            // has adjusted them.
            ActiveDh.GetSiboriData(); // 再抽出
        }


        // 絞込み条件固有のチェック状態確保
        public override void SetOrgBtnsChecked(DataHouseControl dh, Object btn, Boolean OnClick)
        {
            // The base saves the common extraction buttons first; the form's own buttons are saved
            // after it.
            base.SetOrgBtnsChecked(dh, btn, OnClick); //抽出条件BtnChecked確保

            //↓↓↓　OrgBtnsCheckedより参照し抽出条件を維持しているのでフォーム独自のボタンのチェックも確保　↓↓↓

            if (OnClick == true && btn is MacroButton)
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            // The snapshot is taken between two identical flips, so when OnClick is true the
            // clicked MacroButton is recorded with the inverse of its current Checked value. The
            // second flip then restores the button to its current state.
            OrgBtnLotChecked = TBtnLot.Checked;
            OrgBtnZeroChecked = TBtnZero.Checked;
            OrgBtnHaikiSiboriChecked = BtnHaikiSibori.Checked;
            OrgdPnlKigenBtnDoChecked = dPnlKigen.BtnDo.Checked;

            if (OnClick == true && btn is MacroButton)
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
        }

        // SetOrgBtnsCheckedで確保したチェック状態に戻す
        public override void ReSetBtnsChecked()
        {
            // The base restores its buttons first, then the four form-specific states are written
            // back; Rireki, Seiban and Tana are not part of this snapshot.
            base.ReSetBtnsChecked();

            TBtnLot.Checked = OrgBtnLotChecked;
            TBtnZero.Checked = OrgBtnZeroChecked;
            BtnHaikiSibori.Checked = OrgBtnHaikiSiboriChecked;
            dPnlKigen.BtnDo.Checked = OrgdPnlKigenBtnDoChecked;
        }





        /// <summary>
        /// A null MyDh falls back to ActiveDh. The base logic runs before the form-specific
        /// clearing and the exclusive check.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl dh;
            if (TextExtensions.isNull(MyDh)) dh = ActiveDh; else dh = MyDh;

            base.MentBtnsChecked(obj, SelectChecked, OnClick, dh);

            MacroButton Btn = null;
            if (obj is MacroButton) Btn = (MacroButton)obj;

            bool LinkBtnAct=false;
            // A string argument that contains LinkSQL counts like the All or Do buttons and clears
            // every form toggle.
            if(obj is string && UiMessages.ConvS(obj).Contains("LinkSQL")) LinkBtnAct = true;

            // The object casts make these reference comparisons. When the sender is the data
            // house's All or Do button, all seven form-specific toggles are reset.
            if ((object)Btn == (object)dh.BtnAll || (object)Btn == (object)dh.BtnDo || LinkBtnAct)
            {
                TBtnLot.Checked = false;
                TBtnZero.Checked = false;

                BtnHaikiSibori.Checked = false;
                dPnlKigen.BtnDo.Checked = false;

                BtnRireki.Checked = false;
                BtnSeiban.Checked = false;
                BtnTana.Checked = false;

            }


            //排他チェック
            if (BtnRireki.Checked && BtnSeiban.Checked)
            {
                // When both are on, both are turned off, so MakeFilter never sees the pair
                // together and applies neither condition.
                BtnRireki.Checked = false;
                BtnSeiban.Checked = false;
            }

        }
        #endregion


        #region Event
        /// <summary>
        /// Enables the input boxes that belong to the selected disposal mode. POrder enables the
        /// order, branch and portion boxes, All enables the date box and LotName enables the lot
        /// box. Each background color follows its box's Enabled state.
        /// </summary>
        public void SetPanelHaiki()
        {
            tBxHaikiPOrder.Enabled = cBxSelectHaikiPOrder.Checked;
            tBxHaikiEda.Enabled = cBxSelectHaikiPOrder.Checked;
            tBxHaikiBun.Enabled = cBxSelectHaikiPOrder.Checked;
            tBxHaikiGDate.Enabled = cBxSelectHaikiAll.Checked;
            tBxHaikiLotName.Enabled = cBxSelectHaikiLotName.Checked;
            if (tBxHaikiPOrder.Enabled)
            {
                tBxHaikiPOrder.BackColor = AppGlobals.NoFixReadWriteColor;
            }
            else
            {
                tBxHaikiPOrder.BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            if (tBxHaikiEda.Enabled)
            {
                tBxHaikiEda.BackColor = AppGlobals.NoFixReadWriteColor;
            }
            else
            {
                tBxHaikiEda.BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            if (tBxHaikiBun.Enabled)
            {
                tBxHaikiBun.BackColor = AppGlobals.NoFixReadWriteColor;
            }
            else
            {
                tBxHaikiBun.BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            if (tBxHaikiGDate.Enabled)
            {
                tBxHaikiGDate.BackColor = AppGlobals.NoFixReadWriteColor;
            }
            else
            {
                tBxHaikiGDate.BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            if (tBxHaikiLotName.Enabled)
            {
                tBxHaikiLotName.BackColor = AppGlobals.NoFixReadWriteColor;
            }
            else
            {
                tBxHaikiLotName.BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            // Unchecking here means any change of mode needs another press of the narrowing
            // button. MakeFilter then ignores the stale KigenHaikiWhereStr, because it checks this
            // box first.
            BtnHaikiSibori.Checked = false;

        }
        // Event - 汎用 - 処理関係コントロール類 - チェックボックスが変更された時の動作
        private void CBxSelectHakiChkChan(object sender, System.EventArgs e)
        {

            // The hard cast relies on the handler being wired only to the three mode checkboxes.
            // Checking one mode clears the other two, so at most one is on. Unchecking a mode can
            // leave all three off, which BtnHaikiSibori_Click reports with a message.
            CheckBox chkBox = (CheckBox)sender;
            if ((chkBox.Checked == true))
            {
                if ((sender == (object)cBxSelectHaikiPOrder))
                {
                    cBxSelectHaikiAll.Checked = false;
                    cBxSelectHaikiLotName.Checked = false;
                }
                else if ((sender == (object)cBxSelectHaikiAll))
                {
                    cBxSelectHaikiPOrder.Checked = false;
                    cBxSelectHaikiLotName.Checked = false;
                }
                else if ((sender == (object)cBxSelectHaikiLotName))
                {
                    cBxSelectHaikiPOrder.Checked = false;
                    cBxSelectHaikiAll.Checked = false;
                }
            }
            SetPanelHaiki();
        }

        private void TBtnHaiki_Click(object sender, System.EventArgs e)
        {
            // Each click toggles the panel and resets the date box to today. The order, branch,
            // portion and lot boxes are filled from the current MainData row only when the panel
            // becomes visible.
            dPnlHaikiList.Switch();
            tBxHaikiGDate.Text = UiMessages.ShowDateFormat(AppGlobals.Today19S);
            if (dPnlHaikiList.Visible)
            {

                tBxHaikiPOrder.Text = MainData.POrder;
                tBxHaikiEda.Text = MainData.ProcessBranch.ToString();
                tBxHaikiBun.Text = MainData.Portion.ToString();
                tBxHaikiLotName.Text = MainData.LotName;
            }
            SetPanelHaiki();
        }



        /// <summary>
        /// Builds KigenHaikiWhereStr from the selected mode and extracts again. Example: in POrder
        /// mode with order A1, branch 2 and a portion that is not numeric, it gives
        /// PORDER=QuoteValue(A1) and PEDA=2, followed by the common suffix. On a validation failure
        /// the method unchecks the button and returns without extracting again.
        /// </summary>
        private void BtnHaikiSibori_Click(object sender, System.EventArgs e)
        {
            MacroButton BtnC = null;
            bool ch = false, act = false;
            if (sender is MacroButton)
            {
                BtnC = (MacroButton)sender;
                ch = BtnC.Checked;
                act = true;
            }
            MentBtnsChecked(BtnC, ch, act);
            string w = "";
            // When the button is unchecked, w stays empty, the stored fragment is cleared and the
            // rows are extracted without it.
            if (BtnHaikiSibori.Checked)
            {
                // The modes are tested in the order All, LotName, POrder; only one can be checked
                // at a time.
                if (cBxSelectHaikiAll.Checked)
                {
                    if (TextExtensions.isNull(tBxHaikiGDate.Text))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(11720));
                        BtnHaikiSibori.Checked = false;
                        return;
                    }

                    string d = tBxHaikiGDate.Text;
                    // SetDateFormatChk normalizes d by reference and returns false for an invalid
                    // date. This method then only unchecks the button.
                    if (!UiMessages.SetDateFormatChk(ref d))
                    {
                        BtnHaikiSibori.Checked = false;
                        return;
                    }

                    w = " GDATE<=" + SqlHelper.QuoteValue(d);
                }
                else if (cBxSelectHaikiLotName.Checked)
                {
                    if (TextExtensions.isNull(tBxHaikiLotName.Text))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(23619));
                        BtnHaikiSibori.Checked = false;
                        return;
                    }
                    w = " LOTNAME=" + SqlHelper.QuoteValue(tBxHaikiLotName.Text);
                }
                else if (cBxSelectHaikiPOrder.Checked)
                {
                    if (TextExtensions.isNull(tBxHaikiPOrder.Text))
                    {
                        UiMessages.MsgS(MessageTranslator.TransMsg(2256));
                        BtnHaikiSibori.Checked = false;
                        return;
                    }
                    w = " PORDER=" + SqlHelper.QuoteValue(tBxHaikiPOrder.Text);
                    // Branch and portion are optional. A blank or non-numeric value just omits its
                    // term, and a parsed value is inserted as an unquoted number.
                    long eda, bun;
                    if (TextExtensions.isNotNull(tBxHaikiEda.Text) && long.TryParse(tBxHaikiEda.Text.Trim(), out eda))
                    {
                        w = w + " and PEDA=" + eda.ToString();
                    }
                    if (TextExtensions.isNotNull(tBxHaikiBun.Text) && long.TryParse(tBxHaikiBun.Text.Trim(), out bun))
                    {
                        w = w + " and BUN=" + bun.ToString();
                    }
                }
                else
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(23620));
                    BtnHaikiSibori.Checked = false;
                    return;
                }
                // Every mode adds the same suffix: GDATE is not null, AKUBU is either different
                // from A or null, and ZAN is above zero.
                w = w + " and " + SqlHelper.IsNotNull("GDATE") + " and(" + AppStartup.LedgerDb.NotEqOrNull("AKUBU", SqlHelper.QuoteValue("A")) + " or " + SqlHelper.IsNull("AKUBU") + ") and ZAN>0";
            }
            KigenHaikiWhereStr = w;
            ActiveDh.GetSiboriData();
        }





        /// <summary>
        /// Requires the narrowing button to be on, so the rows walked in MainData are the ones
        /// narrowed by KigenHaikiWhereStr. The confirmation shows RecordCount_Old as the count.
        /// </summary>
        private void BtnDoHaiki_Click(object sender, System.EventArgs e)
        {

            if (!(BtnHaikiSibori.Checked))
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(23621)); // 「期限切れ廃棄」ボタンを押してください。
                return;
            }
            //  ---------  期限切れ廃棄一括処理  -------------------

            // 確認
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(23574) + "\r\n" + MessageTranslator.TransMsg(11950) + MainData.RecordCount_Old.ToString()))
                return;

            // actu reads rows from SActTbl, actp from PActTbl, hiki from HikiTbl, and hActu
            // inserts history rows. The finally block frees all four.
            ActTable2 actu = new ActTable2();
            PActBusiness actp = new PActBusiness();
            HikiTable hiki = new HikiTable();
            ActTable hActu = new ActTable();
            // One record is reused for every insert; Clear empties it before each fill.
            THActRc newhAct = default(THActRc);
            string msgOp;
            decimal jitu, tuvolA;


            hActu.Open();


            try
            {
                // The do-while handles the first row before Next is tested. A row that matches
                // neither lookup reaches the message at the end of the body.
                MainData.First();
                do
                {
                    // A non-empty AccountClass sends the row to SActTbl, looked up by PORDER, PEDA
                    // and BUN. An empty one sends it to PActTbl, where CODE is added to the
                    // lookup.
                    if (TextExtensions.isNotNull(MainData.AccountClass.ToString()))
                    {
                        // 引当に有り
                        if (actu.GetSQL("Select PORDER,PEDA,BUN,CODE,JITU,JITU0,TUVOL,KARIUVOL," + "AKUBU,GDATE,HOKAN,BUMO,DORIREKIKO from " + AppStartup.SActTbl + " where PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString() + " and BUN=" + MainData.Portion.ToString()))
                        {

                            // One transaction per record; every "continue" below that leaves this
                            // block skips the EndTrans, so the transaction stays open until the
                            // next record's EndTrans or the one after the loop.
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(34926), true);
                            // ##### (1) 処理票 #####

                            // 対象品番の排他処理を行う
                            SqlHelper.LockWithCode(MainData.Code, true);

                            //仮入庫　無効処理
                            if (actu.KariUVol != 0)
                            {

                                // 仮入庫
                                if (TextExtensions.isNotNull(MainData.LotName))
                                {

                                    // msgOp adds the lot name to the messages below when the row
                                    // has one.
                                    msgOp = " " + MessageTranslator.TransMsg(23575) + MainData.LotName;
                                }
                                else
                                {
                                    msgOp = "";
                                }

                                // Looks for allocations whose IPORDER, IEDA and IBUN match this
                                // row and whose KVOL exceeds TJITU. Found: the user confirms, each
                                // matching HID is logged and the record is skipped. Not found: a
                                // message is shown and the record is skipped. So a row with a
                                // nonzero KariUVol is never disposed.
                                if (hiki.GetSQL("Select HID,PORDER,PEDA,CODE from " + AppStartup.HikiTbl + " where IPORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and IEDA=" + MainData.ProcessBranch.ToString() + " and IBUN=" + MainData.Portion.ToString() + " and KVOL>TJITU"))
                                {

                                    // 他の製造依頼分引当がある場合
                                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(23576) + "\r\n" + MessageTranslator.TransMsg(35426) + "\r\n" + MessageTranslator.TransMsg(1612) + MainData.Code + " " + MessageTranslator.TransMsg(34927) + MainData.POrder + " " + MessageTranslator.TransMsg(34928) + MainData.ProcessBranch.ToString() + " " + MessageTranslator.TransMsg(34929) + MainData.Portion.ToString() + msgOp + "\r\n" + MessageTranslator.TransMsg(14705)))
                                    {
                                        continue; // キャンセルだったら次のレコードへ
                                    }

                                    // The same query runs again after the dialog; if it now finds
                                    // nothing the record is skipped, otherwise every matching row
                                    // is logged.
                                    if (!hiki.GetSQL("Select HID,PORDER,PEDA,CODE from " + AppStartup.HikiTbl + " where IPORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and IEDA=" + MainData.ProcessBranch.ToString() + " and IBUN=" + MainData.Portion.ToString() + " and KVOL>TJITU"))
                                    {
                                        continue; // 次のレコードへ
                                    }
                                    do
                                    {
                                        AppStartup.Log.Write(1, MessageTranslator.TransMsg(35427) + " " + MessageTranslator.TransMsg(23075) + " HID=" + hiki.HID.ToString() + MessageTranslator.TransMsg(8766) + hiki.POrder + MessageTranslator.TransMsg(2) + hiki.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + hiki.Code);
                                    } while (hiki.Next());
                                    // Opens the log view so the allocations just written are
                                    // visible.
                                    ClickInvoker.ShowLogVw();

                                    continue; // 次のレコードへ
                                }
                                else
                                {
                                    UiMessages.MsgS(MessageTranslator.TransMsg(23576) + "\r\n" + MessageTranslator.TransMsg(34930) + "\r\n" + MessageTranslator.TransMsg(1612) + MainData.Code + " " + MessageTranslator.TransMsg(352) + MainData.POrder + " " + MessageTranslator.TransMsg(56) + MainData.ProcessBranch.ToString() + " " + MessageTranslator.TransMsg(8773) + MainData.Portion.ToString() + msgOp);

                                    continue; //次のレコードへ
                                }
                            }

                            //処理票の更新
                            tuvolA = 0;
                            // KariUVol is always 0 here, because nonzero rows were skipped above,
                            // and tuvolA is 0. Example: OriginalUnitPrice 10 and TotalVolume 3
                            // give jitu 7.
                            jitu = actu.OriginalUnitPrice - actu.TotalVolume - actu.KariUVol + tuvolA;
                            if (jitu > 0)
                            {
                                // With the example above, TUVOL becomes 7+3+0=10 and HAIKI grows
                                // by 7. The next statement lowers ZAIK by 7 and raises TMKIGENOUT
                                // by 7 for the row's CODE and HOKAN.
                                SqlHelper.ExeSQL("update " + AppStartup.SActTbl + " set TUVOL= " + SqlHelper.ParenthesizeNumber(jitu + actu.TotalVolume + actu.KariUVol) + ",HAIKI=HAIKI+" + SqlHelper.ParenthesizeNumber(jitu) + SqlHelper.SetInputDate() + " where PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString() + " and BUN=" + MainData.Portion.ToString());
                                // 在庫（在庫数↓、期限切不良入庫数　↑）
                                SqlHelper.ExeSQL("update " + AppStartup.ZaikTbl + " set ZAIK=ZAIK-" + SqlHelper.ParenthesizeNumber(jitu) + ",TMKIGENOUT=TMKIGENOUT+" + SqlHelper.ParenthesizeNumber(jitu) + SqlHelper.SetInputDate() + " where CODE=" + SqlHelper.QuoteValue(actu.Code) + " and HOKAN=" + SqlHelper.QuoteValue(actu.Hokan));

                                //-履歴ファイルを更新---------
                                newhAct.Clear();
                                // The history row copies the keys of the action row. It uses AKubu
                                // C, source S and today's date for both dates, and its i-fields
                                // point back to the same order, branch and portion.
                                newhAct.POrder = actu.POrder;
                                newhAct.PEda = actu.ProcessBranch;
                                newhAct.Code = actu.Code;
                                newhAct.Bumo = actu.Bumo;

                                newhAct.Hokan = actu.Hokan;
                                newhAct.Bun = actu.Portion;
                                newhAct.AKubu = "C";
                                newhAct.fromPS = "S"; // 処理票
                                newhAct.Jitu = jitu;
                                newhAct.Jitu0 = jitu;
                                newhAct.FDate = AppGlobals.Today19S;
                                newhAct.IDate = AppGlobals.Today19S;
                                newhAct.iPOrder = actu.POrder;
                                newhAct.iEda = actu.ProcessBranch;
                                newhAct.iBun = actu.Portion;
                                newhAct.DoRirekiKo = actu.DoRirekiKo;

                                // The new ID comes from GetMaxID on the history table, and the row
                                // is inserted in New mode.
                                newhAct.AID = CommonLib.GetMaxID(AppStartup.HActTbl);
                                hActu.Insert(newhAct, TDMode.New, true, false, false);

                            }
                            // When jitu is 0 or less nothing is written, but the transaction is
                            // still ended here.
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(34926));

                            continue; //次のレコードへ
                        }
                    }
                    // Only rows with an empty AccountClass enter here, so a row that fails the
                    // SActTbl lookup falls through to the message.
                    if (TextExtensions.isNull(MainData.AccountClass.ToString()))
                    {
                        // 引当になし
                        if (actp.GetSQL("Select PORDER,PEDA,BUN,CODE,JITU0,TUVOL,KARIUVOL," + "GDATE,HOKAN,DORIREKIKO,IPORDER,IEDA,IBUN from " + AppStartup.PActTbl + " where PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString() +
                               " and BUN=" + MainData.Portion.ToString() + " and CODE=" + SqlHelper.QuoteValue(MainData.Code).ToString()))
                        {
                            // Same steps as the branch above, applied to the PActTbl row.
                            SqlHelper.BeginTrans(MessageTranslator.TransMsg(34926), true);

                            // ##### (1) 処理票 #####

                            // 対象品番の排他処理を行う
                            SqlHelper.LockWithCode(MainData.Code, true);

                            //仮入庫　無効処理
                            if (actp.KariUVol != 0)
                            { //仮入庫

                                if (TextExtensions.isNotNull(MainData.LotName))
                                {
                                    msgOp = " " + MessageTranslator.TransMsg(23575) + MainData.LotName;
                                }
                                else
                                {
                                    msgOp = "";
                                }

                                // As in the branch above, no allocation gives a plain message, and
                                // a found one is confirmed and logged.
                                if (!hiki.GetSQL("Select HID from " + AppStartup.HikiTbl + " where PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString() + " and IPORDER=" + SqlHelper.QuoteValue(actp.iPOrder) + " and IEDA=" + actp.iEda.ToString() + " and IBUN=" + actp.iBun.ToString() + " and KVOL>TJITU"))
                                {
                                    // This lookup differs from the branch above: it matches PORDER
                                    // and PEDA and takes IPORDER, IEDA and IBUN from the PActTbl
                                    // row.
                                    UiMessages.MsgS(MessageTranslator.TransMsg(23576) + "\r\n" + MessageTranslator.TransMsg(34930) + "\r\n" + MessageTranslator.TransMsg(1612) + MainData.Code + " " + MessageTranslator.TransMsg(352) + MainData.POrder + " " + MessageTranslator.TransMsg(56) + MainData.ProcessBranch.ToString() + " " + MessageTranslator.TransMsg(8773) + MainData.Portion.ToString() + msgOp);

                                    continue; // 次のレコードへ
                                }

                                // 他の製造依頼分引当がある場合 
                                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(23576) + "\r\n" + MessageTranslator.TransMsg(35426) + "\r\n" + MessageTranslator.TransMsg(1612) + MainData.Code + " " + MessageTranslator.TransMsg(34927) + actp.iPOrder + " " + MessageTranslator.TransMsg(34928) + actp.iEda.ToString() + " " + MessageTranslator.TransMsg(34929) + actp.iBun.ToString() + msgOp + "\r\n" + MessageTranslator.TransMsg(14705)))
                                {
                                    continue; //  キャンセルだったら次のレコードへ
                                }

                                // The query is run again for the columns that the log below
                                // takes; if no allocation remains, the record is skipped.
                                if (!hiki.GetSQL("Select HID,PORDER,PEDA,CODE from " + AppStartup.HikiTbl + " where PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString() + " and IPORDER=" + SqlHelper.QuoteValue(actp.iPOrder) + " and IEDA=" + actp.iEda.ToString() + " and IBUN=" + actp.iBun.ToString() + " and KVOL>TJITU"))
                                {
                                    continue; // 次のレコードへ
                                }
                                do
                                {
                                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(35428) + " " + MessageTranslator.TransMsg(23075) + " HID=" + hiki.HID.ToString() + MessageTranslator.TransMsg(8766) + hiki.POrder + MessageTranslator.TransMsg(2) + hiki.ProcessBranch.ToString() + MessageTranslator.TransMsg(118) + hiki.Code);
                                } while (hiki.Next());
                                ClickInvoker.ShowLogVw();

                                continue; // 次のレコードへ
                            }


                            //実績ファイルの更新
                            jitu = actp.OriginalUnitPrice - actp.TotalVolume - actp.KariUVol;
                            // As above, KariUVol is 0 at this point. Example: 10−4 gives 6, so
                            // JITU0 drops by 6 and HAIKI and TMKIGENOUT rise by 6, while ZAIK
                            // drops by 6.
                            if (jitu > 0)
                            {
                                SqlHelper.ExeSQL("update " + AppStartup.PActTbl + " set JITU0=JITU0-" + SqlHelper.ParenthesizeNumber(jitu) + ",HAIKI=HAIKI+" + SqlHelper.ParenthesizeNumber(jitu) + SqlHelper.SetInputDate() + " where PORDER=" + SqlHelper.QuoteValue(MainData.POrder) + " and PEDA=" + MainData.ProcessBranch.ToString() + " and BUN=" + MainData.Portion.ToString() + " and CODE=" + SqlHelper.QuoteValue(MainData.Code).ToString());

                                // 在庫（在庫数↓、期限切不良入庫数　↑）
                                SqlHelper.ExeSQL("update " + AppStartup.ZaikTbl + " set ZAIK=ZAIK-" + SqlHelper.ParenthesizeNumber(jitu) + ",TMKIGENOUT=TMKIGENOUT+" + SqlHelper.ParenthesizeNumber(jitu) + SqlHelper.SetInputDate() + " where CODE=" + SqlHelper.QuoteValue(actp.Code) + " and HOKAN=" + SqlHelper.QuoteValue(actp.Hokan));

                                //-履歴ファイルを更新---------
                                newhAct.Clear();
                                newhAct.POrder = actp.POrder;
                                newhAct.PEda = actp.ProcessBranch;
                                newhAct.Code = actp.Code;
                                // Bumo is filled from Hokan, because the PActTbl query selects no
                                // BUMO column.
                                newhAct.Bumo = actp.Hokan;
                                newhAct.Hokan = actp.Hokan;
                                newhAct.Bun = actp.Portion;
                                newhAct.AKubu = "C";
                                // The source marker P separates these history rows from the S rows
                                // written by the branch above.
                                newhAct.fromPS = "P"; //製造依頼
                                newhAct.Jitu = jitu;
                                newhAct.Jitu0 = jitu;
                                newhAct.FDate = AppGlobals.Today19S;
                                newhAct.IDate = AppGlobals.Today19S;
                                newhAct.iPOrder = actp.POrder;
                                newhAct.iEda = actp.ProcessBranch;
                                newhAct.iBun = actp.Portion;
                                newhAct.DoRirekiKo = actp.DoRirekiKo;

                                newhAct.AID = CommonLib.GetMaxID(AppStartup.HActTbl);
                                hActu.Insert(newhAct, TDMode.New, true, false, false);

                            }
                            SqlHelper.EndTrans(MessageTranslator.TransMsg(34926));
                            continue; //次のレコードへ
                        }

                    }
                    // Reached when the row's lookup in its action table found nothing.
                    UiMessages.MsgS(MessageTranslator.TransMsg(23580));
                } while (MainData.Next());
                // Ends the transaction a skipped last record left open.
                SqlHelper.EndTrans(MessageTranslator.TransMsg(34926));

                // The end message is shown only after the loop finishes without an exception.
                UiMessages.MsgEnd(AppGlobals.EndMsg);
                return;


            }
            catch
            {
                ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(34926));
                // After the rollback in the catch, the exception is not passed on; the finally
                // block still runs.
                return;

            }
            finally
            {
                // Resources are freed and the list is redisplayed whether the loop completed,
                // returned or failed.
                actu.Free();
                actp.Free();
                hiki.Free();
                hActu.Free();
                Redisplay(0);
            }
            //  ---------  期限切れ廃棄一括処理  -------------------
        }

        /// <summary>
        /// Shows or hides the deadline panel, passing the date box to Switch.
        /// </summary>
        private void TBtnKigen_Click(object sender, System.EventArgs e)
        {
            dPnlKigen.Switch(tBxKigen);
        }

        /// <summary>
        /// Validation applies only when the toggle is being turned on. An empty or invalid date
        /// turns it back off and returns without extracting again.
        /// </summary>
        private void BtnDoKigen_Click(object sender, System.EventArgs e)
        {
            if (dPnlKigen.BtnDo.Checked)
            {
                if (TextExtensions.isNull(tBxKigen.Text))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(34931)); // 「期限日を入力してください。」
                    dPnlKigen.BtnDo.Checked = false;
                    return;
                }

                string d = tBxKigen.Text;
                if (!UiMessages.SetDateFormatChk(ref d))
                {
                    dPnlKigen.BtnDo.Checked = false;
                    return;
                }
            }


            MacroButton BtnC = null;
            bool ch = false, act = false;
            if (sender is MacroButton)
            {
                BtnC = (MacroButton)sender;
                ch = BtnC.Checked;
                act = true;
            }
            MentBtnsChecked(BtnC, ch, act);

            // Turning the deadline condition on also forces ZAN>0. Turning it off clears Zero,
            // even if the user had set Zero before.
            if (dPnlKigen.BtnDo.Checked)
                TBtnZero.Checked = true;
            else
                TBtnZero.Checked = false;

            ActiveDh.GetSiboriData();
        }


        /// <summary>
        /// Closing the disposal panel while narrowing is on turns narrowing off, reports this to
        /// MentBtnsChecked as a click and extracts again. This stops a hidden condition from
        /// staying active.
        /// </summary>
        private void dPnlHaikiList_VisibleChanged(object sender, System.EventArgs e)
        {
            if (dPnlHaikiList.Visible || BtnHaikiSibori.Checked == false) return;

            BtnHaikiSibori.Checked = false;
            MentBtnsChecked(BtnHaikiSibori, false, true);
            ActiveDh.GetSiboriData();
        }

        /// <summary>
        /// Same handling for the deadline panel. MakeFilter already ignores the date while the
        /// panel is hidden, but the toggle is cleared too, so the saved states stay consistent.
        /// </summary>
        private void dPnlKigen_VisibleChanged(object sender, System.EventArgs e)
        {
            if (dPnlKigen.Visible || dPnlKigen.BtnDo.Checked == false) return;

            dPnlKigen.BtnDo.Checked = false;
            MentBtnsChecked(dPnlKigen.BtnDo, false, true);
            ActiveDh.GetSiboriData();
        }
        #endregion





        /// <summary>
        /// Return pressed in any of the six panel text boxes never reaches the base handler. All
        /// other keys, and Return anywhere else, go to the base.
        /// </summary>
        public override void TX00_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyCancel)
                return;

            if (e.KeyCode == Keys.Return && (tBxKigen.Focused || tBxHaikiGDate.Focused || tBxHaikiLotName.Focused || tBxHaikiPOrder.Focused || tBxHaikiEda.Focused || tBxHaikiBun.Focused))


                return; //エンターキー時の抽出条件パネル強制閉じは行わない

            base.TX00_KeyDown(sender, e);
        }

        /// <summary>
        /// The click logic runs on a checked change only while AutoTask.On. Otherwise only a real
        /// click rebuilds KigenHaikiWhereStr, and programmatic unchecking does not.
        /// </summary>
        private void BtnHaikiSibori_CheckedChanged(object sender, System.EventArgs e)
        {
            if (AppGlobals.AutoTask.On)
            {
                BtnHaikiSibori_Click(sender, null);
            }
        }



        #region " Windows Form デザイナで生成されたコード "

        //Form は、コンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, before the base
            // releases the form.
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Windows フォーム デザイナで必要です。
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Exposes this form's runtime type through a static field.
        /// </summary>
        public static System.Type FormType = typeof(SikaForm);
        private StatefulToolStrip BarSika;
        public MacroButton TBtnLot;
        public MacroButton TBtnZero;
        /// <summary>
        /// Toggles the deadline panel; it is not a filter toggle itself.
        /// </summary>
        private MacroButton TBtnKigen; //期限ボタン
        private MacroButton TBtnHaiki; //廃棄ボタン
        private System.Windows.Forms.StatusStrip statusStrip1;
        private BindingCheckBox cBxDoHikiChk;
        private BindingCheckBox cBxDoHikiClose;
        private BindingCheckBox cBxDoPrtsChk;
        private BindingCheckBox cBxDoSlipChk;

        public TransactionPanel dPnlHaikiList;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private BindingCheckBox cBxSelectHaikiAll;
        private BindingCheckBox cBxSelectHaikiPOrder;
        private BindingCheckBox cBxSelectHaikiLotName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private TTextBox tBxHaikiLotName;
        private TTextBox tBxHaikiPOrder;
        private TTextBox tBxHaikiEda;
        private TTextBox tBxHaikiBun;
        private TTextBox tBxHaikiGDate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Runs the bulk disposal over the rows currently shown.
        /// </summary>
        private MacroButton2 BtnDoHaiki;
        public TransactionPanel dPnlKigen;
        private System.Windows.Forms.StatusStrip statusStrip3;
        private TTextBox tBxKigen;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Its item index picks the comparison in MakeFilter; the default of 0 gives "&lt;=".
        /// </summary>
        private RadioButtonGroup RdoKigen;
        public MacroButton BtnRireki;
        public MacroButton BtnSeiban;
        public MacroButton BtnTana;
        /// <summary>
        /// A check box with Button appearance. Its Click and CheckedChanged handlers both lead to
        /// BtnHaikiSibori_Click, and its Checked value gates the fragment in MakeFilter.
        /// </summary>
        private BindingCheckBox BtnHaikiSibori;



        //メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
        //Windows フォーム デザイナを使って変更してください。
        //コード エディタでは変更しないでください。
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SikaForm));
            this.BarSika = new StatefulToolStrip();
            this.TBtnLot = new MacroButton();
            this.TBtnZero = new MacroButton();
            this.BtnRireki = new MacroButton();
            this.BtnSeiban = new MacroButton();
            this.BtnTana = new MacroButton();
            this.TBtnKigen = new MacroButton();
            this.TBtnHaiki = new MacroButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.cBxDoHikiChk = new BindingCheckBox();
            this.cBxDoHikiClose = new BindingCheckBox();
            this.cBxDoPrtsChk = new BindingCheckBox();
            this.cBxDoSlipChk = new BindingCheckBox();
            this.dPnlHaikiList = new TransactionPanel();
            this.BtnHaikiSibori = new BindingCheckBox();
            this.BtnDoHaiki = new MacroButton2();
            this.label3 = new System.Windows.Forms.Label();
            this.tBxHaikiBun = new TTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tBxHaikiLotName = new TTextBox();
            this.tBxHaikiPOrder = new TTextBox();
            this.tBxHaikiEda = new TTextBox();
            this.tBxHaikiGDate = new TTextBox();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.label2 = new System.Windows.Forms.Label();
            this.cBxSelectHaikiAll = new BindingCheckBox();
            this.cBxSelectHaikiPOrder = new BindingCheckBox();
            this.cBxSelectHaikiLotName = new BindingCheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dPnlKigen = new TransactionPanel();
            this.RdoKigen = new RadioButtonGroup();
            this.tBxKigen = new TTextBox();
            this.statusStrip3 = new System.Windows.Forms.StatusStrip();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.DPanelSQL.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.DPnlCale.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            this.BarSika.SuspendLayout();
            this.dPnlHaikiList.SuspendLayout();
            this.dPnlKigen.SuspendLayout();
            this.SuspendLayout();
            //
            //DPanelSQL
            //
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            //
            //PnlHeader
            //
            this.PnlHeader.Controls.Add(this.BarSika);
            this.PnlHeader.Size = new System.Drawing.Size(1100, 38);
            this.PnlHeader.Controls.SetChildIndex(this.BarSika, 0);
            //
            //DPnlTrans
            //
            this.DPnlTrans.Location = new System.Drawing.Point(956, 55);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            //
            //BatchPanel
            //
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            //
            //DPnlCale
            //
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            //
            //DPnlSort
            //
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            //
            //BarSika
            //
            this.BarSika._AllUpOnClosing = false;
            this.BarSika.Dock = System.Windows.Forms.DockStyle.None;
            this.BarSika.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TBtnLot,
            this.TBtnZero,
            this.BtnRireki,
            this.BtnSeiban,
            this.BtnTana,
            this.TBtnKigen,
            this.TBtnHaiki});
            this.BarSika.Location = new System.Drawing.Point(751, 2);
            this.BarSika.Name = "BarSika";
            this.BarSika.Size = new System.Drawing.Size(318, 25);
            this.BarSika.TabIndex = 40;
            this.BarSika.Text = "BarSika";
            //
            //TBtnLot
            //
            this.TBtnLot.CheckOnClick = true;
            this.TBtnLot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnLot.ForeColor = System.Drawing.Color.MediumBlue;
            this.TBtnLot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnLot.Name = "TBtnLot";
            this.TBtnLot.Size = new System.Drawing.Size(47, 22);
            this.TBtnLot.Text = MessageTranslator.TransMsg(3261);
            this.TBtnLot.ToolTipText = MessageTranslator.TransMsg(6895);
            this.TBtnLot.Click += new System.EventHandler(this.Class_BtnChecked);
            //
            //TBtnZero
            //
            this.TBtnZero.CheckOnClick = true;
            this.TBtnZero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnZero.ForeColor = System.Drawing.Color.MediumBlue;
            this.TBtnZero.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnZero.Name = "TBtnZero";
            this.TBtnZero.Size = new System.Drawing.Size(36, 22);
            this.TBtnZero.Text = " >0 ";
            this.TBtnZero.ToolTipText = MessageTranslator.TransMsg(6896);
            this.TBtnZero.Click += new System.EventHandler(this.Class_BtnChecked);
            //
            //BtnRireki
            //
            this.BtnRireki.CheckOnClick = true;
            this.BtnRireki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnRireki.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnRireki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnRireki.Name = "BtnRireki";
            this.BtnRireki.Size = new System.Drawing.Size(35, 22);
            this.BtnRireki.Text = MessageTranslator.TransMsg(38681);
            this.BtnRireki.ToolTipText = MessageTranslator.TransMsg(38682);
            this.BtnRireki.Click += new System.EventHandler(this.Class_BtnChecked);
            //
            //BtnSeiban
            //
            this.BtnSeiban.CheckOnClick = true;
            this.BtnSeiban.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSeiban.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSeiban.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSeiban.Name = "BtnSeiban";
            this.BtnSeiban.Size = new System.Drawing.Size(35, 22);
            this.BtnSeiban.Text = MessageTranslator.TransMsg(2277);
            this.BtnSeiban.ToolTipText = MessageTranslator.TransMsg(38683);
            this.BtnSeiban.Click += new System.EventHandler(this.Class_BtnChecked);
            //
            //BtnTana
            //
            this.BtnTana.CheckOnClick = true;
            this.BtnTana.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTana.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnTana.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTana.Name = "BtnTana";
            this.BtnTana.Size = new System.Drawing.Size(47, 22);
            this.BtnTana.Text = MessageTranslator.TransMsg(38684);
            this.BtnTana.ToolTipText = MessageTranslator.TransMsg(38685);
            this.BtnTana.Click += new System.EventHandler(this.Class_BtnChecked);
            //
            //TBtnKigen
            //
            this.TBtnKigen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnKigen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TBtnKigen.Image = ((System.Drawing.Image)(resources.GetObject("TBtnKigen.Image")));
            this.TBtnKigen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnKigen.Name = "TBtnKigen";
            this.TBtnKigen.Size = new System.Drawing.Size(47, 22);
            this.TBtnKigen.Text = MessageTranslator.TransMsg(8758);
            this.TBtnKigen.Click += new System.EventHandler(this.TBtnKigen_Click);
            //
            //TBtnHaiki
            //
            this.TBtnHaiki.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TBtnHaiki.Image = ((System.Drawing.Image)(resources.GetObject("TBtnHaiki.Image")));
            this.TBtnHaiki.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TBtnHaiki.Name = "TBtnHaiki";
            this.TBtnHaiki.Size = new System.Drawing.Size(59, 22);
            this.TBtnHaiki.Text = MessageTranslator.TransMsg(23565);
            this.TBtnHaiki.Click += new System.EventHandler(this.TBtnHaiki_Click);
            //
            //statusStrip1
            //
            this.statusStrip1.Location = new System.Drawing.Point(0, 140);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(479, 22);
            this.statusStrip1.TabIndex = 5;
            //
            //cBxDoHikiChk
            //
            this.cBxDoHikiChk.AutoSize = true;
            this.cBxDoHikiChk.Checked = true;
            this.cBxDoHikiChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxDoHikiChk.Location = new System.Drawing.Point(13, 100);
            this.cBxDoHikiChk.Name = "cBxDoHikiChk";
            this.cBxDoHikiChk.Size = new System.Drawing.Size(447, 16);
            this.cBxDoHikiChk.TabIndex = 3;
            this.cBxDoHikiChk.Text = MessageTranslator.TransMsg(29178);
            this.cBxDoHikiChk.UseVisualStyleBackColor = true;
            //
            //cBxDoHikiClose
            //
            this.cBxDoHikiClose.AutoSize = true;
            this.cBxDoHikiClose.Checked = true;
            this.cBxDoHikiClose.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxDoHikiClose.Location = new System.Drawing.Point(13, 79);
            this.cBxDoHikiClose.Name = "cBxDoHikiClose";
            this.cBxDoHikiClose.Size = new System.Drawing.Size(422, 16);
            this.cBxDoHikiClose.TabIndex = 2;
            this.cBxDoHikiClose.Text = MessageTranslator.TransMsg(29179);
            this.cBxDoHikiClose.UseVisualStyleBackColor = true;
            //
            //cBxDoPrtsChk
            //
            this.cBxDoPrtsChk.AutoSize = true;
            this.cBxDoPrtsChk.Checked = true;
            this.cBxDoPrtsChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxDoPrtsChk.Location = new System.Drawing.Point(13, 58);
            this.cBxDoPrtsChk.Name = "cBxDoPrtsChk";
            this.cBxDoPrtsChk.Size = new System.Drawing.Size(375, 16);
            this.cBxDoPrtsChk.TabIndex = 1;
            this.cBxDoPrtsChk.Text = MessageTranslator.TransMsg(12202);
            this.cBxDoPrtsChk.UseVisualStyleBackColor = true;
            //
            //cBxDoSlipChk
            //
            this.cBxDoSlipChk.AutoSize = true;
            this.cBxDoSlipChk.Checked = true;
            this.cBxDoSlipChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxDoSlipChk.Location = new System.Drawing.Point(13, 37);
            this.cBxDoSlipChk.Name = "cBxDoSlipChk";
            this.cBxDoSlipChk.Size = new System.Drawing.Size(355, 16);
            this.cBxDoSlipChk.TabIndex = 0;
            this.cBxDoSlipChk.Text = MessageTranslator.TransMsg(10998);
            this.cBxDoSlipChk.UseVisualStyleBackColor = true;
            //
            //dPnlHaikiList
            //
            this.dPnlHaikiList._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlHaikiList._BtnDoText = MessageTranslator.TransMsg(3988);
            this.dPnlHaikiList._CanClose = true;
            this.dPnlHaikiList._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
            this.dPnlHaikiList._HeaderText = MessageTranslator.TransMsg(23566);
            this.dPnlHaikiList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlHaikiList.Controls.Add(this.BtnHaikiSibori);
            this.dPnlHaikiList.Controls.Add(this.BtnDoHaiki);
            this.dPnlHaikiList.Controls.Add(this.label3);
            this.dPnlHaikiList.Controls.Add(this.tBxHaikiBun);
            this.dPnlHaikiList.Controls.Add(this.label5);
            this.dPnlHaikiList.Controls.Add(this.label4);
            this.dPnlHaikiList.Controls.Add(this.tBxHaikiLotName);
            this.dPnlHaikiList.Controls.Add(this.tBxHaikiPOrder);
            this.dPnlHaikiList.Controls.Add(this.tBxHaikiEda);
            this.dPnlHaikiList.Controls.Add(this.tBxHaikiGDate);
            this.dPnlHaikiList.Controls.Add(this.statusStrip2);
            this.dPnlHaikiList.Controls.Add(this.label2);
            this.dPnlHaikiList.Controls.Add(this.cBxSelectHaikiAll);
            this.dPnlHaikiList.Controls.Add(this.cBxSelectHaikiPOrder);
            this.dPnlHaikiList.Controls.Add(this.cBxSelectHaikiLotName);
            this.dPnlHaikiList.Location = new System.Drawing.Point(412, 250);
            this.dPnlHaikiList.MinimumSize = new System.Drawing.Size(100, 28);
            this.dPnlHaikiList.Name = "dPnlHaikiList";
            this.dPnlHaikiList.Size = new System.Drawing.Size(285, 354);
            this.dPnlHaikiList.TabIndex = 41;
            this.dPnlHaikiList.TabStop = true;
            this.dPnlHaikiList.Visible = false;
            this.dPnlHaikiList.VisibleChanged += new System.EventHandler(this.dPnlHaikiList_VisibleChanged);
            //
            //BtnHaikiSibori
            //
            this.BtnHaikiSibori.Appearance = System.Windows.Forms.Appearance.Button;
            this.BtnHaikiSibori.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnHaikiSibori.Location = new System.Drawing.Point(101, 295);
            this.BtnHaikiSibori.Name = "BtnHaikiSibori";
            this.BtnHaikiSibori.Size = new System.Drawing.Size(68, 20);
            this.BtnHaikiSibori.TabIndex = 22;
            this.BtnHaikiSibori.Text = MessageTranslator.TransMsg(23573);
            this.BtnHaikiSibori.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BtnHaikiSibori.UseVisualStyleBackColor = true;
            this.BtnHaikiSibori.CheckedChanged += new System.EventHandler(this.BtnHaikiSibori_CheckedChanged);
            this.BtnHaikiSibori.Click += new System.EventHandler(this.BtnHaikiSibori_Click);
            //
            //BtnDoHaiki
            //
            this.BtnDoHaiki.Location = new System.Drawing.Point(191, 295);
            this.BtnDoHaiki.Name = "BtnDoHaiki";
            this.BtnDoHaiki.Size = new System.Drawing.Size(68, 20);
            this.BtnDoHaiki.TabIndex = 21;
            this.BtnDoHaiki.Text = MessageTranslator.TransMsg(23572);
            this.BtnDoHaiki.UseVisualStyleBackColor = true;
            this.BtnDoHaiki.Click += new System.EventHandler(this.BtnDoHaiki_Click);
            //
            //label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(42, 209);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 16;
            this.label3.Text = MessageTranslator.TransMsg(2258);
            //
            //tBxHaikiBun
            //
            this.tBxHaikiBun.Location = new System.Drawing.Point(129, 250);
            this.tBxHaikiBun.Name = "tBxHaikiBun";
            this.tBxHaikiBun.Size = new System.Drawing.Size(77, 19);
            this.tBxHaikiBun.TabIndex = 12;
            this.tBxHaikiBun.Tag = "4";
            //
            //label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(42, 249);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 18;
            this.label5.Text = MessageTranslator.TransMsg(3255);
            //
            //label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(42, 229);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = MessageTranslator.TransMsg(2278);
            //
            //tBxHaikiLotName
            //
            this.tBxHaikiLotName.Location = new System.Drawing.Point(129, 152);
            this.tBxHaikiLotName.Name = "tBxHaikiLotName";
            this.tBxHaikiLotName.Size = new System.Drawing.Size(114, 19);
            this.tBxHaikiLotName.TabIndex = 9;
            this.tBxHaikiLotName.Tag = "1";
            //
            //tBxHaikiPOrder
            //
            this.tBxHaikiPOrder.Location = new System.Drawing.Point(129, 210);
            this.tBxHaikiPOrder.Name = "tBxHaikiPOrder";
            this.tBxHaikiPOrder.Size = new System.Drawing.Size(114, 19);
            this.tBxHaikiPOrder.TabIndex = 10;
            this.tBxHaikiPOrder.Tag = "2";
            //
            //tBxHaikiEda
            //
            this.tBxHaikiEda.Location = new System.Drawing.Point(129, 230);
            this.tBxHaikiEda.Name = "tBxHaikiEda";
            this.tBxHaikiEda.Size = new System.Drawing.Size(77, 19);
            this.tBxHaikiEda.TabIndex = 11;
            this.tBxHaikiEda.Tag = "3";
            //
            //tBxHaikiGDate
            //
            this.tBxHaikiGDate.Location = new System.Drawing.Point(129, 93);
            this.tBxHaikiGDate.Name = "tBxHaikiGDate";
            this.tBxHaikiGDate.Size = new System.Drawing.Size(114, 19);
            this.tBxHaikiGDate.TabIndex = 8;
            //
            //statusStrip2
            //
            this.statusStrip2.Location = new System.Drawing.Point(0, 330);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(283, 22);
            this.statusStrip2.TabIndex = 5;
            this.statusStrip2.Text = "statusStrip2";
            //
            //label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = MessageTranslator.TransMsg(11712);
            //
            //cBxSelectHaikiAll
            //
            this.cBxSelectHaikiAll.AutoSize = true;
            this.cBxSelectHaikiAll.Checked = true;
            this.cBxSelectHaikiAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBxSelectHaikiAll.Location = new System.Drawing.Point(25, 37);
            this.cBxSelectHaikiAll.Name = "cBxSelectHaikiAll";
            this.cBxSelectHaikiAll.Size = new System.Drawing.Size(178, 16);
            this.cBxSelectHaikiAll.TabIndex = 0;
            this.cBxSelectHaikiAll.Text = MessageTranslator.TransMsg(23617);
            this.cBxSelectHaikiAll.UseVisualStyleBackColor = true;
            this.cBxSelectHaikiAll.Click += new System.EventHandler(this.CBxSelectHakiChkChan);
            //
            //cBxSelectHaikiPOrder
            //
            this.cBxSelectHaikiPOrder.AutoSize = true;
            this.cBxSelectHaikiPOrder.Location = new System.Drawing.Point(25, 185);
            this.cBxSelectHaikiPOrder.Name = "cBxSelectHaikiPOrder";
            this.cBxSelectHaikiPOrder.Size = new System.Drawing.Size(142, 16);
            this.cBxSelectHaikiPOrder.TabIndex = 2;
            this.cBxSelectHaikiPOrder.Text = MessageTranslator.TransMsg(23616);
            this.cBxSelectHaikiPOrder.UseVisualStyleBackColor = true;
            this.cBxSelectHaikiPOrder.Click += new System.EventHandler(this.CBxSelectHakiChkChan);
            //
            //cBxSelectHaikiLotName
            //
            this.cBxSelectHaikiLotName.AutoSize = true;
            this.cBxSelectHaikiLotName.Location = new System.Drawing.Point(25, 127);
            this.cBxSelectHaikiLotName.Name = "cBxSelectHaikiLotName";
            this.cBxSelectHaikiLotName.Size = new System.Drawing.Size(154, 16);
            this.cBxSelectHaikiLotName.TabIndex = 1;
            this.cBxSelectHaikiLotName.Text = MessageTranslator.TransMsg(23618);
            this.cBxSelectHaikiLotName.UseVisualStyleBackColor = true;
            this.cBxSelectHaikiLotName.Click += new System.EventHandler(this.CBxSelectHakiChkChan);
            //
            //label1
            //
            this.label1.Location = new System.Drawing.Point(44, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(183, 26);
            this.label1.TabIndex = 6;
            this.label1.Text = MessageTranslator.TransMsg(23567);
            //
            //dPnlKigen
            //
            this.dPnlKigen._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.dPnlKigen._BtnDoText = MessageTranslator.TransMsg(34932);
            this.dPnlKigen._CanClose = false;
            this.dPnlKigen._DPnlStyle = AppGlobals.DPnlStyle.Normal;
            this.dPnlKigen._HeaderText = MessageTranslator.TransMsg(23696);
            this.dPnlKigen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlKigen.Controls.Add(this.RdoKigen);
            this.dPnlKigen.Controls.Add(this.tBxKigen);
            this.dPnlKigen.Controls.Add(this.statusStrip3);
            this.dPnlKigen.Controls.Add(this.label6);
            this.dPnlKigen.Location = new System.Drawing.Point(412, 44);
            this.dPnlKigen.MinimumSize = new System.Drawing.Size(100, 28);
            this.dPnlKigen.Name = "dPnlKigen";
            this.dPnlKigen.Size = new System.Drawing.Size(293, 185);
            this.dPnlKigen.TabIndex = 42;
            this.dPnlKigen.TabStop = true;
            this.dPnlKigen.Visible = false;
            this.dPnlKigen.VisibleChanged += new System.EventHandler(this.dPnlKigen_VisibleChanged);
            //
            //RdoKigen
            //
            this.RdoKigen._Caption = MessageTranslator.TransMsg(21044);
            this.RdoKigen._ItemIndex = 0;
            this.RdoKigen._Items = MessageTranslator.TransMsg(34933);
            this.RdoKigen._PropertyName = null;
            this.RdoKigen._UseSSBinding = false;
            this.RdoKigen.Location = new System.Drawing.Point(17, 77);
            this.RdoKigen.Name = "RdoKigen";
            this.RdoKigen.Size = new System.Drawing.Size(256, 65);
            this.RdoKigen.TabIndex = 22;
            this.RdoKigen.TabStop = false;
            this.RdoKigen.Text = MessageTranslator.TransMsg(21044);
            //
            //tBxKigen
            //
            this.tBxKigen.Location = new System.Drawing.Point(103, 45);
            this.tBxKigen.Name = "tBxKigen";
            this.tBxKigen.Size = new System.Drawing.Size(114, 19);
            this.tBxKigen.TabIndex = 8;
            //
            //statusStrip3
            //
            this.statusStrip3.Location = new System.Drawing.Point(0, 161);
            this.statusStrip3.Name = "statusStrip3";
            this.statusStrip3.Size = new System.Drawing.Size(291, 22);
            this.statusStrip3.TabIndex = 5;
            this.statusStrip3.Text = "statusStrip3";
            //
            //label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = MessageTranslator.TransMsg(11712);
            //
            //QSika
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1110, 640);
            this.Controls.Add(this.dPnlKigen);
            this.Controls.Add(this.dPnlHaikiList);
            this.Name = "QSika";
            this.Text = "QSika";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.dPnlHaikiList, 0);
            this.Controls.SetChildIndex(this.dPnlKigen, 0);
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
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.DPnlCale.ResumeLayout(false);
            this.DPnlCale.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.BarSika.ResumeLayout(false);
            this.BarSika.PerformLayout();
            this.dPnlHaikiList.ResumeLayout(false);
            this.dPnlHaikiList.PerformLayout();
            this.dPnlKigen.ResumeLayout(false);
            this.dPnlKigen.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}

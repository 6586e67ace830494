/*
 * Maintains DiviTbl rows keyed by CODE and BUMO: Each_Load builds navigation editors, keeps the
 * CODE and MOTOCODE ones as EditCode and EditMoto, and makes Enter in any editor reload MainDh for
 * the typed code. The buttons add numbered BUMO rows (UDCode plus a number), copy one code's rows
 * to another, copy several selected rows with fresh numbers, and delete every row of a code, then
 * reload the grid. EditCode._StrVal is the shared current code; handlers set it before calling
 * GetNewUDCode or EditDb_KeyDown, which read it. Writing handlers stop when SqlHelper.InTrans
 * returns 1 and open a transaction when it returns 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry {
    public class DiviForm : DataEntryForm {
        public static new DiviForm Instance;
        public static new Type SelfType = typeof(DiviForm);

        /// <summary>
        /// The constructor also assigns this instance to the base Lib member.
        /// </summary>
        public DiviFormLib FrmLib;

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// These starting controls are placeholders: Each_Load disposes EditCode and EditMoto and
        /// replaces them with the generated CODE and MOTOCODE editors, and replaces MeisCode with
        /// the detail grid's CODE editor.
        /// </summary>
        public EditDbControl EditCode = new EditDbControl();
        public EditDbControl EditMoto = new EditDbControl();
        public EditDbControl MeisCode = new EditDbControl();

        /// <summary>
        /// Used by the copy button to reload every code it touched. On_BtnCopy_Click seeds both
        /// with the active code, and EachCopyTo appends each new code once as an " or d.CODE="
        /// clause. For example, copying rows of codes A and B while A is active gives a condition
        /// matching A or B.
        /// </summary>
        public List<string> WhereCodeList = new List<string>();
        public string WhereCodeStr = "";

        /// <summary>
        /// The FrmCnt layout flags are set before InitializeComponent runs. The base Lib then
        /// points at the new FrmLib.
        /// </summary>
        public DiviForm() {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = true;
            FrmCnt.UseNaviPanel = true;
            FrmCnt.UseBtnSelectRecord = true;
            FrmCnt.UseBarMaster = true;
            InitializeComponent();
            FrmLib = new DiviFormLib();
            Lib = FrmLib;

        }

        //---------------------------------------------------------------Each

        //==============================================DiviForm_Each_Load
        public override void Each_Load(object sender, EventArgs e) {//------------------------Each

            LblUeTitle.Text = MessageTranslator.TransMsg(30547);
            // This second DataHouseControl works on PnlNaviMeisai and starts with one added row.
            // It is registered in DhList at the end of the method.
            DataHouseControl Dh = new DataHouseControl(this, true, PnlNaviMeisai, null, null, false, 1);
            Dh.Database.AddRow(true);
            Dh.AddSearchFieldList(false);

            Dh.MakeEditDbAll(PnlNaviMeisai, Hint00, Dh.GrdFieldStr, "", Dh.GrdCaptnStr, Dh.ZokuseiStr);
            // Every generated editor gets the Enter-key search and the code validation, and its
            // label is placed above it. When the CODE or MOTOCODE editor is found, its placeholder
            // is disposed before the field is repointed.
            foreach (Control cc in PnlNaviMeisai.Controls) {
                if (cc is EditDbControl) {
                    EditDbControl de = (EditDbControl)cc;
                    de.EditDbEdt0.KeyDown += new KeyEventHandler(EditDb_KeyDown);
                    de.Validating += new System.ComponentModel.CancelEventHandler(EditDb_Validating);

                    de._LblPos = AppGlobals.EditLabelPos.Upper;
                    if (de._DataField == "CODE") {
                        EditCode.Dispose();
                        EditCode = de;
                    } else if (de._DataField == "MOTOCODE") {
                        EditMoto.Dispose();
                        EditMoto = de;
                    }
                }
            }

            // The detail grid's CODE editor gets its own key handler, so typing a code in a newly
            // added record is mirrored into EditCode.
            MainDh.On_MeisaiFocus += new DataHouseControl.MeisaiFocusEvent(MainDh_On_MeisaiFocus);
            MeisCode = MainDh.FindEditDb("CODE", true);
            MeisCode.KeyDown += new KeyEventHandler(MainDh_MeisCode_KeyDown);

            BtnKoNavi.Text = MessageTranslator.TransMsg(30596);
            BtnKoNavi.ToolTipText = MessageTranslator.TransMsg(30549);
            BtnKoNavi.Click += new EventHandler(BtnKoNavi_Click);
            BtnFukushaNavi.Click += new EventHandler(BtnFukushaNavi_Click);
            BtnFukushaNavi.Text = MessageTranslator.TransMsg(30550);
            BtnFukushaNavi.ToolTipText = MessageTranslator.TransMsg(30597);

            DhList.Add(Dh);
        }

        /// <summary>
        /// Opens SectionForm2, brings it to the front and links this button and form to it.
        /// </summary>
        private void BtnKoNavi_Click(object sender, EventArgs e) {//============BtnKoNavi_Click
            ClickInvoker.FormShow(OrderEntry.SectionForm2.SectionFormType, null, "", AlneNix.AppStartup.FileLib.fcSSect);
            SectionForm2.Frm.BringToFront();
            SectionForm2.Frm.SetLinkedBtn(BtnKoNavi, this);
        }

        /// <summary>
        /// A failed CheckDoFukusuu on the record's code pools a translated error. The ErrStr text
        /// and koushinMode are left unused.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode) {//-EachCheckUpdateRecord
            string ErrStr = "";
            if (!SqlHelper.CheckDoFukusuu(Dh.Database.Code, ref ErrStr)) {
                Err.Pool(MessageTranslator.TransMsg(30598));
            }
        }

        /// <summary>
        /// Only the CODE field is checked, using AllData.Code rather than FVal. Any other field
        /// name returns null.
        /// </summary>
        public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {//==EachValidatingChk
            bool? b = null;
            if (FName == "CODE") {
                b = SqlHelper.CheckDoFukusuu(AllData.Code, ref ErrStr);
            }
            return b;
        }

        /// <summary>
        /// This handler is attached to every generated navigation editor, so any editor whose text
        /// fails CheckDoFukusuu shows the message and keeps focus.
        /// </summary>
        private void EditDb_Validating(object sender, System.ComponentModel.CancelEventArgs e) {//--------------Validating
            if (sender is EditDbControl) {
                string ErrStr = "";
                if (!SqlHelper.CheckDoFukusuu(((EditDbControl)sender)._StrVal, ref ErrStr)) {
                    UiMessages.MsgS(ErrStr);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The query reuses MainDh's select, from and order-by parts, filters on d.CODE, and adds
        /// WhereOrgStr with " and " only when it is not blank. Other handlers call this with a
        /// synthetic Return on EditCode's inner textbox to refresh the grid.
        /// </summary>
        public void EditDb_KeyDown(object sender, KeyEventArgs e) {//----------EditDb_KeyDown
            // EditDbがReturnが押されたら伝票検索を行う
            if (e.KeyCode == Keys.Return && sender is TextBox) {
                TextBox EditDbEdt = (TextBox)sender;
                string whereOrgStr = "";
                if (TextExtensions.isNotNull(MainDh.WhereOrgStr.Trim())) {
                    whereOrgStr = " and " + MainDh.WhereOrgStr;
                }
                string selectStr = MainDh.SelectActStr + MainDh.FromActStr + " where d.CODE=" + SqlHelper.MojiIns(EditDbEdt.Text) + whereOrgStr + " " + MainDh.OrderByActStr;
                MainDh.GetData(selectStr, true);
            }
        }

        /// <summary>
        /// Returns the smallest number, starting from ud, for which EditCode's code has no row with
        /// BUMO equal to UDCode followed by that number. For example, with ud 1 and suffixes 1 and
        /// 2 already present, it returns 3. The caller must set EditCode._StrVal first.
        /// </summary>
        public override int GetNewUDCode(int ud) {//--------------------GetNewUDCode
            for (; ; ) {
                if (SqlHelper.GetInt("select count(*) from " + ActiveData.tName + " where CODE=" + SqlHelper.MojiIns(EditCode._StrVal) + " and BUMO=" + SqlHelper.MojiIns(SystemSettings.UDCode + ud.ToString())) > 0) {
                    ud++;
                } else {
                    break;
                }
            }
            return ud;
        }

        //---------------------------------------------------------------Master

        public override void On_BtnTuika00_Click(object sender, EventArgs e) {//---On_BtnTuika00_Click
            int _inTransMode = 0;
            try {
                // The form needs at least one loaded record, whose code becomes the target.
                if (ActiveData.RecordCount_Old <= 0) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(32816));
                    return;
                }
                _inTransMode = SqlHelper.InTrans(AppGlobals.cSousa + Name);
                if (_inTransMode == 1) { return; }

                EditCode._StrVal = ActiveData.Code;
                if (TextExtensions.isNull(EditCode._StrVal)) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(426));
                    return;
                }

                // fukusha counts rows created and syori is the next suffix tried. Existing
                // suffixes are skipped, so with max 2 and suffix 1 already present, rows 2 and 3
                // are created. A CheckFukushaKaisuu result of 0 ends without changes.
                int fukusha = 0;
                int syori = 1;
                int max = CheckFukushaKaisuu(MessageTranslator.TransMsg(30553));
                if (max == 0) { return; }
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(1612) + EditCode._StrVal + MessageTranslator.TransMsg(145) + SystemSettings.UDCode + MessageTranslator.TransMsg(30554) + max.ToString()
                      )) {
                    return;
                }

                // A transaction is opened only when none is active and DoCommitIkkatu is on.
                // Otherwise each Post stands alone.
                if (_inTransMode == 0 && SystemSettings.DoCommitIkkatu) { SqlHelper.BeginTrans(AppGlobals.cSousa + Name); }

                DiviEntity p = new DiviEntity();
                do {
                    if (!p.GetSQL("select * from " + AppStartup.DiviTbl + " where CODE=" + SqlHelper.MojiIns(EditCode._StrVal) + " and BUMO=" + SqlHelper.MojiIns(SystemSettings.UDCode + syori.ToString()), false, null)) {//未登録なら
                        p.AddRow(true);
                        fukusha++;
                        p.Code = EditCode._StrVal;
                        p.Bumo = SystemSettings.UDCode + syori.ToString();
                        p.Post(true, false, true);
                    }
                    syori++;
                } while (fukusha < max);
                // After inserting, the grid is refreshed by replaying Return on the CODE editor,
                // which runs EditDb_KeyDown for the current code.
                MentBtnsChecked(ActiveDh.BtnAll, false, false, null);
                EditDb_KeyDown(EditCode.EditDbEdt0, new KeyEventArgs(Keys.Return));

                if (SystemSettings.DoCommitIkkatu) { DPnlTrans.ShowTrans(AppGlobals.cSousa + Name); }
            } catch (Exception ex) {
                // With DoCommitIkkatu on, the error rolls back the transaction; otherwise it is
                // only shown.
                if (SystemSettings.DoCommitIkkatu) { SqlHelper.RBTransErr(AppGlobals.cSousa + Name, ex); } else { AppStartup.Err.Show(AppGlobals.cSousa + Name, ex); }
            }
        }

        /// <summary>
        /// Copies every row of the MOTOCODE code to the CODE code. Both editors must be filled.
        /// </summary>
        private void BtnFukushaNavi_Click(object sender, EventArgs e) {//-------BtnFukushaNavi_Click
            int _inTransMode = 0;
            try {

                _inTransMode = SqlHelper.InTrans(AppGlobals.cSousa + Name);
                if (_inTransMode == 1) { return; }
                if (TextExtensions.isNull(EditCode._StrVal) || TextExtensions.isNull(EditMoto._StrVal)) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30555));
                    return;
                }
                DiviEntity p = new DiviEntity();
                TDiviRc row = new TDiviRc();

                DialogButton iqBtn;
                // If the target code already has rows, a three-way dialog follows: Abort cancels,
                // No replaces the target rows, and the remaining choice appends. A target with no
                // rows only needs a yes/no confirmation and is then treated as Yes.
                if (p.GetSQL("select * from " + AppStartup.DiviTbl + " where CODE=" + SqlHelper.MojiIns(EditCode._StrVal), false, null)) {//指定の仕訳が存在していたら
                    iqBtn = UiMessages.MsgDlg3(MessageTranslator.TransMsg(30556) + "\r\n" + MessageTranslator.TransMsg(30599) + "\r\n" + MessageTranslator.TransMsg(30558) + "\r\n" + MessageTranslator.TransMsg(30559) + "\r\n" + MessageTranslator.TransMsg(19261)
                    );
                    if (iqBtn == AlneNix.DialogButton.Abort) {
                        return;
                    }
                } else {
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(30600) + EditMoto._StrVal + " → " + EditCode._StrVal)) {
                        return;
                    }
                    iqBtn = AlneNix.DialogButton.Yes;
                }

                // Unlike the other buttons, this one opens a transaction whenever none is active,
                // whatever DoCommitIkkatu is.
                if (_inTransMode == 0) { SqlHelper.BeginTrans(AppGlobals.cSousa + Name); }
                // When target and source are the same code, the delete is skipped. Otherwise it
                // would remove the source rows before they are read.
                if (iqBtn == AlneNix.DialogButton.No && EditCode._StrVal != EditMoto._StrVal) {
                    //追記で無い場合は移動先を削除する。
                    SqlHelper.ExeSQL("delete from " + AppStartup.DiviTbl + " where CODE=" + SqlHelper.MojiIns(EditCode._StrVal));
                }

                // Each source row is re-keyed to the target code and inserted only if the target
                // has no row with the same BUMO. Appending therefore keeps existing target rows,
                // and copying a code onto itself inserts nothing.
                if (p.GetSQL("select * from " + AppStartup.DiviTbl + " where CODE=" + SqlHelper.MojiIns(EditMoto._StrVal), false, null)) {//もとの仕訳が存在していたら
                    DiviEntity q = new DiviEntity();
                    do {
                        row = p.All;
                        row.Code = EditCode._StrVal;
                        if (TextExtensions.isNull(SqlHelper.GetStr("select CODE from " + AppStartup.DiviTbl + " where CODE=" + SqlHelper.MojiIns(row.Code) + " and BUMO=" + SqlHelper.MojiIns(row.Bumo)))) {//部門が未登録なら登録
                            q.Insert(row, TDMode.err, true);
                        }
                    } while (p.Next());//もとの次のレコードへ
                }

                MentBtnsChecked(ActiveDh.BtnAll, false, false, null);

                EditDb_KeyDown(EditCode.EditDbEdt0, new KeyEventArgs(Keys.Return));
                if (TextExtensions.isNull(EditMoto._StrVal)) {
                    EditCode._StrVal = "";
                }

                DPnlTrans.ShowTrans(AppGlobals.cSousa + Name);
            } catch (Exception ex) {
                SqlHelper.RBTransErr(AppGlobals.cSousa + Name, ex);
            }
        }

        /// <summary>
        /// Builds new rows in an empty result set with the table's columns, obtained through "where
        /// 1=2". Each new row gets the values of same-named fields from the selected grid row.
        /// </summary>
        private void EachCopyTo(List<int> selRecords) {//------------------------EachCopyTo
            DataRowEditor bbb = new DataRowEditor();
            string s = "select * from " + ActiveData.tName + " where 1=2";//ｺﾋﾟｰ先の仕訳データを作る
            bbb.GetSQL(s, false, null);
            int bumo = 1;
            foreach (int row in selRecords) {
                DataRow dRow = bbb.Table.NewRow();
                for (int i = 0; i < bbb.Table.Columns.Count; i++) {
                    if (ActiveData.FieldExist(bbb.Table.Columns[i].ColumnName)) {
                        dRow[i] = ActiveData.Table.Rows[row][bbb.Table.Columns[i].ColumnName];
                    }
                }
                // When the source code changes, EditCode is switched to it and numbering restarts
                // at 1. GetNewUDCode searches within EditCode's code, so that order matters.
                if (EditCode._StrVal != UiMessages.ConvS(dRow["CODE"])) {//伝票コードが今と違う場合
                    if (!WhereCodeList.Contains(UiMessages.ConvS(dRow["CODE"]))) {
                        WhereCodeList.Add(UiMessages.ConvS(dRow["CODE"]));
                        WhereCodeStr += " or d.CODE=" + SqlHelper.MojiIns(UiMessages.ConvS(dRow["CODE"]));
                    }
                    EditCode._StrVal = UiMessages.ConvS(dRow["CODE"]);
                    bumo = 1;
                }
                // Each row is posted before the next search, so the next call skips the number
                // just used. For example, two rows of code A with suffixes 1 and 2 already present
                // get 3 and then 4.
                bumo = GetNewUDCode(bumo);
                dRow["BUMO"] = SystemSettings.UDCode + bumo.ToString();
                SqlHelper.SetTodayInputDate(dRow, false, false);
                bbb.Table.Rows.Add(dRow);
                bbb.Post(true, false, true);
            }
        }

        /// <summary>
        /// WhereCodeList and WhereCodeStr are reset to the active code before any check. The reload
        /// at the end then always includes it.
        /// </summary>
        public override void On_BtnCopy_Click(object sender, EventArgs e) {//-------On_BtnCopy_Click
            int _inTransMode = 0;
            WhereCodeList.Clear();
            WhereCodeList.Add(ActiveData.Code);
            WhereCodeStr = " d.CODE=" + SqlHelper.MojiIns(ActiveData.Code);
            try {
                if (ActiveData.RecordCount_Old <= 0) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(698));
                    return;
                }
                _inTransMode = SqlHelper.InTrans(AppGlobals.cSousa + Name);
                if (_inTransMode == 1) { return; }

                EditCode._StrVal = ActiveData.Code;
                if (TextExtensions.isNull(EditCode._StrVal)) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(426));
                    return;
                }

                // With one selected row or none, the base single-slip copy runs and a cancel ends
                // the handler. With two or more, the rows are copied here after a count
                // confirmation.
                List<int> selRecords = ActiveDh.SelectedList(0, true);
                //選択された行が、1行以下なら
                if (selRecords.Count <= 1) {
                    //伝票の複写と同じ
                    base.On_BtnCopy_Click(sender, e);
                    //伝票キャンセルしたら終了
                    if (CopyCanceled) {
                        return;
                    }
                } else {//2行以上なら
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(28240) + selRecords.Count.ToString())) {
                        return;
                    }

                    if (_inTransMode == 0 && SystemSettings.DoCommitIkkatu) { SqlHelper.BeginTrans(AppGlobals.cSousa + Name); }

                    EachCopyTo(selRecords);
                }
                MentBtnsChecked(ActiveDh.BtnAll, false, false, null);
                // Reloads MainDh with the OR-joined codes gathered during the copy.
                string selectStr = MainDh.SelectActStr + MainDh.FromActStr + " where " + WhereCodeStr + " " + MainDh.OrderByActStr;
                MainDh.GetData(selectStr, true);
                if (SystemSettings.DoCommitIkkatu) { DPnlTrans.ShowTrans(AppGlobals.cSousa + Name); }
            } catch (Exception ex) {
                // With DoCommitIkkatu on, the error rolls back the transaction; otherwise it is
                // only shown.
                if (SystemSettings.DoCommitIkkatu) { SqlHelper.RBTransErr(AppGlobals.cSousa + Name, ex); } else { AppStartup.Err.Show(AppGlobals.cSousa + Name, ex); }
            }
        }

        public override void On_BtnDel_Click(object sender, EventArgs e) {//---------On_BtnDel_Click
            int _inTransMode = 0;
            try {
                if (ActiveData.RecordCount_Old <= 0) {
                    UiMessages.MsgS(MessageTranslator.TransMsg(698));
                    return;
                }

                _inTransMode = SqlHelper.InTrans(AppGlobals.cSousa + Name);
                if (_inTransMode == 1) { return; }

                // With any rows selected, the base delete runs and must report Succeed. Otherwise
                // every row of the active code is deleted.
                if (ActiveDh.SelectedList(0, false).Count >= 1) {//選択された行が、1行以上なら
                    base.On_BtnDel_Click(sender, e);//伝票の削除と同じ
                    if (ActiveDh.result != AppGlobals.KoushinResult.Succeed) { return; }
                } else {//選択されていなかったら
                    EditCode._StrVal = ActiveData.Code;
                    // All grid rows sharing the code are highlighted during the confirmation and
                    // unhighlighted if it is declined.
                    for (int r = 0; r < ActiveDh.Grid.Rows.Count; r++) {
                        if (UiMessages.ConvS(ActiveDh.Grid["CODE", r].Value) == EditCode._StrVal) {
                            ActiveDh.Grid.Rows[r].Selected = true;
                        }
                    }
                    if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(32817) + "\r\n" + MessageTranslator.TransMsg(1739) + " = " + EditCode._StrVal)) {
                        for (int r = 0; r < ActiveDh.Grid.Rows.Count; r++) {
                            ActiveDh.Grid.Rows[r].Selected = false;
                        }
                        return;
                    }
                    if (_inTransMode == 0) { SqlHelper.BeginTrans(AppGlobals.cSousa + Name); }

                    SqlHelper.ExeSQL("delete from " + AppStartup.DiviTbl + " where CODE=" + SqlHelper.MojiIns(EditCode._StrVal));
                }
                // The grid is reloaded even when the base delete handled the removal.
                ActiveDh.GetAllData();

                DPnlTrans.ShowTrans(AppGlobals.cSousa + Name);
            } catch (Exception ex) {
                SqlHelper.RBTransErr(AppGlobals.cSousa + Name, ex);
            }
        }

        private void MainDh_MeisCode_KeyDown(object sender, KeyEventArgs e) {//-----------MainDh_MeisCode_KeyDown
            //明細の仕訳コードEdtに入った時仕訳コードEdtに明細と同じ値を出す
            if (MainData.DbState == DataRowState.Added) {
                EditCode._StrVal = MeisCode._StrVal;
            }
        }
        /// <summary>
        /// A splitter narrower than 50 is widened to 70. The new record takes EditCode's code, and
        /// the validation result and error text are discarded.
        /// </summary>
        public override void EachCheckAfterAddRecord(DataHouseControl Dh) {//---EachCheckAfterAddRecord
            if (BasePnlCenter.SplitterDistance < 50) {
                BasePnlCenter.SplitterDistance = 70;
            }
            MainData.Code = EditCode._StrVal;
            string ErrStr = "";
            EachValidatingChk(MainData, "CODE", MainData.Code, ref ErrStr);
        }

        /// <summary>
        /// When the detail already has a code, focus returns to the SDATE field instead of CODE.
        /// </summary>
        private void MainDh_On_MeisaiFocus(DataHouseControl Dh) {//--------------------MainDh_On_MeisaiFocus
            if (TextExtensions.isNotNull(MeisCode._StrVal)) {
                MainDh.MeisaiFocus("SDATE");//仕訳明細日に戻る
            } else {
                MainDh.MeisaiFocus("CODE");//仕訳明細のフォーカス
            }
        }

        //------------------------------------------------------Button----------------

        public override void On_BtnSelectRecord_Click(object sender, EventArgs e) {
            // With no current record, the handler returns and EditCode keeps its previous value.
            if (!ActiveData.ExistRecord) {
                return;
            }
            EditCode._StrVal = ActiveData.Code;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout of the inherited panels is suspended, child order and the "MDivi" name and size
        /// are set, and layout is then resumed.
        /// </summary>
        private void InitializeComponent() {
            this.DPanelSQL.SuspendLayout();
            this.DockPanelCondition.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DiviForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1187, 640);
            this.Name = "MDivi";
            this.Text = "MDivi";
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.DockPanelCondition.ResumeLayout(false);
            this.DockPanelCondition.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.BasePnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Has no members of its own; an instance is created in the DiviForm constructor and also
    /// assigned to Lib.
    /// </summary>
    public class DiviFormLib : SharedServices {

        public DiviFormLib() {
        }
    }

}

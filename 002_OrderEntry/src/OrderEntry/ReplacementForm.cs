/*
 * Lists hiki rows (aliased k in the filters) and lets the user replace the item code of the
 * selected rows with a substitute code, either on the whole row or by splitting off part of its
 * quantity. Load binds the navi-panel edit controls to the Edit* fields. Their Validating handlers
 * and the search-option toggles call SearchByCondition, which builds linkFilter and refreshes
 * through MentBtnsChecked and RedisplayCore. While linkFilter or skipFilter is set, MakeFilter
 * returns nothing, so the two filters never stack. BtnDaitai opens DPnlDaitai and
 * MainGrid_SelectionChanged keeps its fields in step with the grid. DPnlDaitai_BtnDo_Click checks
 * the rows, writes them in one transaction and re-searches by the HIDs it touched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Entry form built on DataEntryForm. It adds the substitute toolbar (BarDaitai), the
    /// DPnlDaitai panel and a navi-panel search that replaces the base filter while it is active.
    /// </summary>
    public class ReplacementForm : DataEntryForm
    {
        /// <summary>
        /// WHERE text built by SearchByCondition from the navi-panel fields. While it is non-empty,
        /// MakeFilter returns an empty filter and BtnCanDaitai_Click re-runs SearchByCondition
        /// instead of Redisplay. SearchByCondition clears it before rebuilding, and MentBtnsChecked
        /// clears it on BtnAll, BtnDo or any button other than BtnCanDaitai.
        /// </summary>
        private string linkFilter = "";

        public static Type FormType = typeof(ReplacementForm);
        public static ReplacementForm Instance;

        /// <summary>
        /// Created in the constructor and also assigned to the inherited Lib, so both names refer
        /// to the same MergeHost.
        /// </summary>
        public MergeHost FrmLib;
        /// <summary>
        /// Reused by CheckHikiUpToDate on every row of a replacement to re-read that row's
        /// INPUTDATE by HID.
        /// </summary>
        private HikiTable hikiCheckTable = new HikiTable();
        /// <summary>
        /// Created lazily on the first replacement and then kept for the life of the form.
        /// </summary>
        private AlneNix.SlipProcessor slipProcessor;
        /// <summary>
        /// ORGボタンCheck Shadow
        /// </summary>
        public bool OrgBtnCanDaitaiChecked;

        /// <summary>
        /// Created in the constructor. Load gives it its text, size, click handler and place beside
        /// the title label.
        /// </summary>
        public MacroButton2 BtnMeisaiClear;

        /// <summary>
        /// Placeholders only. Load disposes each one and points the field at the navi-panel control
        /// with the matching _DataField, so SearchByCondition reads the live controls. Any field
        /// whose control is missing from the panel keeps its empty placeholder and adds no
        /// condition.
        /// </summary>
        public EditDbControl EditCode = new EditDbControl();
        public EditDbControl EditNDate = new EditDbControl();
        public EditDbControl EditPDate = new EditDbControl();
        public EditDbControl EditPOrder = new EditDbControl();
        public EditDbControl EditPEda = new EditDbControl();
        public EditDbControl EditOyaCode = new EditDbControl();
        public EditDbControl EditKEda = new EditDbControl();

        /// <summary>
        /// Created by InitializeComponent inside panel2 of DPnlDaitai. They hold the substitute
        /// code, its name, the storage location (Hokan) and its name.
        /// </summary>
        public EditDbControl EditDaitaiCode;
        public EditDbControl EditDaitaiName;
        public EditDbControl EditHokan;
        public EditDbControl EditHokanName;

        /// <summary>
        /// Set by NaviEdit_Validating to the control being validated and its data host, and read
        /// only inside that handler.
        /// </summary>
        private EditDbControl validatingEdit;
        private DataHouseControl validatingDh;
        /// <summary>
        /// When true, MakeFilter returns an empty filter. DPnlDaitai_BtnDo_Click sets it before its
        /// HID re-search. Redisplay, MentBtnsChecked and the end of SearchByCondition clear it.
        /// </summary>
        private bool skipFilter;
        /// <summary>
        /// True right after a replacement. It makes NaviEdit_Validating re-search even for an
        /// unchanged value when OrgStrVal is non-empty. It also stops SearchByCondition from
        /// refreshing when the built WHERE is empty.
        /// </summary>
        private bool afterReplace;
        /// <summary>
        /// Filled by EditDaitaiCode_Validating from the substitute item and from the slip of the
        /// current row. The values decide whether EditHokan stays editable.
        /// </summary>
        private int? slipPickKu;
        private int itemPickKu;
        private decimal pickKuVolume;

        /// <summary>
        /// True while DPnlDaitai_BtnDo_Click is writing. MainGrid_SelectionChanged returns early
        /// during that time, so the re-search it triggers does not overwrite the panel fields.
        /// </summary>
        private bool isReplacing;

        private IContainer components;
        private StatefulToolStrip BarDaitai;
        private MacroButton BtnDaitai;
        private MacroButton BtnCanDaitai;
        private TransactionPanel DPnlDaitai;
        private Label label3;
        private Label label2;
        private Panel panel2;
        private Panel panel1;
        private BindingCheckBox CBxDaitai;
        private EditDbControl EditDaitaiKVol;
        private EditDbControl EditOrgCode;
        private EditDbControl EditOrgKVol;
        private EditDbControl EditOrgName;
        private EditDbControl EditOrgKEda;

        /// <summary>
        /// Sets the FrmCnt layout flags before InitializeComponent runs. It then creates the
        /// MergeHost and the clear button, which Load finishes.
        /// </summary>
        public ReplacementForm()
        {
            FrmCnt.UseMainMei = true;       //上メイ画面を表示するならtrue
            FrmCnt.UseSubDh = false;        //下メイ表示しないならfalse
            FrmCnt.UseTabCnt = false;       //下メイ画面をタブ表示するならtrue
            FrmCnt.UseLeftPanel = false;    //左パネル（１操作）を使用するならtrue
            FrmCnt.UseSubMei = true;       //下メイ使わないで下メイのメニューを使うならtrue
            FrmCnt.UseRightPanel = false;   //右ナビタブを使う場合はtrue
            FrmCnt.UseTreeView = true;     //ナビタブの木を使う時はtrue
            FrmCnt.UseNaviPanel = true;     //ナビタブのパネルを表示するならtrue
            FrmCnt.DsgnMode = false;        //デザインモードが必要ならtrue
            FrmCnt.UseBarDesName = false;   //一行名表示に僚表示+数量+単位を表示するならtrue
            InitializeComponent();

            FrmLib = new MergeHost();
            Lib = FrmLib;
            BtnMeisaiClear = new MacroButton2();
            // BtnV starts checked. Each_Shown later makes the splitter agree with this state.
            BarNaviPnl.BtnV.Checked = true;

        }

        /// <summary>
        /// Wires the whole form at run time. The DesignMode guard keeps the designer from running
        /// the data-host setup.
        /// </summary>
        private void ReplacementForm_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;
            //ヘッダー
            SetAllDh(ref SubDh, null, 1, null, FrmCnt.UseSubMei, PnlNaviMeisai, null, null, false, true, null);
            // SubDh holds the navi-panel values. SkipDataKoushinFlg and the one blank row give the
            // edit controls a row to bind to without writing back when a code changes.
            SubData = SubDh.Database;
            SubDh.SkipDataKoushinFlg = true;   //コード変更時、データ更新されないように
            SubData.AddRow(true);   //DataSet作る時に、1行ブランクデータを作るため

            //下段
            EditDaitaiCode._UseSearchBtn = true;
            EditDaitaiCode._DataField = "CODE";
            Hint00.SetToolTip(EditDaitaiCode.EditDbBtn0, AlneNix.MessageTranslator.TransMsg(30015)); //参照ボタン
            EditDaitaiCode._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            // Fills the substitute name and decides whether EditHokan can be edited. The setting
            // depends on the item, the slip and how many grid rows are selected.
            EditDaitaiCode.Validating += new System.ComponentModel.CancelEventHandler(this.EditDaitaiCode_Validating);

            EditHokan._UseSearchBtn = true;
            EditHokan._DataField = "HOKAN";
            Hint00.SetToolTip(EditHokan.EditDbBtn0, AlneNix.MessageTranslator.TransMsg(35777)); //参照ボタン
            EditHokan._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            Hint00.SetToolTip(EditHokan.EditDbEdt0, AlneNix.MessageTranslator.TransMsg(46717));
            // Refreshes EditHokanName whenever a location is typed or picked.
            EditHokan.Validating += new System.ComponentModel.CancelEventHandler(this.EditHokan_Validating);

            Hint00.SetToolTip(EditOrgCode.EditDbEdt0, AlneNix.MessageTranslator.TransMsg(46718));

            LblUeTitle.Text = AlneNix.MessageTranslator.TransMsg(46719);
            // Sits 10 pixels to the right of the title label inside Panel1 of BasePnlCenter.
            // Parent is set last, after the geometry.
            BtnMeisaiClear.Location = new Point(LblUeTitle.Width + 10, 1);
            BtnMeisaiClear.Name = "BtnMeisaiClear";
            BtnMeisaiClear.Size = new Size(60, 23);
            BtnMeisaiClear.Dock = DockStyle.None;
            BtnMeisaiClear.TabIndex = 10;
            BtnMeisaiClear.Text = AlneNix.MessageTranslator.TransMsg(3944);//検索クリア
            BtnMeisaiClear.UseVisualStyleBackColor = true;
            BtnMeisaiClear.Click += new EventHandler(this.On_BtnMeisaiClear_Click);
            BtnMeisaiClear.Parent = BasePnlCenter.Panel1;

            BtnCanDaitai.ToolTipText = AlneNix.MessageTranslator.TransMsg(46720);

            //DnlDaitai
            DPnlDaitai.BtnDo.Click += new EventHandler(this.DPnlDaitai_BtnDo_Click);

            //左メニュー
            foreach (Control cn in PnlNaviMeisai.Controls)
            {
                // Every edit control in the navi panel re-searches on Validating. Those with a
                // known _DataField also replace the matching placeholder field.
                if (cn is EditDbControl)
                {
                    EditDbControl co = (EditDbControl)cn;
                    co.Validating += new System.ComponentModel.CancelEventHandler(this.NaviEdit_Validating);
                    // For CODE, EditDbBtn1 is a toggle that starts checked. Checked, the search
                    // matches k rows that have any hiki row with this code for the same PORDER and
                    // PEDA. Unchecked, it matches k.CODE directly.
                    if (co._DataField == "CODE")
                    {
                        co._ReadOnly = false;
                        co._UseSearchBtn = true;
                        co._UseAddBtn1 = true;
                        co.EditDbBtn1_Text = "";
                        co.EditDbBtn1.Checked = true;
                        co.EditDbBtn1.Image = BRABERIO.Properties.Resources.UserForm;
                        MainDh.Hint.SetToolTip(co.EditDbBtn1, AlneNix.MessageTranslator.TransMsg(46721) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46722));                       //引当しているデータを検索
                        co.EditDbBtn1.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);

                        // The placeholder is disposed before the field is re-pointed. The field
                        // then owns nothing new: the navi-panel control stays a child of
                        // PnlNaviMeisai.
                        EditCode.Dispose();
                        EditCode = co;
                    }
                    else if (co._DataField == "NDATE")
                    {
                        // Btn1 (≦) and Btn2 (≧) choose the comparison, and Btn2 starts checked.
                        // SearchByCondition tests Btn1 first, so with both checked it uses <=.
                        // With neither checked the date adds no condition.
                        co._ReadOnly = false;
                        co._UseSearchBtn = true;
                        co._UseAddBtn1 = true;
                        co._UseAddBtn2 = true;
                        co.EditDbBtn1_Text = "≦";
                        co.EditDbBtn2_Text = "≧";
                        co.EditDbBtn1.Checked = false;
                        co.EditDbBtn2.Checked = true;
                        MainDh.Hint.SetToolTip(co.EditDbBtn1, AlneNix.MessageTranslator.TransMsg(39449));
                        MainDh.Hint.SetToolTip(co.EditDbBtn2, AlneNix.MessageTranslator.TransMsg(39450));
                        co.EditDbBtn1.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);
                        co.EditDbBtn2.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);

                        EditNDate.Dispose();
                        EditNDate = co;
                    }
                    else if (co._DataField == "PDATE")
                    {
                        // Same pair of comparison toggles as NDATE, applied to k.PDATE.
                        co._ReadOnly = false;
                        co._UseSearchBtn = true;
                        co._UseAddBtn1 = true;
                        co._UseAddBtn2 = true;
                        co.EditDbBtn1_Text = "≦";
                        co.EditDbBtn2_Text = "≧";
                        co.EditDbBtn1.Checked = false;
                        co.EditDbBtn2.Checked = true;
                        MainDh.Hint.SetToolTip(co.EditDbBtn1, AlneNix.MessageTranslator.TransMsg(39449));
                        MainDh.Hint.SetToolTip(co.EditDbBtn2, AlneNix.MessageTranslator.TransMsg(39450));
                        co.EditDbBtn1.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);
                        co.EditDbBtn2.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);

                        EditPDate.Dispose();
                        EditPDate = co;
                    }
                    else if (co._DataField == "PORDER")
                    {
                        // PORDER, PEDA, OYACODE and KEDA become editable search keys. Each one
                        // adds an equality condition in SearchByCondition.
                        co._ReadOnly = false;
                        co._UseSearchBtn = true;

                        EditPOrder.Dispose();
                        EditPOrder = co;
                    }
                    else if (co._DataField == "PEDA")
                    {
                        co._ReadOnly = false;
                        co._UseSearchBtn = true;

                        EditPEda.Dispose();
                        EditPEda = co;
                    }
                    else if (co._DataField == "OYACODE")
                    {
                        co._ReadOnly = false;
                        co._UseSearchBtn = true;

                        EditOyaCode.Dispose();
                        EditOyaCode = co;
                    }
                    else if (co._DataField == "KEDA")
                    {
                        co._ReadOnly = false;
                        co._UseSearchBtn = true;

                        EditKEda.Dispose();
                        EditKEda = co;
                    }

                    // Applied to every edit control, matched or not, using whatever _ReadOnly it
                    // has at this point.
                    SubDh.SetReadOnly(ref co, co._ReadOnly);
                    // NAME and OYANAME are locked after SetReadOnly, because NaviEdit_Validating
                    // fills them from CODE and OYACODE.
                    if (TextExtensions.In(co._DataField, new string[] { "NAME", "OYANAME" }))
                    {    //名称はReadOnly指定で編集はできない様にする

                        co._ReadOnly = true;
                        co._BackColor = AppGlobals.NoFixReadOnlyColor;
                    }
                }
            }
            //削除
            BarNaviPnl.Items.Remove(BtnKoNavi);
            // This form shows neither of these two navi-bar buttons.
            BarNaviPnl.Items.Remove(BtnFukushaNavi);

            // Hooked here rather than in the designer because MainDh only exists once the base
            // form is built.
            MainDh.Grid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
        }

        /// <summary>
        /// Runs only after CaleOpened. It makes the splitter match BtnV and then sorts the navi
        /// edits.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            if (!CaleOpened)
                return;

            // Mismatch cases: BtnV checked with a collapsed splitter (0) gets its width restored
            // to 148 and is then passed to ClickInvoker.Click. BtnV unchecked with an open
            // splitter goes to ClickInvoker.Click unchanged.
            if ((BarNaviPnl.BtnV.Checked == true && BasePnlCenter.SplitterDistance == 0) || (!BarNaviPnl.BtnV.Checked && BasePnlCenter.SplitterDistance != 0))
            {
                if (BarNaviPnl.BtnV.Checked == true)
                {
                    BasePnlCenter.SplitterDistance = 148;
                }
                ClickInvoker.Click(BarNaviPnl.BtnV, true);
            }

            if (BarNaviPnl.BtnV.Checked == true)
            {
                // Lays out the navi-panel edit controls whenever that panel is shown.
                ClickInvoker.SortEditDb(PnlNaviMeisai, 0, true, false);
            }
        }

        /// <summary>
        /// Clears every navi field and re-searches. With all fields empty, linkFilter ends empty
        /// and the base filter takes over again. Focus then returns to the code box.
        /// </summary>
        protected virtual void On_BtnMeisaiClear_Click(object sender, EventArgs e)
        {
            SubDh.MeisaiClear();
            SearchByCondition("");
            EditCode.EditDbEdt0.Focus();
        }

        /// <summary>
        /// Any comparison or hiki toggle re-searches at once. Focus then goes back to the edit
        /// control that owns the toggle, when the sender sits inside one.
        /// </summary>
        private void SearchOption_CheckedChanged(object sender, EventArgs e)  //引当した商品を検索ON Changed
        {
            SearchByCondition("");
            if (sender is BindingCheckBox && ((BindingCheckBox)sender).Parent is EditDbControl)
            {
                ((EditDbControl)((BindingCheckBox)sender).Parent).EditDbEdt0.Focus();
            }
        }

        //上部ナビ左
        protected override void BarNaviPnl_BtnV_CheckedChanged(object sender, EventArgs e)
        {
            // Base handling runs first. The navi values are then cleared so a reopened panel
            // starts empty; SubDh may still be null during construction.
            base.BarNaviPnl_BtnV_CheckedChanged(sender, e);
            if (TextExtensions.isNotNull(SubDh))
            {
                SubDh.MeisaiClear();
            }
        }

        /// <summary>
        /// A plain redisplay resets both flags so MakeFilter's normal filter applies again.
        /// </summary>
        public override void Redisplay(int i = 0)
        {
            skipFilter = false;
            afterReplace = false;
            base.Redisplay(i);
        }

        /// <summary>
        /// Builds the base filter from the checked user-select buttons, the output-target buttons
        /// and BtnCanDaitai. It returns empty while skipFilter is set or linkFilter is non-empty,
        /// because SearchByCondition then passes its own WHERE to RedisplayCore.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            if (skipFilter || TextExtensions.isNotNull(linkFilter))
            {
                return "";
            }
            else
            {
                string Filter = "";

                // Splits one saved select string into four successive pieces with CutStr. It
                // appends a condition only when the first, second and fourth pieces are non-empty.
                // The AND or OR joining comes from the search panel's BtnAnd.
                Action<string> applySelect = (sty) =>
                {
                    string fdnm = UiMessages.CutStr(ref sty);
                    string fld = UiMessages.CutStr(ref sty);
                    string ddd = UiMessages.CutStr(ref sty);
                    string ope = UiMessages.CutStr(ref sty);
                    // When the grid maps the field to itself and it matches either of the two
                    // translated captions, the field is replaced by both captions joined by a line
                    // break.
                    if (Dh.GetFieldFromGrid(fld) == fld)
                    {
                        if (fld == AlneNix.MessageTranslator.TransMsg(1741) || fld == AlneNix.MessageTranslator.TransMsg(13968))
                        {
                            fld = AlneNix.MessageTranslator.TransMsg(1741) + "\r\n" + AlneNix.MessageTranslator.TransMsg(13968);
                        }
                    }

                    if (fdnm != "" && fld != "" && ope != "")
                    {
                        bool iff = true;
                        string ope1 = ActiveDh.MakeOpeStr(ope);
                        ActiveDh.MakeSQLAut(null, ref Filter, ActiveDh.SearchPanel.BtnAnd.Checked, "", fld, ddd, ope1
                                                , "", ref iff, true);

                    }
                };

                // Each of the twenty user buttons adds its own MySelect entry when it is both
                // visible and checked, in order 1 to 20, all appended to the same Filter.
                if (Dh.BtnUser1.Visible && Dh.BtnUser1.Checked)
                {
                    applySelect(SystemSettings.MySelect1);
                }
                if (Dh.BtnUser2.Visible && Dh.BtnUser2.Checked)
                {
                    applySelect(SystemSettings.MySelect2);
                }
                if (Dh.BtnUser3.Visible && Dh.BtnUser3.Checked)
                {
                    applySelect(SystemSettings.MySelect3);
                }
                if (Dh.BtnUser4.Visible && Dh.BtnUser4.Checked)
                {
                    applySelect(SystemSettings.MySelect4);
                }
                if (Dh.BtnUser5.Visible && Dh.BtnUser5.Checked)
                {
                    applySelect(SystemSettings.MySelect5);
                }
                if (Dh.BtnUser6.Visible && Dh.BtnUser6.Checked)
                {
                    applySelect(SystemSettings.MySelect6);
                }
                if (Dh.BtnUser7.Visible && Dh.BtnUser7.Checked)
                {
                    applySelect(SystemSettings.MySelect7);
                }
                if (Dh.BtnUser8.Visible && Dh.BtnUser8.Checked)
                {
                    applySelect(SystemSettings.MySelect8);
                }
                if (Dh.BtnUser9.Visible && Dh.BtnUser9.Checked)
                {
                    applySelect(SystemSettings.MySelect9);
                }
                if (Dh.BtnUser10.Visible && Dh.BtnUser10.Checked)
                {
                    applySelect(SystemSettings.MySelect10);
                }
                if (Dh.BtnUser11.Visible && Dh.BtnUser11.Checked)
                {
                    applySelect(SystemSettings.MySelect11);
                }
                if (Dh.BtnUser12.Visible && Dh.BtnUser12.Checked)
                {
                    applySelect(SystemSettings.MySelect12);
                }
                if (Dh.BtnUser13.Visible && Dh.BtnUser13.Checked)
                {
                    applySelect(SystemSettings.MySelect13);
                }
                if (Dh.BtnUser14.Visible && Dh.BtnUser14.Checked)
                {
                    applySelect(SystemSettings.MySelect14);
                }
                if (Dh.BtnUser15.Visible && Dh.BtnUser15.Checked)
                {
                    applySelect(SystemSettings.MySelect15);
                }
                if (Dh.BtnUser16.Visible && Dh.BtnUser16.Checked)
                {
                    applySelect(SystemSettings.MySelect16);
                }
                if (Dh.BtnUser17.Visible && Dh.BtnUser17.Checked)
                {
                    applySelect(SystemSettings.MySelect17);
                }
                if (Dh.BtnUser18.Visible && Dh.BtnUser18.Checked)
                {
                    applySelect(SystemSettings.MySelect18);
                }
                if (Dh.BtnUser19.Visible && Dh.BtnUser19.Checked)
                {
                    applySelect(SystemSettings.MySelect19);
                }
                if (Dh.BtnUser20.Visible && Dh.BtnUser20.Checked)
                {
                    applySelect(SystemSettings.MySelect20);
                }

                //出力対象
                if (Dh.BtnDesKansei.Checked || Dh.BtnDesKout.Checked || Dh.BtnDesShousai.Checked || Dh.BtnDesGai.Checked || Dh.BtnDesHatu.Checked || Dh.BtnDesShikyu.Checked)
                {
                    // DesNameFilter runs only if at least one of the six output-target buttons is
                    // checked.
                    Filter = DesNameFilter(Dh, Filter);
                }

                // Shows only rows where KVOL exceeds both TJITU and PICKVOL, IPORDER passes the
                // IsNull test, and a slip with the same PORDER, PEDA and WCODE passes the BDATE
                // test. This is the same text as WkFilter in SearchByCondition, so the two must be
                // changed together.
                if (BtnCanDaitai.Checked)
                {
                    Filter = SqlHelper.PlusAnd(Filter) + " k.KVOL>k.TJITU and " + SqlHelper.IsNull(" k.IPORDER", false) + " and k.KVOL>k.PICKVOL and exists(select s.BDATE from " + AlneNix.AppStartup.SlipTbl + " s where s.PORDER=k.PORDER and s.PEDA=k.PEDA and s.WCODE=k.WCODE and " + SqlHelper.IsNull("s.BDATE", false) + ")";
                }

                return Filter;
            }
        }

        /// <summary>
        /// Records BtnCanDaitai's state as it was before the click. When the clicked button is
        /// BtnCanDaitai itself, CheckOnClick has already flipped it. The first toggle undoes that
        /// flip for the read, and the second toggle puts it back.
        /// </summary>
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
        {
            base.SetOrgBtnsChecked(dh, btn, OnClick);
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
            OrgBtnCanDaitaiChecked = BtnCanDaitai.Checked;
            if (OnClick && btn is MacroButton)
            {
                ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
            }
        }

        /// <summary>
        /// Restores the state that SetOrgBtnsChecked saved.
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            base.ReSetBtnsChecked();
            BtnCanDaitai.Checked = OrgBtnCanDaitaiChecked;
        }

        /// <summary>
        /// Lets the base update the button states, then resets this form's search state according
        /// to what triggered the call.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl mDh;

            if (TextExtensions.isNull(MyDh))
            {
                mDh = ActiveDh;
            }
            else
            {
                mDh = MyDh;
            }
            string LinkSql = mDh.LinkSQL;

            base.MentBtnsChecked(obj, SelectChecked, OnClick, mDh);

            MacroButton wk = null;
            if (obj is MacroButton)
            {
                wk = (MacroButton)obj;
            }

            bool LinkSQLFlg = false;
            // SearchByCondition passes the string "LinkSQL". That marks its own refresh, which
            // must not wipe the filter it just built.
            if (obj is string)
            {
                if (UiMessages.ConvS(obj).Contains("LinkSQL") == true)
                {
                    LinkSQLFlg = true;
                }
            }

            //ボタン該当なしの場合 
            if (wk == mDh.BtnAll || wk == mDh.BtnDo || LinkSQLFlg == true)
            {
                if (!LinkSQLFlg)
                {
                    linkFilter = "";
                    SubDh.MeisaiClear();
                    skipFilter = false;
                    afterReplace = false;
                    BtnCanDaitai.Checked = false;

                    return;
                }
            }
            else//複数軒選択
            {
                // Clicking BtnCanDaitai keeps linkFilter. BtnCanDaitai_Click then sees it is
                // non-empty and re-runs SearchByCondition, so the navi conditions survive the
                // toggle.
                if (wk != BtnCanDaitai)
                {
                    linkFilter = "";
                    SubDh.MeisaiClear();
                }

                skipFilter = false;
                afterReplace = false;
            }
        }

        /// <summary>
        /// Builds linkFilter from the navi fields, combines it with the BtnCanDaitai condition and
        /// extraWhere, and redisplays MainDh with the result. Errors are shown and swallowed.
        /// </summary>
        private void SearchByCondition(string extraWhere = "")//KensakuJyouken
        {
            try
            {
                string WkFilter = "";
                // WkFilter is used only together with a non-empty linkFilter. Without one, the
                // BtnCanDaitai condition reaches the query through MakeFilter instead.
                if (BtnCanDaitai.Checked)
                {
                    WkFilter = " k.KVOL>k.TJITU and " + SqlHelper.IsNull(" k.IPORDER", false) + " and k.KVOL>k.PICKVOL and exists(select s.BDATE from " + AlneNix.AppStartup.SlipTbl + " s where s.PORDER=k.PORDER and s.PEDA=k.PEDA and s.WCODE=k.WCODE and " + SqlHelper.IsNull("s.BDATE", false) + ")";
                }

                // Rebuilt from scratch each time, so cleared fields drop their conditions.
                linkFilter = "";
                if (TextExtensions.isNotNull(EditCode._StrVal))
                {
                    // k2 is a second pass over the hiki table, so a row matches when any hiki row
                    // of its order and branch carries the typed code.
                    if (EditCode.EditDbBtn1.Checked)    //引当している商品のみ
                    {
                        linkFilter = SqlHelper.PlusAnd(linkFilter) + " exists(select k2.* from " + AppStartup.HikiTbl + " k2 where k2.PORDER=k.PORDER and k2.PEDA=k.PEDA and k2.CODE=" + SqlHelper.MojiIns(EditCode._StrVal) + ")";
                    }
                    else
                    {
                        linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.CODE=" + SqlHelper.MojiIns(EditCode._StrVal);
                    }
                }
                // Dates go through SetDateFormat before quoting, so the value typed in display
                // form is compared in stored form.
                if (TextExtensions.isNotNull(EditNDate._StrVal))
                {
                    if (EditNDate.EditDbBtn1.Checked)   // 小さい日 <=
                    {
                        linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.NDATE<=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditNDate._StrVal));
                    }
                    else if (EditNDate.EditDbBtn2.Checked)  //大きい日>=
                    {
                        linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.NDATE>=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditNDate._StrVal));
                    }
                }

                if (TextExtensions.isNotNull(EditPDate._StrVal))
                {
                    if (EditPDate.EditDbBtn1.Checked)   // 小さい日 <=
                    {
                        linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.PDATE<=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditPDate._StrVal));
                    }
                    else if (EditPDate.EditDbBtn2.Checked)  //大きい日>=
                    {
                        linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.PDATE>=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditPDate._StrVal));
                    }
                }

                if (TextExtensions.isNotNull(EditPOrder._StrVal))
                {
                    linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.PORDER=" + SqlHelper.MojiIns(EditPOrder._StrVal);
                }

                if (TextExtensions.isNotNull(EditPEda._StrVal))
                {
                    linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.PEDA=" + SqlHelper.MojiIns(EditPEda._StrVal);
                }

                if (TextExtensions.isNotNull(EditOyaCode._StrVal))
                {
                    linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.OYACODE=" + SqlHelper.MojiIns(EditOyaCode._StrVal);
                }

                if (TextExtensions.isNotNull(EditKEda._StrVal))
                {
                    linkFilter = SqlHelper.PlusAnd(linkFilter) + " k.KEDA=" + SqlHelper.MojiIns(EditKEda._StrVal);
                }

                string WhereStr = "";
                // Three shapes. With fields and extraWhere: (linkFilter plus WkFilter) OR
                // extraWhere. With fields only: linkFilter plus WkFilter. With only extraWhere:
                // the grid's current WHERE, with its leading Where removed, OR extraWhere.
                // Example: after a replacement with empty fields, the earlier result stays and the
                // new HIDs are added to it.
                if (TextExtensions.isNotNull(linkFilter) && TextExtensions.isNotNull(extraWhere))//抽出条件文も
                {
                    WhereStr = SqlHelper.SetKakko(SqlHelper.SetKakko(linkFilter + SqlHelper.AndPlus(WkFilter)) + " or " + SqlHelper.SetKakko(extraWhere));
                }
                else if (TextExtensions.isNotNull(linkFilter))
                {
                    WhereStr = SqlHelper.SetKakko(linkFilter + SqlHelper.AndPlus(WkFilter));
                }
                else if (TextExtensions.isNotNull(extraWhere) && TextExtensions.isNotNull(MainDh.WhereActStr))
                {
                    WhereStr = SqlHelper.SetKakko(SqlHelper.SetKakko(TextExtensions.DelHeadStr(MainDh.WhereActStr.Trim(), "Where", true).Trim()) + " or " + SqlHelper.SetKakko(extraWhere));
                }

                // Right after a replacement, an empty WHERE leaves the grid as it is. In every
                // other case the grid is refreshed, even with an empty WHERE.
                if (afterReplace == false || TextExtensions.isNotNull(WhereStr))
                {
                    // Called with "LinkSQL" first so MentBtnsChecked keeps linkFilter. LinkSQL is
                    // stored after RedisplayCore.
                    MentBtnsChecked("LinkSQL", true, true);
                    RedisplayCore(0, WhereStr, true);
                    MainDh.LinkSQL = linkFilter;
                }

                // Cleared here, so DPnlDaitai_BtnDo_Click has to set afterReplace again after this
                // call returns.
                skipFilter = false;
                afterReplace = false;
            }
            catch (System.Exception ex)//ERR
            {
                AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(42334), ex);
            }
        }

        /// <summary>
        /// Normalises the value of the navi field that is leaving and fills the name fields. It
        /// then re-searches, unless the value is unchanged or conversion flagged an error.
        /// </summary>
        private void NaviEdit_Validating(object sender, CancelEventArgs e) //差額チェック
        {
            if (sender is EditDbControl)
            {
                validatingEdit = (EditDbControl)sender;
                // An unchanged value is skipped. The exception is right after a replacement with a
                // non-empty OrgStrVal: tabbing through the code box then still re-searches.
                if (!afterReplace || TextExtensions.isNull(validatingEdit.OrgStrVal))
                {
                    if (validatingEdit.OrgStrVal == validatingEdit._StrVal)
                    {
                        return;
                    }
                }

                validatingDh = validatingEdit.dataHost;
                string DataField = validatingEdit._DataField;
                if (TextExtensions.isNotNull(((EditDbControl)sender)._StrVal))
                {
                    // The field type comes from the table definition and SetTpFromList may
                    // override it. GetKanzanMaeVal converts the typed text according to that type
                    // before it is written back.
                    TFieldTp T = AppStartup.Teigi.GetField(validatingDh.Database.tName, DataField).Tp;

                    T = validatingEdit.dataHost.SetTpFromList(DataField, out int ccnt, T);
                    string Val0 = validatingEdit._StrVal;
                    validatingEdit._StrVal = UiMessages.ConvS(AppStartup.Transactions.GetKanzanMaeVal(validatingDh.Database, T, DataField, Val0));

                    // Date types are reformatted for display. CODE and OYACODE look up their names
                    // into NAME and OYANAME.
                    if (TextExtensions.In(T, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate))
                    {
                        validatingEdit._StrVal = UiMessages.ShowDateFormat(validatingEdit._StrVal); //表示日付分離則
                    }
                    else if (DataField == "CODE")
                    {
                        validatingDh.SetMeisai("NAME", SqlHelper.GetName(validatingEdit._StrVal));
                    }
                    else if (DataField == "OYACODE")
                    {
                        validatingDh.SetMeisai("OYANAME", SqlHelper.GetName(validatingEdit._StrVal));
                    }
                }
                else
                {
                    // Emptying a code also empties its name.
                    if (DataField == "CODE")
                    {
                        validatingDh.SetMeisai("NAME", "");
                    }
                    else if (DataField == "OYACODE")
                    {
                        validatingDh.SetMeisai("OYANAME", "");
                    }
                }

                // On a conversion error the error is cleared and the search is skipped, so the
                // grid keeps its last result.
                if (validatingDh.Database.Err_Have)
                {
                    validatingDh.Database.Err_Clear();
                    return;
                }

                SearchByCondition("");
            }
        }

        /// <summary>
        /// Fills the substitute name and sets EditHokan according to the selection. Multi-row
        /// selections always lock it; a single row locks it by pick category, otherwise it gets the
        /// item's default location.
        /// </summary>
        private void EditDaitaiCode_Validating(object sender, System.ComponentModel.CancelEventArgs e) //代替品コードチェック
        {
            try
            {
                if (TextExtensions.isNotNull(EditDaitaiCode._StrVal))
                {
                    EditDaitaiName._StrVal = SqlHelper.GetName(EditDaitaiCode._StrVal);

                    if (MainDh.Grid.SelectedRows.Count <= 1)
                    {
                        itemPickKu = SqlHelper.GetPickKu(EditDaitaiCode._StrVal, "", out pickKuVolume);
                        slipPickKu = SqlHelper.GetInt("select PICKKU from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(MainDh.Database.POrder, MainDh.Database.ProcessBranch, 0, ""));
                        // Locked when the item's GetDoFukusuu value is in MultiHikiSet, or when
                        // the slip's PICKKU is 1, 3 or 13 and the item's pick category is 2, 3, 12
                        // or 13. Example: slip 3 with item 12 locks; slip 2 with item 12 stays
                        // editable.
                        if (TextExtensions.In(SqlHelper.GetDoFukusuu(EditDaitaiCode._StrVal), AppGlobals.MultiHikiSet)     //パレット倉庫の品番は、引当場所を選択できない
                            || (TextExtensions.isNotNull(slipPickKu) && TextExtensions.In(slipPickKu, 1, 3, 13)     //パレット倉庫
                                                    && TextExtensions.In(itemPickKu, 2, 3, 12, 13))) //固定場所割当||場所自動算定
                        {
                            EditHokan.EditDbBtn0.Enabled = false;
                            EditHokan._ReadOnly = true;
                            EditHokan._BackColor = AppGlobals.NoFixReadOnlyColor;
                            EditHokan._StrVal = "";
                            EditHokanName._StrVal = "";
                        }
                        else
                        {
                            EditHokan.EditDbBtn0.Enabled = true;
                            EditHokan._ReadOnly = false;
                            EditHokan._BackColor = AppGlobals.NoFixReadWriteColor;
                            EditHokan._StrVal = SqlHelper.GetHokan(EditDaitaiCode._StrVal, "");
                            EditHokanName._StrVal = SqlHelper.GetBumoName(EditHokan._StrVal);
                        }
                    }
                    else
                    {
                        // With more than one row selected, DPnlDaitai_BtnDo_Click refuses a
                        // location, so the box is cleared and locked.
                        EditHokan.EditDbBtn0.Enabled = false;
                        EditHokan._ReadOnly = true;
                        EditHokan._BackColor = AppGlobals.NoFixReadOnlyColor;
                        EditHokan._StrVal = "";
                        EditHokanName._StrVal = "";
                    }
                }
                else
                {
                    // A cleared code empties the name and location, and the box is editable again
                    // only for a single-row selection.
                    EditDaitaiName._StrVal = "";
                    EditHokan._StrVal = "";
                    EditHokanName._StrVal = "";

                    if (MainDh.Grid.SelectedRows.Count <= 1)
                    {
                        EditHokan.EditDbBtn0.Enabled = true;
                        EditHokan._ReadOnly = false;
                        EditHokan._BackColor = AppGlobals.NoFixReadWriteColor;
                    }
                    else
                    {
                        EditHokan.EditDbBtn0.Enabled = false;
                        EditHokan._ReadOnly = true;
                        EditHokan._BackColor = AppGlobals.NoFixReadOnlyColor;
                    }
                }
            }
            catch (System.Exception ex) //ERR
            {
                // Any lookup failure resets the panel to an editable, empty location and reports
                // the DbOperationException text.
                EditDaitaiName._StrVal = "";
                EditHokan.EditDbBtn0.Enabled = true;
                EditHokan._ReadOnly = false;
                EditHokan._BackColor = AppGlobals.NoFixReadWriteColor;
                EditHokan._StrVal = "";
                EditHokanName._StrVal = "";
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46723) + "\r\n" + ((DbOperationException)ex).TMessage, null);
            }
        }

        /// <summary>
        /// Looks up the location name. It clears the name on empty input or when the lookup fails.
        /// </summary>
        private void EditHokan_Validating(object sender, System.ComponentModel.CancelEventArgs e) //保管場所チェック
        {
            try
            {
                if (TextExtensions.isNotNull(EditHokan._StrVal))
                {
                    EditHokanName._StrVal = SqlHelper.GetBumoName(EditHokan._StrVal);
                }
                else
                {
                    EditHokanName._StrVal = "";
                }
            }
            catch (System.Exception ex)   //ERR
            {
                EditHokanName._StrVal = "";
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46724) + "\r\n" + ((DbOperationException)ex).TMessage, null);
            }
        }

        /// <summary>
        /// Re-reads INPUTDATE for the HID and compares it with the value loaded into the grid. A
        /// later stored value, or a missing row, means the data changed after loading: the form
        /// redisplays and Err.Exit is called. Example: loaded 100 and stored 105 triggers it.
        /// </summary>
        private void CheckHikiUpToDate(int hid, decimal inputDate)  //HikiTblの整合性ﾁｪｯｸ
        {
            if (hikiCheckTable.GetSQL(" select INPUTDATE from " + AlneNix.AppStartup.HikiTbl + " where HID=" + hid.ToString(), false))
            {
                if (inputDate.CompareTo(hikiCheckTable.InputDate) < 0)
                {
                    Redisplay();
                    AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(46725) + "\r\n" + "HID=" + hid.ToString()); //データが書き替えられています。再検索後に再度実行して下さい。
                }
            }
            else
            {
                Redisplay();
                AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(46725) + "\r\n" + "HID=" + hid.ToString()); //データが書き替えられています。再検索後に再度実行して下さい。
            }
        }

        /// <summary>
        /// Passes the click through MentBtnsChecked so linkFilter survives. It then re-runs the
        /// navi search if one is active, or else calls Redisplay so MakeFilter applies the new
        /// state.
        /// </summary>
        private void BtnCanDaitai_Click(object sender, EventArgs e)
        {
            MacroButton clickedButton = null;
            bool Checked = false;
            bool OnClick = false;
            if (sender is MacroButton)
            {
                clickedButton = (MacroButton)sender;
                Checked = clickedButton.Checked;
                OnClick = true;
            }
            MentBtnsChecked(clickedButton, Checked, OnClick);
            if (TextExtensions.isNotNull(linkFilter))
            {
                SearchByCondition("");
                return;
            }
            Redisplay();
        }

        /// <summary>
        /// Keeps DPnlDaitai in step with the current grid row. Nothing happens without the Daitai
        /// option, while events are suppressed, while the panel is hidden or during a replacement.
        /// </summary>
        private void MainGrid_SelectionChanged(object sender, EventArgs e)
        {
            if (!AlneNix.AppStartup.Opt.Daitai)
            {
                return;
            }
            if (!ActiveDh.StartEvent)
            {
                return;
            }
            if (!DPnlDaitai.Visible)
            {
                return;
            }
            if (isReplacing)//伝票発行処理中
            {
                return;
            }
            // The original code and name come from the current row. The substitute fields are
            // always cleared.
            EditOrgCode._StrVal = MainDh.Database.Code;
            EditOrgName._StrVal = SqlHelper.GetName(MainDh.Database.Code);
            EditOrgKEda._StrVal = "";
            EditOrgKVol._StrVal = "";
            EditDaitaiCode._StrVal = "";
            EditDaitaiName._StrVal = "";
            EditDaitaiKVol._StrVal = "";
            EditHokan._StrVal = "";
            EditHokanName._StrVal = "";
            // Branch number, quantities and location are filled and editable only for a single
            // row. The multi-row path in DPnlDaitai_BtnDo_Click refuses a quantity or a location.
            if (MainDh.Grid.SelectedRows.Count <= 1)
            {
                EditOrgKEda._StrVal = UiMessages.ConvS(MainDh.Database.KBranchNumber);
                EditOrgKVol._StrVal = UiMessages.ConvS(MainDh.Database.KeyVolume);
                EditDaitaiKVol._StrVal = UiMessages.ConvS(MainDh.Database.KeyVolume);
                EditDaitaiKVol._ReadOnly = false;
                EditDaitaiKVol._BackColor = AppGlobals.NoFixReadWriteColor;
                EditHokan._ReadOnly = false;
                EditHokan._BackColor = AppGlobals.NoFixReadWriteColor;
            }
            else
            {
                EditDaitaiKVol._ReadOnly = true;
                EditDaitaiKVol._BackColor = AppGlobals.NoFixReadOnlyColor;
                EditHokan._ReadOnly = true;
                EditHokan._BackColor = AppGlobals.NoFixReadOnlyColor;
            }
        }

        /// <summary>
        /// Locks the original and name fields, fills the panel as the selection handler does, and
        /// then toggles DPnlDaitai with Switch.
        /// </summary>
        private void BtnDaitai_Click(object sender, System.EventArgs e)//代替品ボタンクリック時動作
        {
            EditOrgCode._ReadOnly = true;
            EditOrgCode._BackColor = AppGlobals.NoFixReadOnlyColor;
            EditOrgName._ReadOnly = true;
            EditOrgName._BackColor = AppGlobals.NoFixReadOnlyColor;
            EditOrgKEda._ReadOnly = true;
            EditOrgKEda._BackColor = AppGlobals.NoFixReadOnlyColor;
            EditOrgKVol._ReadOnly = true;
            EditOrgKVol._BackColor = AppGlobals.NoFixReadOnlyColor;
            EditDaitaiName._ReadOnly = true;
            EditDaitaiName._BackColor = AppGlobals.NoFixReadOnlyColor;
            EditHokanName._ReadOnly = true;
            EditHokanName._BackColor = AppGlobals.NoFixReadOnlyColor;
            EditOrgCode._StrVal = MainDh.Database.Code;
            EditOrgName._StrVal = SqlHelper.GetName(MainDh.Database.Code);
            EditOrgKEda._StrVal = "";
            EditOrgKVol._StrVal = "";
            EditDaitaiCode._StrVal = "";
            EditDaitaiName._StrVal = "";
            EditDaitaiKVol._StrVal = "";
            EditHokan._StrVal = "";
            EditHokanName._StrVal = "";
            if (MainDh.Grid.SelectedRows.Count <= 1)
            {
                EditOrgKEda._StrVal = UiMessages.ConvS(MainDh.Database.KBranchNumber);
                EditOrgKVol._StrVal = UiMessages.ConvS(MainDh.Database.KeyVolume);
                EditDaitaiKVol._StrVal = UiMessages.ConvS(MainDh.Database.KeyVolume);
                EditDaitaiKVol._ReadOnly = false;
                EditDaitaiKVol._BackColor = AppGlobals.NoFixReadWriteColor;
                EditHokan._ReadOnly = false;
                EditHokan._BackColor = AppGlobals.NoFixReadWriteColor;
            }
            else
            {
                EditDaitaiKVol._ReadOnly = true;
                EditDaitaiKVol._BackColor = AppGlobals.NoFixReadOnlyColor;
                EditHokan._ReadOnly = true;
                EditHokan._BackColor = AppGlobals.NoFixReadOnlyColor;
            }
            DPnlDaitai.Switch();
        }


        /// <summary>
        /// Validates the selection against the substitute input and picks mode 1 (replace the code)
        /// or mode 2 (split off a quantity). It then rewrites each row in one transaction, posts,
        /// and re-searches by the affected HIDs. Any exception rolls back through RBTransErr.
        /// </summary>
        public void DPnlDaitai_BtnDo_Click(object sender, EventArgs e)
        {
            int wkMode = 0;
            string wkWord = "";
            string wkMessage = ""; ;

            string ProcessName = AlneNix.MessageTranslator.TransMsg(46186);//代替品登録
            string InsertDate = "";
            TItemMemoryRc olditmmem = new TItemMemoryRc();

            // Stays false during the early exits, so selection events keep working when nothing is
            // written.
            isReplacing = false;
            try
            {
                AlneNix.AppStartup.Log.Write(0, ProcessName, true);
                // Nothing has been loaded, so there is nothing to replace.
                if (MainData.RecordCount_Old <= 0)
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(698), null);
                    return;
                }
                isReplacing = true;
                LogicMainData.Clear();
                // LogicMainData is rebuilt from MainDh. Its RecordCount picks the single-row or
                // the multi-row checks.
                LogicMainData = ClickInvoker.DbFilterForLogic(MainDh, 1, true, "");
                if (TextExtensions.isNull(EditDaitaiCode._StrVal))
                {
                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46726), null);
                    return;
                    //代替品を入力して下さい。
                }
                else
                {
                    // Single row: the code must match the panel. IPORDER must be empty. KVOL must
                    // exceed both PICKVOL and TJITU, and by at least the substitute quantity. With
                    // Singouki, the slip's BDATE must be empty.
                    if (LogicMainData.RecordCount == 1)
                    {
                        InsertDate = AlneNix.MessageTranslator.TransMsg(3297) + "=" + LogicMainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(3311) + "=" + LogicMainData.ProcessBranch + ", HID=" + LogicMainData.HID + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + LogicMainData.Code + ", " + AlneNix.MessageTranslator.TransMsg(3227) + "=" + LogicMainData.KeyVolume;
                        if (LogicMainData.Code.CompareTo(EditOrgCode._StrVal) != 0)
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46727), null);
                            return;
                        }
                        else if (TextExtensions.isNotNull(LogicMainData.iPOrder))
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46728) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46729) + "\r\n" + InsertDate + ", " + AlneNix.MessageTranslator.TransMsg(33702) + "=" + LogicMainData.iPOrder, null);
                            return;
                        }
                        else if (LogicMainData.KeyVolume <= LogicMainData.PickVol)
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46730) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46731) + "\r\n" + InsertDate + ", " + AlneNix.MessageTranslator.TransMsg(24519) + "=" + LogicMainData.PickVol, null);
                            return;
                        }
                        else if (LogicMainData.KeyVolume <= LogicMainData.ActualQuantity)
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46732) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46733) + "\r\n" + InsertDate + ", " + AlneNix.MessageTranslator.TransMsg(3248) + "=" + LogicMainData.ActualQuantity, null);
                            return;
                        }
                        else if ((LogicMainData.KeyVolume - LogicMainData.PickVol) < UiMessages.ConvD(EditDaitaiKVol._StrVal))
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46734) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46735) + "\r\n" + InsertDate + ", " + AlneNix.MessageTranslator.TransMsg(24519) + "=" + LogicMainData.PickVol, null);
                            return;
                        }
                        else if ((LogicMainData.KeyVolume - LogicMainData.ActualQuantity) < UiMessages.ConvD(EditDaitaiKVol._StrVal))
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46736) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46737) + "\r\n" + InsertDate + ", " + AlneNix.MessageTranslator.TransMsg(3248) + "=" + LogicMainData.ActualQuantity, null);
                            return;
                        }
                        else if (AlneNix.AppStartup.Opt.Singouki && TextExtensions.isNotNull(SqlHelper.GetStr("Select BDATE from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEWStr(LogicMainData.POrder, LogicMainData.ProcessBranch, LogicMainData.WCode, ""))))//入荷倉庫管理済み時、処理できない品番はメッセージ
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46738) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46739) + "\r\n" + SqlHelper.MakeCodePOrderPWMsg("", LogicMainData.POrder, LogicMainData.ProcessBranch, LogicMainData.WCode), null);
                            return;
                        }
                        else if (TextExtensions.isNotNull(EditDaitaiCode._StrVal) && EditOrgCode._StrVal.CompareTo(EditDaitaiCode._StrVal) != 0)    //品番変更
                        {
                            // If the substitute quantity is blank or equals the original quantity,
                            // the whole record is replaced (mode 1). A smaller quantity splits the
                            // record (mode 2). A larger, zero or negative quantity is refused.
                            if (TextExtensions.isNull(EditDaitaiKVol._StrVal) || UiMessages.ConvD(EditOrgKVol._StrVal) == UiMessages.ConvD(EditDaitaiKVol._StrVal))
                            {
                                // Example: an original of 10 with a substitute blank or 10 gives
                                // mode 1.
                                wkWord = AlneNix.MessageTranslator.TransMsg(46740) + AlneNix.MessageTranslator.TransMsg(46741);
                                wkMessage = AlneNix.MessageTranslator.TransMsg(46742) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46743) + "=" + EditOrgCode._StrVal + "   " + AlneNix.MessageTranslator.TransMsg(43242) + "=" + EditDaitaiCode._StrVal;
                                wkMode = 1;
                            }
                            else if (UiMessages.ConvD(EditOrgKVol._StrVal) > UiMessages.ConvD(EditDaitaiKVol._StrVal) && UiMessages.ConvD(EditDaitaiKVol._StrVal) > 0)
                            {
                                // Example: an original of 10 with a substitute of 4 gives mode 2,
                                // while 12 or 0 falls through to the refusal.
                                wkWord = AlneNix.MessageTranslator.TransMsg(46740) + AlneNix.MessageTranslator.TransMsg(46744);
                                wkMessage = AlneNix.MessageTranslator.TransMsg(46742) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46743) + "=" + EditOrgCode._StrVal + "   " + AlneNix.MessageTranslator.TransMsg(43242) + "=" + EditDaitaiCode._StrVal + "   " + AlneNix.MessageTranslator.TransMsg(46715) + "=" + EditDaitaiKVol._StrVal;
                                wkMode = 2;
                            }
                            else
                            {
                                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46745), null);
                                return;
                            }
                        }
                        else
                        {
                            // The code is unchanged, so either way there is nothing to do. Only
                            // the message differs, depending on whether the quantity was changed.
                            if (UiMessages.ConvD(EditOrgKVol._StrVal) != UiMessages.ConvD(EditDaitaiKVol._StrVal))
                            {
                                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46746), null);
                                return;
                            }
                            else
                            {
                                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46747), null);
                                return;
                            }
                        }
                    }
                    else if (LogicMainData.RecordCount > 1)
                    {
                        if (TextExtensions.isNotNull(EditDaitaiKVol._StrVal))
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46748), null);
                            return;
                        }
                        else if (TextExtensions.isNotNull(EditHokan._StrVal))
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46749), null);
                            return;
                        }
                        else if (LogicMainData.RecordCount != LogicMainData.Table.Select("CODE=" + SqlHelper.MojiInsS(EditOrgCode._StrVal)).Length)
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46750), null);
                            return;
                        }
                        else if (LogicMainData.Table.Select(SqlHelper.IsNotNull("IPORDER", true)).Length != 0)
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46728) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46729) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1739) + "=" + EditOrgCode._StrVal, null);
                            return;
                        }
                        else if (LogicMainData.Table.Select("KVOL<=PICKVOL").Length != 0)
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46730) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46731) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1739) + "=" + EditOrgCode._StrVal, null);
                            return;
                        }
                        else if (LogicMainData.Table.Select("KVOL<=TJITU").Length != 0)
                        {
                            UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46732) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46733) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1739) + "=" + EditOrgCode._StrVal, null);
                            return;
                        }
                        else if (AlneNix.AppStartup.Opt.Singouki)//入荷倉庫管理使用時
                        {
                            // With Singouki, every row's slip is checked. One row with a filled
                            // BDATE stops the whole run.
                            do
                            {
                                if (TextExtensions.isNotNull(SqlHelper.GetStr("Select BDATE from " + AlneNix.AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEWStr(LogicMainData.POrder, LogicMainData.ProcessBranch, LogicMainData.WCode, ""))))
                                {   //入荷倉庫管理が使用開始されている伝票は処理できません。
                                    UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(46738) + "\r\n" + AlneNix.MessageTranslator.TransMsg(46739) + "\r\n" + SqlHelper.MakeCodePOrderPWMsg("", LogicMainData.POrder, LogicMainData.ProcessBranch, LogicMainData.WCode), null);
                                    return;
                                }
                            }
                            while (LogicMainData.Next());
                        }
                        wkWord = AlneNix.MessageTranslator.TransMsg(46740) + AlneNix.MessageTranslator.TransMsg(46741);
                        wkMessage = AlneNix.MessageTranslator.TransMsg(46751) + "=" + LogicMainData.RecordCount + "\r\n" + AlneNix.MessageTranslator.TransMsg(46743) + "=" + EditOrgCode._StrVal + "   " + AlneNix.MessageTranslator.TransMsg(43242) + "=" + EditDaitaiCode._StrVal;
                        wkMode = 1;
                    }

                    // Nothing is written until the user confirms wkWord.
                    if (!UiMessages.MsgDlg(wkWord, null))
                    {
                        return;
                    }
                    AlneNix.AppStartup.Log.Write(-1, wkMessage, true);
                    decimal OrgKVol = 0;
                    string wkID_Vals = "";
                    string wkPDate = "";
                    // Everything below, up to EndTrans, runs in one transaction. An exception on
                    // any row reaches the catch, which rolls it back.
                    SqlHelper.BeginTrans(ProcessName);
                    // Locks the parent code, the original code and the substitute code before any
                    // row is touched.
                    SqlHelper.LockWithCodes(new string[] { LogicMainData.OyaCode, LogicMainData.Code, EditDaitaiCode._StrVal });
                    // Loads the item record of the substitute code into olditmmem.
                    // SetNaiyouHiki_ForDaitai takes its Code and Bumo.
                    SqlHelper.GetItemRc(EditDaitaiCode._StrVal, "", ref olditmmem);
                    AppStartup.Counter.Start(ProcessName, ProgressCounterForm.DefMax);
                    // Rewinds the cursor, which the Singouki check loop may have moved to the end.
                    LogicMainData.First();
                    do
                    {
                        AppStartup.Counter.Count_CancelExit();
                        // Each row is checked for concurrent changes right before it is rewritten.
                        CheckHikiUpToDate(LogicMainData.HID, LogicMainData.InputDate);
                        // Collects every HID touched, so the re-search can show exactly these
                        // rows.
                        wkID_Vals = UiMessages.AddStrAfter(wkID_Vals, ",") + LogicMainData.HID;
                        InsertDate = AlneNix.MessageTranslator.TransMsg(46752) + " : " + AlneNix.MessageTranslator.TransMsg(3297) + "=" + LogicMainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(3311) + "=" + LogicMainData.ProcessBranch + ", HID=" + LogicMainData.HID + ", " + AlneNix.MessageTranslator.TransMsg(1739) + "=" + LogicMainData.Code + ", " + AlneNix.MessageTranslator.TransMsg(3227) + "=" + LogicMainData.KeyVolume;
                        //数量を時分変更しましたの時に１番将来の計上日を使う
                        if (LogicMainData.PDate.CompareTo(wkPDate) > 0)
                            wkPDate = LogicMainData.PDate;
                        // Mode 1: SysNote records the date, the old code and the quantity ahead of
                        // the previous note, cut to 1000 characters. The row then takes the
                        // substitute code and location and is rebuilt by SetNaiyouHiki_ForDaitai
                        // from the slip.
                        if (wkMode == 1)
                        {
                            LogicMainData.SysNote = UiMessages.CutStr(AlneNix.MessageTranslator.TransMsg(46753) + "=" + UiMessages.ShowDateFormat(AppGlobals.Today19S) + "   " + AlneNix.MessageTranslator.TransMsg(46743) + "=" + LogicMainData.Code + "   " + AlneNix.MessageTranslator.TransMsg(46754) + "=" + LogicMainData.KeyVolume + "   \r\n" + LogicMainData.SysNote, 1000);
                            LogicMainData.Code = EditDaitaiCode._StrVal;
                            LogicMainData.Hokan = EditHokan._StrVal;
                            SlipTable closedsh = new SlipTable();
                            if (!closedsh.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(LogicMainData.POrder, LogicMainData.ProcessBranch, 0, ""), false))
                            {
                                AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(46755) + "\r\n" + AlneNix.MessageTranslator.TransMsg(3297) + "=" + LogicMainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(3311) + "=" + LogicMainData.ProcessBranch);
                                //データに不整合が有ります。管理者に連絡を取ってください。
                            }
                            THikiRc wkHiki = ((HikiTable)LogicMainData).All;
                            if (slipProcessor == null)
                            {
                                slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
                            }

                            wkHiki = slipProcessor.SetNaiyouHiki_ForDaitai(olditmmem.Code, olditmmem.Bumo, EditHokan._StrVal, UiMessages.ConvD(EditDaitaiKVol._StrVal), closedsh.All, wkHiki, olditmmem, false);
                            ((HikiTable)LogicMainData).Put(wkHiki);

                        }
                        else if (wkMode == 2) //move
                        {
                            // Mode 2: the original row keeps the remainder and a new row is built
                            // with the false flag turned to true. Example: KVOL 10 and a
                            // substitute of 4 leave 6 on the original row. The new row's note
                            // records 10.
                            OrgKVol = LogicMainData.KeyVolume;
                            LogicMainData.KeyVolume = LogicMainData.KeyVolume - UiMessages.ConvD(EditDaitaiKVol._StrVal);
                            LogicMainData.KeyVolumeOriginal = LogicMainData.KeyVolume;
                            SlipTable slipTable = new SlipTable();
                            if (!slipTable.GetSQL("select * from " + AppStartup.SlipTbl + " where " + SqlHelper.MakePOrderEKStr(LogicMainData.POrder, LogicMainData.ProcessBranch, 0, ""), false))
                            {
                                AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(46755)+"\r\n" + AlneNix.MessageTranslator.TransMsg(3297)+"=" + LogicMainData.POrder + ", " + AlneNix.MessageTranslator.TransMsg(3311)+"=" + LogicMainData.ProcessBranch);
                                //データに不整合が有ります。管理者に連絡を取ってください。
                            }
                            THikiRc wkHiki = ((HikiTable)LogicMainData).All;
                            HikiTable wkLog = new HikiTable();
                            if (slipProcessor == null)
                            {
                                slipProcessor = new AlneNix.SlipProcessor(SystemSettings);
                            }

                            wkHiki = slipProcessor.SetNaiyouHiki_ForDaitai(olditmmem.Code, olditmmem.Bumo, EditHokan._StrVal, UiMessages.ConvD(EditDaitaiKVol._StrVal), slipTable.All, wkHiki, olditmmem, true);
                            wkHiki.SysNote = UiMessages.CutStr(AlneNix.MessageTranslator.TransMsg(46753) + "=" + UiMessages.ShowDateFormat(AppGlobals.Today19S) + "   " + AlneNix.MessageTranslator.TransMsg(46743) + "=" + LogicMainData.Code + "   " + AlneNix.MessageTranslator.TransMsg(46754) + "=" + OrgKVol + "   \r\n" + LogicMainData.SysNote, 1000);
                            // The new row is inserted directly, and its HID is added to the list
                            // for the re-search.
                            wkLog.Insert(wkHiki, TDMode.New, true, true);
                            wkID_Vals = UiMessages.AddStrAfter(wkID_Vals, ",") + wkHiki.HID;
                        }
                        AppStartup.Log.Write(1, InsertDate, true);
                    }
                    while (LogicMainData.Next());
                    // Posts all rewritten rows after the loop, still inside the transaction.
                    LogicMainData.Post(true, true, true);
                    AppStartup.Counter.Stop();
                    DPnlDaitai.Switch();

                    //検索し直し
                    skipFilter = true;
                    // skipFilter keeps MakeFilter out of this refresh. afterReplace is set only
                    // after the call because SearchByCondition clears it on return.
                    SearchByCondition("HID in(" + wkID_Vals + ")");
                    afterReplace = true;

                    AlneNix.AppStartup.Log.Write(0, AlneNix.MessageTranslator.TransMsg(46756), true);
                    MainData.AcceptChanges();
                    // The transaction ends only after the re-search, so the refresh runs inside
                    // it.
                    SqlHelper.EndTrans(ProcessName);

                    // When CBxDaitai is checked, AllocationPanel opens filtered to the original
                    // code with NDATE up to the latest PDATE among the processed rows.
                    if (CBxDaitai.Checked)
                    {
                        UiMessages.MsgS(AppGlobals.EndMsg + "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(46757), null);
                        ClickInvoker.FormShow(AllocationPanel.PanelType, null, "", AlneNix.AppStartup.FileLib.fcPInpt, MainForm2.Instance);
                        AllocationPanel.Current.MainDh.GetSiboriData(SqlHelper.SetKakko(" s.CODE=" + SqlHelper.MojiIns(EditOrgCode._StrVal) + " and s.NDATE<=" + SqlHelper.MojiIns(wkPDate)), "", true);
                    }
                    else
                    {
                        UiMessages.MsgS(AppGlobals.EndMsg, null);
                    }
                }
            }
            catch (System.Exception ex)  //ERR
            {
                // Rolls back and logs. The finally block still stops the counter and clears
                // isReplacing.
                SqlHelper.RBTransErr(ProcessName, ex);
                AlneNix.AppStartup.Log.Write(0, AlneNix.MessageTranslator.TransMsg(46758), true);
                return;
            }
            finally
            {
                if (AlneNix.AppStartup.Counter.Visible)
                {
                    AlneNix.AppStartup.Counter.Stop();
                }
                isReplacing = false;
            }
        }

        /// <summary>
        /// Frees the designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DPnlDaitai starts hidden. BtnCanDaitai starts checked with CheckOnClick, so its
        /// condition applies from the first display. CBxDaitai also starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplacementForm));
            this.BarDaitai = new StatefulToolStrip();
            this.BtnDaitai = new MacroButton(this.components);
            this.BtnCanDaitai = new MacroButton(this.components);
            this.DPnlDaitai = new TransactionPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.EditHokan = new EditDbControl();
            this.EditHokanName = new EditDbControl();
            this.EditDaitaiCode = new EditDbControl();
            this.CBxDaitai = new BindingCheckBox();
            this.EditDaitaiKVol = new EditDbControl();
            this.EditDaitaiName = new EditDbControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.EditOrgCode = new EditDbControl();
            this.EditOrgKVol = new EditDbControl();
            this.EditOrgName = new EditDbControl();
            this.EditOrgKEda = new EditDbControl();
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
            this.BarDaitai.SuspendLayout();
            this.DPnlDaitai.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DockPanelCondition
            // 
            this.DockPanelCondition.Location = new System.Drawing.Point(860, 182);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarDaitai);
            this.PnlHeader.Controls.SetChildIndex(this.BarDaitai, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Location = new System.Drawing.Point(819, 224);
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnl10Key
            // 
            this.DPnl10Key.Location = new System.Drawing.Point(763, 296);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // BarDaitai
            // 
            this.BarDaitai._AllUpOnClosing = false;
            this.BarDaitai.ClickThrough = false;
            this.BarDaitai.Dock = System.Windows.Forms.DockStyle.None;
            this.BarDaitai.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnDaitai,
            this.BtnCanDaitai});
            this.BarDaitai.Location = new System.Drawing.Point(650, 4);
            this.BarDaitai.Name = "BarDaitai";
            this.BarDaitai.Size = new System.Drawing.Size(94, 25);
            this.BarDaitai.TabIndex = 22;
            this.BarDaitai.Text = "BarDaitai";
            // 
            // BtnDaitai
            // 
            this.BtnDaitai._WriteSelectedRows = true;
            this.BtnDaitai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDaitai.ForeColor = System.Drawing.Color.Maroon;
            this.BtnDaitai.Image = ((System.Drawing.Image)(resources.GetObject("BtnDaitai.Image")));
            this.BtnDaitai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDaitai.Name = "BtnDaitai";
            this.BtnDaitai.Size = new System.Drawing.Size(35, 22);
            this.BtnDaitai.Text = AlneNix.MessageTranslator.TransMsg(46483);
            this.BtnDaitai.Click += new System.EventHandler(this.BtnDaitai_Click);
            // 
            // BtnCanDaitai
            // 
            this.BtnCanDaitai._WriteSelectedRows = true;
            this.BtnCanDaitai.Checked = true;
            this.BtnCanDaitai.CheckOnClick = true;
            this.BtnCanDaitai.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnCanDaitai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnCanDaitai.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnCanDaitai.Image = ((System.Drawing.Image)(resources.GetObject("BtnCanDaitai.Image")));
            this.BtnCanDaitai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnCanDaitai.Name = "BtnCanDaitai";
            this.BtnCanDaitai.Size = new System.Drawing.Size(47, 22);
            this.BtnCanDaitai.Text = AlneNix.MessageTranslator.TransMsg(46710);
            this.BtnCanDaitai.Click += new System.EventHandler(this.BtnCanDaitai_Click);
            // 
            // DPnlDaitai
            // 
            this.DPnlDaitai._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.DPnlDaitai._BtnDoText = AlneNix.MessageTranslator.TransMsg(3988);
            this.DPnlDaitai._CanClose = true;
            this.DPnlDaitai._DPnlStyle = AppGlobals.DPnlStyle.Normal;
            this.DPnlDaitai._HeaderText = AlneNix.MessageTranslator.TransMsg(46711);
            this.DPnlDaitai.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DPnlDaitai.Controls.Add(this.label3);
            this.DPnlDaitai.Controls.Add(this.label2);
            this.DPnlDaitai.Controls.Add(this.panel2);
            this.DPnlDaitai.Controls.Add(this.panel1);
            this.DPnlDaitai.Location = new System.Drawing.Point(600, 446);
            this.DPnlDaitai.MinimumSize = new System.Drawing.Size(100, 28);
            this.DPnlDaitai.Name = "DPnlDaitai";
            this.DPnlDaitai.OriginalHeight = 0;
            this.DPnlDaitai.OriginalWidth = 0;
            this.DPnlDaitai.Size = new System.Drawing.Size(333, 436);
            this.DPnlDaitai.TabIndex = 47;
            this.DPnlDaitai.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 197);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = AlneNix.MessageTranslator.TransMsg(46712);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = AlneNix.MessageTranslator.TransMsg(46713);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.EditHokan);
            this.panel2.Controls.Add(this.EditHokanName);
            this.panel2.Controls.Add(this.EditDaitaiCode);
            this.panel2.Controls.Add(this.CBxDaitai);
            this.panel2.Controls.Add(this.EditDaitaiKVol);
            this.panel2.Controls.Add(this.EditDaitaiName);
            this.panel2.Location = new System.Drawing.Point(3, 207);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(324, 202);
            this.panel2.TabIndex = 11;
            // 
            // EditHokan
            // 
            this.EditHokan._BackColor = System.Drawing.Color.White;
            this.EditHokan._BxLeft = 150;
            this.EditHokan._Caption = AlneNix.MessageTranslator.TransMsg(3009);
            this.EditHokan._DataField = null;
            this.EditHokan._DspOrder = 0;
            this.EditHokan._FieldType = AppGlobals.TFieldType.ftString;
            this.EditHokan._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditHokan._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditHokan._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditHokan._MaxLen = 0;
            this.EditHokan._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditHokan._OrgBxWidth = 123;
            this.EditHokan._OrgReadOnly = false;
            this.EditHokan._PullDownList = "";
            this.EditHokan._ReadOnly = false;
            this.EditHokan._RowCount = 0;
            this.EditHokan._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditHokan._StrVal = "";
            this.EditHokan._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditHokan._UseAddBtn1 = false;
            this.EditHokan._UseAddBtn2 = false;
            this.EditHokan._UseSearchBtn = false;
            this.EditHokan.BackColor = System.Drawing.SystemColors.Control;
            this.EditHokan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditHokan.Location = new System.Drawing.Point(21, 100);
            this.EditHokan.Name = "EditHokan";
            this.EditHokan.Size = new System.Drawing.Size(273, 21);
            this.EditHokan.TabIndex = 4;
            // 
            // EditHokanName
            // 
            this.EditHokanName._BackColor = System.Drawing.Color.White;
            this.EditHokanName._BxLeft = 150;
            this.EditHokanName._Caption = AlneNix.MessageTranslator.TransMsg(3313);
            this.EditHokanName._DataField = null;
            this.EditHokanName._DspOrder = 0;
            this.EditHokanName._FieldType = AppGlobals.TFieldType.ftString;
            this.EditHokanName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditHokanName._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditHokanName._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditHokanName._MaxLen = 0;
            this.EditHokanName._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditHokanName._OrgBxWidth = 123;
            this.EditHokanName._OrgReadOnly = false;
            this.EditHokanName._PullDownList = "";
            this.EditHokanName._ReadOnly = false;
            this.EditHokanName._RowCount = 0;
            this.EditHokanName._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditHokanName._StrVal = "";
            this.EditHokanName._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditHokanName._UseAddBtn1 = false;
            this.EditHokanName._UseAddBtn2 = false;
            this.EditHokanName._UseSearchBtn = false;
            this.EditHokanName.BackColor = System.Drawing.SystemColors.Control;
            this.EditHokanName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditHokanName.Location = new System.Drawing.Point(21, 128);
            this.EditHokanName.Name = "EditHokanName";
            this.EditHokanName.Size = new System.Drawing.Size(273, 21);
            this.EditHokanName.TabIndex = 5;
            // 
            // EditDaitaiCode
            // 
            this.EditDaitaiCode._BackColor = System.Drawing.Color.White;
            this.EditDaitaiCode._BxLeft = 150;
            this.EditDaitaiCode._Caption = AlneNix.MessageTranslator.TransMsg(46171);
            this.EditDaitaiCode._DataField = null;
            this.EditDaitaiCode._DspOrder = 0;
            this.EditDaitaiCode._FieldType = AppGlobals.TFieldType.ftString;
            this.EditDaitaiCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDaitaiCode._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditDaitaiCode._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDaitaiCode._MaxLen = 0;
            this.EditDaitaiCode._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDaitaiCode._OrgBxWidth = 123;
            this.EditDaitaiCode._OrgReadOnly = false;
            this.EditDaitaiCode._PullDownList = "";
            this.EditDaitaiCode._ReadOnly = false;
            this.EditDaitaiCode._RowCount = 0;
            this.EditDaitaiCode._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditDaitaiCode._StrVal = "";
            this.EditDaitaiCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditDaitaiCode._UseAddBtn1 = false;
            this.EditDaitaiCode._UseAddBtn2 = false;
            this.EditDaitaiCode._UseSearchBtn = false;
            this.EditDaitaiCode.BackColor = System.Drawing.SystemColors.Control;
            this.EditDaitaiCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDaitaiCode.Location = new System.Drawing.Point(21, 18);
            this.EditDaitaiCode.Name = "EditDaitaiCode";
            this.EditDaitaiCode.Size = new System.Drawing.Size(273, 21);
            this.EditDaitaiCode.TabIndex = 1;
            // 
            // CBxDaitai
            // 
            this.CBxDaitai._PropertyName = "";
            this.CBxDaitai._Text = AlneNix.MessageTranslator.TransMsg(46714);
            this.CBxDaitai._UseSSBinding = false;
            this.CBxDaitai.AutoSize = true;
            this.CBxDaitai.Checked = true;
            this.CBxDaitai.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CBxDaitai.Location = new System.Drawing.Point(24, 166);
            this.CBxDaitai.Name = "CBxDaitai";
            this.CBxDaitai.Size = new System.Drawing.Size(207, 16);
            this.CBxDaitai.TabIndex = 6;
            this.CBxDaitai.Text = AlneNix.MessageTranslator.TransMsg(46714);
            this.CBxDaitai.UseVisualStyleBackColor = true;
            // 
            // EditDaitaiKVol
            // 
            this.EditDaitaiKVol._BackColor = System.Drawing.Color.White;
            this.EditDaitaiKVol._BxLeft = 150;
            this.EditDaitaiKVol._Caption = AlneNix.MessageTranslator.TransMsg(46715);
            this.EditDaitaiKVol._DataField = null;
            this.EditDaitaiKVol._DspOrder = 0;
            this.EditDaitaiKVol._FieldType = AppGlobals.TFieldType.ftDecimal;
            this.EditDaitaiKVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDaitaiKVol._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditDaitaiKVol._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDaitaiKVol._MaxLen = 0;
            this.EditDaitaiKVol._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDaitaiKVol._OrgBxWidth = 123;
            this.EditDaitaiKVol._OrgReadOnly = false;
            this.EditDaitaiKVol._PullDownList = "";
            this.EditDaitaiKVol._ReadOnly = false;
            this.EditDaitaiKVol._RowCount = 0;
            this.EditDaitaiKVol._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditDaitaiKVol._StrVal = "";
            this.EditDaitaiKVol._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditDaitaiKVol._UseAddBtn1 = false;
            this.EditDaitaiKVol._UseAddBtn2 = false;
            this.EditDaitaiKVol._UseSearchBtn = false;
            this.EditDaitaiKVol.BackColor = System.Drawing.SystemColors.Control;
            this.EditDaitaiKVol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDaitaiKVol.Location = new System.Drawing.Point(21, 73);
            this.EditDaitaiKVol.Name = "EditDaitaiKVol";
            this.EditDaitaiKVol.Size = new System.Drawing.Size(273, 21);
            this.EditDaitaiKVol.TabIndex = 3;
            // 
            // EditDaitaiName
            // 
            this.EditDaitaiName._BackColor = System.Drawing.Color.White;
            this.EditDaitaiName._BxLeft = 150;
            this.EditDaitaiName._Caption = AlneNix.MessageTranslator.TransMsg(1740);
            this.EditDaitaiName._DataField = null;
            this.EditDaitaiName._DspOrder = 0;
            this.EditDaitaiName._FieldType = AppGlobals.TFieldType.ftString;
            this.EditDaitaiName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDaitaiName._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditDaitaiName._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDaitaiName._MaxLen = 0;
            this.EditDaitaiName._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditDaitaiName._OrgBxWidth = 123;
            this.EditDaitaiName._OrgReadOnly = false;
            this.EditDaitaiName._PullDownList = "";
            this.EditDaitaiName._ReadOnly = false;
            this.EditDaitaiName._RowCount = 0;
            this.EditDaitaiName._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditDaitaiName._StrVal = "";
            this.EditDaitaiName._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditDaitaiName._UseAddBtn1 = false;
            this.EditDaitaiName._UseAddBtn2 = false;
            this.EditDaitaiName._UseSearchBtn = false;
            this.EditDaitaiName.BackColor = System.Drawing.SystemColors.Control;
            this.EditDaitaiName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditDaitaiName.Location = new System.Drawing.Point(21, 46);
            this.EditDaitaiName.Name = "EditDaitaiName";
            this.EditDaitaiName.Size = new System.Drawing.Size(273, 21);
            this.EditDaitaiName.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.EditOrgCode);
            this.panel1.Controls.Add(this.EditOrgKVol);
            this.panel1.Controls.Add(this.EditOrgName);
            this.panel1.Controls.Add(this.EditOrgKEda);
            this.panel1.Location = new System.Drawing.Point(3, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(324, 135);
            this.panel1.TabIndex = 10;
            // 
            // EditOrgCode
            // 
            this.EditOrgCode._BackColor = System.Drawing.Color.White;
            this.EditOrgCode._BxLeft = 150;
            this.EditOrgCode._Caption = AlneNix.MessageTranslator.TransMsg(1739);
            this.EditOrgCode._DataField = null;
            this.EditOrgCode._DspOrder = 0;
            this.EditOrgCode._FieldType = AppGlobals.TFieldType.ftString;
            this.EditOrgCode._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgCode._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditOrgCode._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgCode._MaxLen = 0;
            this.EditOrgCode._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgCode._OrgBxWidth = 123;
            this.EditOrgCode._OrgReadOnly = false;
            this.EditOrgCode._PullDownList = "";
            this.EditOrgCode._ReadOnly = false;
            this.EditOrgCode._RowCount = 0;
            this.EditOrgCode._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditOrgCode._StrVal = "";
            this.EditOrgCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditOrgCode._UseAddBtn1 = false;
            this.EditOrgCode._UseAddBtn2 = false;
            this.EditOrgCode._UseSearchBtn = false;
            this.EditOrgCode.BackColor = System.Drawing.SystemColors.Control;
            this.EditOrgCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgCode.Location = new System.Drawing.Point(21, 15);
            this.EditOrgCode.Name = "EditOrgCode";
            this.EditOrgCode.Size = new System.Drawing.Size(273, 21);
            this.EditOrgCode.TabIndex = 7;
            // 
            // EditOrgKVol
            // 
            this.EditOrgKVol._BackColor = System.Drawing.Color.White;
            this.EditOrgKVol._BxLeft = 150;
            this.EditOrgKVol._Caption = AlneNix.MessageTranslator.TransMsg(3227);
            this.EditOrgKVol._DataField = null;
            this.EditOrgKVol._DspOrder = 0;
            this.EditOrgKVol._FieldType = AppGlobals.TFieldType.ftDecimal;
            this.EditOrgKVol._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgKVol._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditOrgKVol._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgKVol._MaxLen = 0;
            this.EditOrgKVol._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgKVol._OrgBxWidth = 123;
            this.EditOrgKVol._OrgReadOnly = false;
            this.EditOrgKVol._PullDownList = "";
            this.EditOrgKVol._ReadOnly = false;
            this.EditOrgKVol._RowCount = 0;
            this.EditOrgKVol._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditOrgKVol._StrVal = "";
            this.EditOrgKVol._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditOrgKVol._UseAddBtn1 = false;
            this.EditOrgKVol._UseAddBtn2 = false;
            this.EditOrgKVol._UseSearchBtn = false;
            this.EditOrgKVol.BackColor = System.Drawing.SystemColors.Control;
            this.EditOrgKVol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgKVol.Location = new System.Drawing.Point(21, 96);
            this.EditOrgKVol.Name = "EditOrgKVol";
            this.EditOrgKVol.Size = new System.Drawing.Size(273, 21);
            this.EditOrgKVol.TabIndex = 10;
            // 
            // EditOrgName
            // 
            this.EditOrgName._BackColor = System.Drawing.Color.White;
            this.EditOrgName._BxLeft = 150;
            this.EditOrgName._Caption = AlneNix.MessageTranslator.TransMsg(1740);
            this.EditOrgName._DataField = null;
            this.EditOrgName._DspOrder = 0;
            this.EditOrgName._FieldType = AppGlobals.TFieldType.ftString;
            this.EditOrgName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgName._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditOrgName._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgName._MaxLen = 0;
            this.EditOrgName._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgName._OrgBxWidth = 123;
            this.EditOrgName._OrgReadOnly = false;
            this.EditOrgName._PullDownList = "";
            this.EditOrgName._ReadOnly = false;
            this.EditOrgName._RowCount = 0;
            this.EditOrgName._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditOrgName._StrVal = "";
            this.EditOrgName._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditOrgName._UseAddBtn1 = false;
            this.EditOrgName._UseAddBtn2 = false;
            this.EditOrgName._UseSearchBtn = false;
            this.EditOrgName.BackColor = System.Drawing.SystemColors.Control;
            this.EditOrgName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgName.Location = new System.Drawing.Point(21, 42);
            this.EditOrgName.Name = "EditOrgName";
            this.EditOrgName.Size = new System.Drawing.Size(273, 21);
            this.EditOrgName.TabIndex = 8;
            // 
            // EditOrgKEda
            // 
            this.EditOrgKEda._BackColor = System.Drawing.Color.White;
            this.EditOrgKEda._BxLeft = 150;
            this.EditOrgKEda._Caption = AlneNix.MessageTranslator.TransMsg(46716);
            this.EditOrgKEda._DataField = null;
            this.EditOrgKEda._DspOrder = 0;
            this.EditOrgKEda._FieldType = AppGlobals.TFieldType.ftInteger;
            this.EditOrgKEda._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgKEda._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditOrgKEda._Max = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgKEda._MaxLen = 0;
            this.EditOrgKEda._Min = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditOrgKEda._OrgBxWidth = 123;
            this.EditOrgKEda._OrgReadOnly = false;
            this.EditOrgKEda._PullDownList = "";
            this.EditOrgKEda._ReadOnly = false;
            this.EditOrgKEda._RowCount = 0;
            this.EditOrgKEda._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
            this.EditOrgKEda._StrVal = "";
            this.EditOrgKEda._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditOrgKEda._UseAddBtn1 = false;
            this.EditOrgKEda._UseAddBtn2 = false;
            this.EditOrgKEda._UseSearchBtn = false;
            this.EditOrgKEda.BackColor = System.Drawing.SystemColors.Control;
            this.EditOrgKEda.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditOrgKEda.Location = new System.Drawing.Point(21, 69);
            this.EditOrgKEda.Name = "EditOrgKEda";
            this.EditOrgKEda.Size = new System.Drawing.Size(273, 21);
            this.EditOrgKEda.TabIndex = 9;
            // 
            // ReplacementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1344, 728);
            this.Controls.Add(this.DPnlDaitai);
            this.Name = "PChng";
            this.Text = "PChng";
            this.Load += new System.EventHandler(this.ReplacementForm_Load);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.PnlShadow00, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlDaitai, 0);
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
            this.BarDaitai.ResumeLayout(false);
            this.BarDaitai.PerformLayout();
            this.DPnlDaitai.ResumeLayout(false);
            this.DPnlDaitai.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

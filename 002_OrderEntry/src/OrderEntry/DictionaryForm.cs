/*
 * Lets users edit dictionary texts by keeping per-language override rows beside the base rows in
 * AlneNix.AppStartup.DictTbl, and lets them filter and refresh the list. The constructor turns off
 * every panel except the main grid before InitializeComponent runs, and Each_Load opens the TXTVAL
 * column for editing. On save, EachCheckUpdateRecord writes the override itself and tells the base
 * class to skip its own save. The toolbar toggles feed MakeFilter. SetOrgBtnsChecked records the
 * language checks as they were before a click so ReSetBtnsChecked can put them back, and
 * MentBtnsChecked clears them when the base all or do buttons are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace OrderEntry
{
  /// <summary>
  /// TDict
  /// </summary>
  public class DictionaryForm : DataEntryForm
  {
    /// <summary>
    /// Bj both looks up an existing override, keeping its TXTVAL for the later comparison, and
    /// inserts a new override row.
    /// </summary>
    AlneNix.DictionaryDataAccess Bj = new AlneNix.DictionaryDataAccess();

    private System.ComponentModel.IContainer components = null;
    private StatefulToolStrip BarLng;
    private MacroButton BtnEng;
    private MacroButton BtnChn;
    private MacroButton BtnTrd;
    private MacroButton BtnVtn;
    private StatefulToolStrip BarChng;
    private MacroButton BtnChng;
    private MacroButton BtnUser;
    private MacroButton BtnHanei;

    public static Type FormType = typeof(DictionaryForm);

    /// <summary>
    /// Only the main detail grid is enabled, and the settings are made before InitializeComponent
    /// builds the layout.
    /// </summary>
    public DictionaryForm()
    {
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = false;
      FrmCnt.UseTabCnt = false;
      FrmCnt.UseLeftPanel = false;
      FrmCnt.UseSubMei = false;
      FrmCnt.UseRightPanel = false;
      FrmCnt.UseNaviPanel = false;
      FrmCnt.UseTreeView = false;
      FrmCnt.UseBtnSelectRecord = false;
      FrmCnt.UseBarMaster = false;
      FrmCnt.UseRenkeiBtn = false;
      FrmCnt.UseUserNote = false;
      InitializeComponent();
      // Lib and FrmLib point to the same DictionaryFormLib, so the base class and this form share
      // one instance.
      Lib = FrmLib = new DictionaryFormLib();
    }
    public DictionaryFormLib FrmLib;
    public static DictionaryForm Frm;

    public override void Each_Load(object sender, EventArgs e)
    {
      // The grid and its detail are opened for writing, and TXTVAL is the column made editable.
      MainDh.ReadOnlyGrid = false;
      MainDh.ReadOnlyMei = false;
      MainDh.SetReadOnlyAndColor("TXTVAL", false);
      BarGazou.Visible = false;


      // The copy, add and delete navigation buttons are removed, so entries are only edited; an
      // override row is inserted or deleted only through saving.
      MainDh.DelNaviButton(new MacroButton[]{
         MainDh.nvCopy, MainDh.nvAdd, MainDh.nvDel
      });
    }

    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode)
    {
      //レコードの存在を確認し結果により処理を分ける
      string where1 = " where LNG=" + SqlHelper.MojiIns(Dh.Database.Lng + "U") + " and DID=" + Dh.Database.DetailId;
      // The user's override row sits beside the base row under the language code with "U"
      // appended, so "ENG" is overridden by "ENGU"; its existence decides between update/delete
      // and insert.
      bool bR = Bj.GetSQL("select TXTVAL from " + AlneNix.AppStartup.DictTbl  + where1);
      if (bR)
      {   //入力テキストが空白なら削除
        SqlHelper.SetNoLockCheck();
        // A blank entry removes the override, so the base translation applies again.
        if (AlneNix.TextExtensions.isNull(Dh.Database.TxtVal))
        {
          SqlHelper.ExeSQL("delete from " + AlneNix.AppStartup.DictTbl + where1);
        }
        else if (Dh.Database.TxtVal != Bj.TxtVal)
        {
          // This update runs only when the entered text differs from the TXTVAL that GetSQL just
          // read into Bj, so saving an unchanged entry writes nothing.
          SqlHelper.ExeSQL(
            "update " + AlneNix.AppStartup.DictTbl + " set TXTVAL=" + SqlHelper.MojiIns(Dh.Database.TxtVal) + SqlHelper.SetInputDate() + where1);
        }
        // Clears the lock hint set by SetNoLockCheck so later statements run without it.
        SqlHelper.UnderLockWith = "";
      }
      //それ以外は insert
      else
      {
        // A new row is built under the same key the where clause used, the language plus "U" with
        // the same DID; for example, an ENG entry is stored as ENGU.
        AlneNix.TDictRc iRc = new AlneNix.TDictRc();
        iRc.Lng = Dh.Database.Lng + "U";
        iRc.DID = Dh.Database.DetailId;
        iRc.TxtVal = Dh.Database.TxtVal;
        Bj.Insert(iRc);
      }

      // Every write above is already done directly, so Skip stops the base class from saving the
      // record again.
      koushinMode = AlneNix.AppGlobals.TKoushinMode.Skip;
    }


    /// <summary>
    /// データ取得条件を作成 引き数で渡されるDataHouseControlに対応するクエリを返す
    /// </summary>
    public override string MakeFilter(DataHouseControl Dh)
    {
      // Checked language buttons are ORed together, and the changed and user-edited filters are
      // ANDed onto that group; with nothing checked the base filter is returned alone.
      string sWhere = "";
      // Example: with English and Vietnamese checked, sWhere starts as the ENG test and PlusOr
      // joins the VTN test to it. If BtnUser is also checked, that pair is bracketed and ANDed
      // with du.TXTVAL is not null, and the result is then wrapped once more.
      if (BtnEng.Checked)
      {
        sWhere = " do.LNG=" + SqlHelper.MojiIns("ENG");
      }
      if ( BtnChn.Checked)
      {
        sWhere = SqlHelper.PlusOr(sWhere) + " do.LNG=" + SqlHelper.MojiIns("CHN");
      }
      if ( BtnTrd.Checked)
      {
        sWhere = SqlHelper.PlusOr(sWhere) + " do.LNG=" + SqlHelper.MojiIns("CTR");
      }
      if (BtnVtn.Checked)
      {
        sWhere = SqlHelper.PlusOr(sWhere) + " do.LNG=" + SqlHelper.MojiIns("VTN");
      }
      if (BtnChng.Checked)
      {
        // The OR group is bracketed first, so the AND applies to the whole language group rather
        // than only its last term.
        sWhere = SqlHelper.BetweenAnd(SqlHelper.SetKakko(sWhere), SqlHelper.IsNotNull(" do.CHNG"));
      }
      if (BtnUser.Checked)
      {
        sWhere = SqlHelper.BetweenAnd(SqlHelper.SetKakko(sWhere), " du.TXTVAL is not null");
      }
      if (AlneNix.TextExtensions.isNotNull(sWhere))
      {
        // The whole combined condition is bracketed before it is ANDed with the base filter.
        sWhere = "(" + sWhere + ")";
      }

      // These conditions come first, and the base class filter is joined after them.
      return SqlHelper.BetweenAnd(sWhere, base.MakeFilter(Dh));
    }


    /// <summary>
    /// チェックボタンのフィルターを設定
    /// </summary>
    void OnBtnClick(object sender, EventArgs e)
    {
      // By default there is no button, the state is unchecked and no click is recorded.
      MacroButton cBtn = null;
      bool sc = false;
      bool oc = false;
      // A sender that is not a MacroButton is passed on as null with OnClick false.
      if (sender is MacroButton)
      {
        cBtn = (MacroButton)sender;
        sc = cBtn.Checked;
        oc = true;
      }
      MentBtnsChecked(cBtn, sc, oc);
      Redisplay(0);
    }

    /// <summary>
    /// These hold the check states of the four language buttons from before the latest click.
    /// SetOrgBtnsChecked writes them and ReSetBtnsChecked reads them back; BtnChng and BtnUser are
    /// not kept here.
    /// </summary>
    public bool OrgBtnEngChecked;
    public bool OrgBtnChnChecked;
    public bool OrgBtnTrdChecked;
    public bool OrgBtnVtnChecked;


    /// <summary>
    /// ボタンのチェックを逃がしておく
    /// </summary>
    public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
    {
      base.SetOrgBtnsChecked(dh,btn, OnClick);

      //コントロール自身のチェック反転を戻す
      if (OnClick && btn is MacroButton)
      {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }

      // Example: BtnEng was off and CheckOnClick has just turned it on. The first flip turns it
      // off, false is stored here, and the second flip turns it on again, so the stored values are
      // the pre-click states while the button keeps its new state.
      OrgBtnEngChecked = BtnEng.Checked;
      OrgBtnChnChecked = BtnChn.Checked;
      OrgBtnTrdChecked = BtnTrd.Checked;
      OrgBtnVtnChecked = BtnVtn.Checked;

      //コントロール自身のチェック反転を戻す
      if (OnClick && btn is MacroButton)
      {
        ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
      }
    }
    /// <summary>
    /// ボタンのチェックを戻す
    /// </summary>
    public override void ReSetBtnsChecked()
    {
      base.ReSetBtnsChecked();
      BtnEng.Checked = OrgBtnEngChecked;
      BtnChn.Checked = OrgBtnChnChecked;
      BtnTrd.Checked = OrgBtnTrdChecked;
      BtnVtn.Checked = OrgBtnVtnChecked;
    }

    /// <summary>
    /// ボタンのチェック状態を反映
    /// </summary>
    public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
    {
      // A null MyDh falls back to ActiveDh.
      DataHouseControl Dh = AlneNix.TextExtensions.isNull(MyDh) ? ActiveDh : MyDh;

      base.MentBtnsChecked(obj, SelectChecked, OnClick, Dh);

      //スイッチONの有るなし
      MacroButton btn = null;
      if (obj is MacroButton) btn = (MacroButton)obj;

      bool LinkSQL = false;
      // A string argument containing LinkSQL also clears the language checks.
      if (obj is string && UiMessages.ConvS(obj, false).Contains("LinkSQL")) LinkSQL = true;

      //フィルタチェックボタンが押された場合は全チェックをオフ
      if (((object)btn == (object)Dh.BtnAll || (object)btn == (object)Dh.BtnDo) || LinkSQL)
      {
        // Only the language buttons are cleared; BtnChng and BtnUser keep their checks.
        BtnEng.Checked = false;
        BtnChn.Checked = false;
        BtnTrd.Checked = false;
        BtnVtn.Checked = false;
      }
    }

    /// <summary>
    /// 翻訳リフレッシュ
    /// </summary>
    private void BtnHanei_Click(object sender, EventArgs e)
    {
      // Nothing changes if the confirmation is declined.
      if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(35198))) return;
      // The grid is emptied before the language is reloaded and then read again, so its rows show
      // the refreshed texts.
      MainDh.GetNoRecord();
      // The current language is kept so that SetLang reloads the same language.
      string rL = AlneNix.MessageTranslator.ReadLanguage;
      AlneNix.MessageTranslator.ReadLanguage = "notread"; //再読込を強制する(Langが同じだと読み込みしないため)
      AlneNix.MessageTranslator.SetLang(rL);
      MainDh.GetAllData();
    }

    /// <summary>
    /// Designer components are released before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds two toolbars in PnlHeader. The four language toggles and the changed and user toggles
    /// all use CheckOnClick and share OnBtnClick, while BtnHanei is a plain button with its own
    /// handler. Button texts come from MessageTranslator when the form is built.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryForm));
      this.BarLng = new StatefulToolStrip();
      this.BtnEng = new MacroButton();
      this.BtnChn = new MacroButton();
      this.BtnTrd = new MacroButton();
      this.BtnVtn = new MacroButton();
      this.BarChng = new StatefulToolStrip();
      this.BtnChng = new MacroButton();
      this.BtnUser = new MacroButton();
      this.BtnHanei = new MacroButton();
      this.DPanelSQL.SuspendLayout();
      this.PnlHeader.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.SplitBase.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.BarLng.SuspendLayout();
      this.BarChng.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.BarChng);
      this.PnlHeader.Controls.Add(this.BarLng);
      this.PnlHeader.Controls.SetChildIndex(this.BarLng, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BarChng, 0);
      // 
      // DPnlTrans
      // 
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      // 
      // BatchPanel
      // 
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // BarLng
      // 
      this.BarLng._AllUpOnClosing = false;
      this.BarLng.Dock = System.Windows.Forms.DockStyle.None;
      this.BarLng.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnEng,
            this.BtnChn,
            this.BtnTrd,
            this.BtnVtn});
      this.BarLng.Location = new System.Drawing.Point(645, 2);
      this.BarLng.Name = "BarLng";
      this.BarLng.Size = new System.Drawing.Size(280, 25);
      this.BarLng.TabIndex = 21;
      this.BarLng.Text = "BarLng";
      // 
      // BtnEng
      // 
      this.BtnEng.CheckOnClick = true;
      this.BtnEng.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnEng.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnEng.Image = ((System.Drawing.Image)(resources.GetObject("BtnEng.Image")));
      this.BtnEng.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnEng.Name = "BtnEng";
      this.BtnEng.Size = new System.Drawing.Size(33, 22);
      this.BtnEng.Text = AlneNix.MessageTranslator.TransMsg(35199);
      this.BtnEng.Click += new System.EventHandler(this.OnBtnClick);
      // 
      // BtnChn
      // 
      this.BtnChn.CheckOnClick = true;
      this.BtnChn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnChn.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnChn.Image = ((System.Drawing.Image)(resources.GetObject("BtnChn.Image")));
      this.BtnChn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnChn.Name = "BtnChn";
      this.BtnChn.Size = new System.Drawing.Size(89, 22);
      this.BtnChn.Text = AlneNix.MessageTranslator.TransMsg(35200);
      this.BtnChn.Click += new System.EventHandler(this.OnBtnClick);
      // 
      // BtnTrd
      // 
      this.BtnTrd.CheckOnClick = true;
      this.BtnTrd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnTrd.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnTrd.Image = ((System.Drawing.Image)(resources.GetObject("BtnTrd.Image")));
      this.BtnTrd.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnTrd.Name = "BtnTrd";
      this.BtnTrd.Size = new System.Drawing.Size(89, 22);
      this.BtnTrd.Text = AlneNix.MessageTranslator.TransMsg(35201);
      this.BtnTrd.Click += new System.EventHandler(this.OnBtnClick);
      // 
      // BtnVtn
      // 
      this.BtnVtn.CheckOnClick = true;
      this.BtnVtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnVtn.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnVtn.Image = ((System.Drawing.Image)(resources.GetObject("BtnVtn.Image")));
      this.BtnVtn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnVtn.Name = "BtnVtn";
      this.BtnVtn.Size = new System.Drawing.Size(59, 22);
      this.BtnVtn.Text = AlneNix.MessageTranslator.TransMsg(35202);
      this.BtnVtn.Click += new System.EventHandler(this.OnBtnClick);
      // 
      // BarChng
      // 
      this.BarChng._AllUpOnClosing = false;
      this.BarChng.Dock = System.Windows.Forms.DockStyle.None;
      this.BarChng.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnChng,
            this.BtnUser,
            this.BtnHanei});
      this.BarChng.Location = new System.Drawing.Point(1000, 2);
      this.BarChng.Name = "BarChng";
      this.BarChng.Size = new System.Drawing.Size(197, 25);
      this.BarChng.TabIndex = 20;
      this.BarChng.Text = "tBar1";
      // 
      // BtnChng
      // 
      this.BtnChng.CheckOnClick = true;
      this.BtnChng.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnChng.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnChng.Image = ((System.Drawing.Image)(resources.GetObject("BtnChng.Image")));
      this.BtnChng.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnChng.Name = "BtnChng";
      this.BtnChng.Size = new System.Drawing.Size(51, 22);
      this.BtnChng.Text = AlneNix.MessageTranslator.TransMsg(35203);
      this.BtnChng.Click += new System.EventHandler(this.OnBtnClick);
      // 
      // BtnUser
      // 
      this.BtnUser.CheckOnClick = true;
      this.BtnUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnUser.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnUser.Image = ((System.Drawing.Image)(resources.GetObject("BtnUser.Image")));
      this.BtnUser.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnUser.Name = "BtnUser";
      this.BtnUser.Size = new System.Drawing.Size(91, 22);
      this.BtnUser.Text = AlneNix.MessageTranslator.TransMsg(35204);
      this.BtnUser.Click += new System.EventHandler(this.OnBtnClick);
      // 
      // BtnHanei
      // 
      this.BtnHanei.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnHanei.ForeColor = System.Drawing.SystemColors.ControlText;
      this.BtnHanei.Image = ((System.Drawing.Image)(resources.GetObject("BtnHanei.Image")));
      this.BtnHanei.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnHanei.Name = "BtnHanei";
      this.BtnHanei.Size = new System.Drawing.Size(45, 22);
      this.BtnHanei.Text = AlneNix.MessageTranslator.TransMsg(35205);
      this.BtnHanei.ToolTipText = AlneNix.MessageTranslator.TransMsg(43648);
      this.BtnHanei.Click += new System.EventHandler(this.BtnHanei_Click);
      // 
      // DictionaryForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1276, 640);
      this.Name = "TDict";
      this.Text = "TDict";
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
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
      this.SplitBase.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.BarLng.ResumeLayout(false);
      this.BarLng.PerformLayout();
      this.BarChng.ResumeLayout(false);
      this.BarChng.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

  }

  /// <summary>
  /// This class holds no members of its own; the form's constructor assigns one instance to both
  /// Lib and FrmLib.
  /// </summary>
  public class DictionaryFormLib : SharedServices
  {
    public DictionaryFormLib()
    {
    }
  }
}

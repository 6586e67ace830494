/*
 * Runs the edit-button workflow of the project master form: adding a record, cancelling,
 * registering, adding conditions to the grid SQL, and filling the branch-change panels. Adding
 * snapshots the navigation record, starts add mode on MainDh, derives the branch values through
 * OldProjRc and MainData, and stores the result in OrgRc, which cancel reads back. The
 * bottom-right cancel and register buttons reach the same handlers as the toolbar buttons only for
 * MainDh. SetBtnAndSkipFlg(true) is set on add and reset to false by cancel and register.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;


namespace OrderEntry {
  ///<summary>案件名称マスタ</summary>
  public partial class ProjectEditForm : DataEntryForm {

    /// <summary>【製番追加】ボタン</summary>
    public override void On_BtnAdd_Click(object sender, System.EventArgs e) {
      // Any exception in the add sequence is reported and then undone by calling
      // On_BtnCancel_Click, which leaves add mode.
      try {
        TProjRc TsutyProjData;
        // This new instance is replaced below, so only the navigation record's value is used.
        TsutyProjData = new TProjRc();
        // BtnV is clicked to show the grid when it is unchecked, when the splitter sits at 0, or
        // when no Seiban is selected in the navigation.
        if (!BarNaviPnl.BtnV.Checked || BasePnlCenter.SplitterDistance == 0 || TextExtensions.isNull(ProjNaviData.Seiban)) {
          //製番ナビ(のうち製番一覧)がたたまれている or ナビで何も選択していない時
          ClickInvoker.Click(BarNaviPnl.BtnV); //グリッドを表示(ナビパネルをたたむ・非表示に)
        }

        // The snapshot is taken before add mode starts, so the viewed record's values can still be
        // fed into OldProjRc below.
        TsutyProjData = ProjNaviData.All; //(今選択中の)現在の枝番のデータをバックアップ
        // The add always runs on MainDh, so the main tab is selected when another data house is
        // active.
        if (ActiveDh != MainDh) TabCntMain.SelectedTab=TabMain;

        // A non-null sender is a real click and passes BtnAdd00; an import passes null.
        if (TextExtensions.isNotNull(sender)) MainDh.On_nvAdd_Click(BtnAdd00,null); //追加ボタンのクリック
        else MainDh.On_nvAdd_Click(null, null); //インポート時も

        MasterChecker.Clear();

        // OldProjRc survives repeated adds only while the same Seiban stays selected. Example: it
        // holds seiban A and the snapshot is B, so it is cleared here and then replaced by B's
        // snapshot on the next line.
        if (OldProjRc.Seiban != TsutyProjData.Seiban) OldProjRc.Clear(); //別製番へのコピー時、OldProjRcをクリア

        if (TextExtensions.isNull(OldProjRc.Seiban)) OldProjRc = TsutyProjData; //製番構成を初めて編集した時は今見ているレコードを設定

        // With a Seiban in the snapshot, NextEda takes the snapshot's JEda and JobBranch comes
        // from GetMaxJEda1 on its Seiban/BEda. Without one, both fall back to OldProjRc's own
        // values.
        if (TextExtensions.isNotNull(TsutyProjData.Seiban)) {
          OldProjRc.NextEda = TsutyProjData.JEda; //追加した枝を本線とする
          MainData.JobBranch = SqlHelper.GetMaxJEda1(TsutyProjData.Seiban, TsutyProjData.BEda);
        } else { //追加の場合でもOldProjRcが設定済みならそのまま使用
          OldProjRc.NextEda = OldProjRc.JEda; //追加した枝を本線とする
          MainData.JobBranch = SqlHelper.GetMaxJEda1(OldProjRc.Seiban, OldProjRc.BEda);
        }
        // A zero NextEda becomes 1. Example: a fresh seiban with JEda 0 ends with NextEda 1.
        if (OldProjRc.NextEda == 0)//'製番新規追加時は0が入っている--製番DB作成でエラー発生
          OldProjRc.NextEda = 1;

        //自動枝番そのままでは必要な値(工場、工場X)が設定できないので(いまのところ前回)追加データより取得して必要な値を代入
        SetProjData(ref MainData, OldProjRc);
        // Cancel later reads OrgRc's NextEda, Seiban, BEda and JEda.
        OrgRc = ProjectTable.GetAll(MainData, false);
        SetBtnAndSkipFlg(true);
        MainDh.MeisaiHyouji();

        // Focus goes to the field named by the EDITFOCUS row for this form's uppercased name in
        // the control table. Without that row it goes to SEIBAN when MainData has no Seiban,
        // otherwise to CODE.
        if (CommonLib.ExistsSQL("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"))) {
          string EditFocusName = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl + " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
          MainDh.MeisaiFocus(EditFocusName);
        } else if (TextExtensions.isNull(MainData.Seiban)) 
          MainDh.MeisaiFocus("SEIBAN");
        else 
          MainDh.MeisaiFocus("CODE");
      }
      catch (Exception ex) {
        AppStartup.Err.Show(MessageTranslator.TransMsg(40856), ex, 0); //'製番追加時のエラーです。\n( )
        On_BtnCancel_Click(null, null); //'追加モードを解除(ボタンを使用可能状態に)
      }
    }//_______________________________________________________

    //--------------------------------------------
    //画面右下のキャンセルボタン
    public override void Dh_Cancel_Click(object sender, System.EventArgs e) {
      // Only a MainDh cancel is redirected to On_BtnCancel_Click; other data houses keep the base
      // behaviour.
      if (GetDh(sender) != MainDh) {
        base.Dh_Cancel_Click(sender, e);
        return;
      }
      On_BtnCancel_Click(sender, e);
    }//_______________________________________________________

    //--------------------------------------------
    ///<summary>【キャンセル】ボタン</summary>
    public override void On_BtnCancel_Click(object sender, System.EventArgs e) {
      // When a newly added row is cancelled and OrgRc.NextEda is 0, the Seib table row for OrgRc's
      // Seiban/BEda is deleted. It is skipped if another Proj row for that SEIBAN/BEDA, compared
      // through NotEqOrNull on JEDA, has RBAN=0 and NEXTEDA=0.
      if (ActiveDh.Database.DbState == DataRowState.Added && OrgRc.NextEda == 0) //指示数の最終行で追加時はキャンセルをdeleteに変更
        SqlHelper.ExeSQL("delete from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(OrgRc.Seiban, OrgRc.BEda) + " and not exists(select SEIBAN from " + AppStartup.ProjTbl + 
                  " where SEIBAN=" + AppStartup.SeibTbl + ".SEIBAN and BEDA=" + AppStartup.SeibTbl + ".BEDA and " + SqlHelper.NotEqOrNull("JEDA", OrgRc.JEda.ToString()) + 
                  " and RBAN=0 and NEXTEDA=0)");

      // The data-house cancel runs after that delete, and the button flags and MasterChecker are
      // reset after it.
      ActiveDh.On_nvCancel_Click(sender, e);
      SetBtnAndSkipFlg(false);
      MasterChecker.Clear();
      // OnRowEnter is replayed for the current cell, except on SubDh or when the grid has no
      // current cell.
      if (ActiveDh != SubDh && ActiveDh.Grid.CurrentCell!=null) OnRowEnter(ActiveDh.Grid, new DataGridViewCellEventArgs(ActiveDh.Grid.CurrentCell.ColumnIndex, ActiveDh.Grid.CurrentCell.RowIndex));
    }//_______________________________________________________

    //--------------------------------------------
    ///<summary>製番メンテ画面右下の登録ボタン</summary>
    public override void Dh_Put_Click(object sender, System.EventArgs e) {
      if (GetDh(sender) != MainDh) {
        base.Dh_Put_Click(sender, e);
        return;
      }
      On_BtnTouroku_Click(sender, e);
    }//_______________________________________________________

    //--------------------------------------------
    ///<summary>【登録】ボタン(製番構成、完成製番、引当後工場は個別にオーバーライド)</summary>
    public override void On_BtnTouroku_Click(object sender, System.EventArgs e) {
      if (ActiveDh.Database.Err_Have) {
        // The return follows the if on the same line, so a pending data error always stops the
        // register, whether or not the user chooses to cancel.
        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou)) ActiveDh.On_nvCancel_Click(null, null); return; //30017'データ保存ができません。 30018'キャンセルしますか
      }

      // Outside text read/write mode, a missing Seib row for this Seiban/BEda shows the seiban and
      // BEda and clicks cancel instead of saving.
      if (!AppGlobals.TextReadWrite && 0 >= SqlHelper.GetInt("select count(SEIBAN) from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(ActiveDh.Database.Seiban, ActiveDh.Database.BEda))) { //製枝番がProjから削除されていないかチェック
        UiMessages.MsgS(MessageTranslator.TransMsg(43005)+"\r\n   "+MessageTranslator.TransMsg(2277)+"="+ActiveDh.Database.Seiban+", "+MessageTranslator.TransMsg(12880)+"="+ActiveDh.Database.BEda.ToString()+
          "\r\n\r\n"+MessageTranslator.TransMsg(43006)); //43005'他で同じ製番を編集して登録しました。' 43006'キャンセルとします'
        ClickInvoker.Click(BtnCancel00);
      } else {

        // In text read/write mode without IsLogicNasiTextRead, ValidatingChkAll fills ErrName, and
        // any name clears the errors and calls Err.Exit. Otherwise a failed base.Validate aborts
        // the register.
        if (AppGlobals.TextReadWrite && !AppGlobals.IsLogicNasiTextRead) {
          string ErrName = "";
          ValidatingChkAll(ActiveDh, ActiveDh.Database, ref ErrName);
          if (TextExtensions.isNotNull(ErrName)) {
            ActiveDh.Database.Err_Clear();
            AppStartup.Err.Exit(ErrName);
          }
        } else { //テキストデータ書込の場合、書込可不要データの場合は画面が見えなくてもValidate独自にエラーチェックを行うように
         if (!base.Validate()) return;
        }

        // The flags are reset before On_nvPut_Click runs.
        SetBtnAndSkipFlg(false);
        ActiveDh.On_nvPut_Click(sender, e);
      }
    }//_______________________________________________________

    public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr) {
      base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
      // The [RBAN] placeholder becomes p.RBAN=0 when RbanFilterCheck is checked and p.RBAN>=0
      // otherwise. A where clause without the placeholder is left unchanged.
      if (TextExtensions.Pos(WhereStr, "[RBAN]", false) >= 0) {
        if (RbanFilterCheck.Checked) WhereStr = WhereStr.Replace("[RBAN]", " p.RBAN=0");
        else WhereStr = WhereStr.Replace("[RBAN]", " p.RBAN>=0");
      }
    }

    public override string MakeFilter(DataHouseControl Dh) {
      string ws = "";
      // For the four project data houses, the status and NEXTEDA conditions use alias p. For SubDh
      // the NEXTEDA condition uses alias t. Both cases join their conditions to the base filter
      // with BetweenAnd.
      if (TextExtensions.In(Dh, MainDh, Proj2Dh, Proj3Dh, Proj4Dh)) {
        if (StatusFilterCheck.Checked) ws = SqlHelper.BetweenAnd(ws, " p.PSTATUS in (7,72,8,82,9,92,-7,-72,-8,-82)");
        if (NextEdaFilterCheck.Checked) ws = SqlHelper.BetweenAnd(ws, " p.NEXTEDA=0");
        return SqlHelper.BetweenAnd(ws, base.MakeFilter(Dh));
      }
      if (Dh == SubDh && SubNextEdaFilterCheck.Checked) ws = SqlHelper.BetweenAnd(ws, " t.NEXTEDA=0");
      return SqlHelper.BetweenAnd(ws, base.MakeFilter(Dh));
    }

    //--------------------------------------------
    //枝次変更の場合に追加をしない空パネルを見やすくするため選択行を解除した時
    //(他画面呼出等でフォーカスが変わった時も)
    private void OnRefreshClick(object sender, System.EventArgs e) {
      // The form is redisplayed with argument 0.
      Redisplay(0);
    }//_______________________________________________________

    //--------------------------------------------
    //枝次変更の新しい値入力パネルの(各)クリアボタン
    private void InitNewRecordFields(object sender, System.EventArgs e) {
      // Each of the three add buttons resets its own panel in the same way. Seiban comes from
      // GetSetLastOrder(18, true), BEda is 0, the branch is 1, volume and date are blank, and the
      // date is made editable with a window background before focus moves to the seiban.
      if (sender == ProjAddButton) { //[新製番作成]ボタン
        EditNewSeiban._StrVal = UiMessages.GetSetLastOrder(18, true);
        EditNewBEda._StrVal = "0";
        EditNewJEda._StrVal = "1";
        EditNewKVol._StrVal = "";
        EditNewNDate._StrVal = "";
        EditNewNDate.EditDbEdt0.ReadOnly = false;
        EditNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
        EditNewSeiban.SetFocus();
      } else if (sender == EdaAddButton) { //[新枝番作成]ボタン
        EdNewSeiban._StrVal = UiMessages.GetSetLastOrder(18, true);
        EdNewBEda._StrVal = "0";
        EdNewNextEda._StrVal = "1";
        EdNewKVol._StrVal = "";
        EdNewNDate._StrVal = "";
        EdNewNDate.EditDbEdt0.ReadOnly = false;
        EdNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
        EdNewSeiban.SetFocus();
      } else
      if (sender == TeikAddButton) { //[新製番作成]ボタン
        EditTeikSeibanNew._StrVal = UiMessages.GetSetLastOrder(18, true);
        EditTeikBEdaNew._StrVal = "0";
        EditTeikProjJEdaNew._StrVal = "1";
        EditTeikKVolNew._StrVal = "";
        EditTeikNDateNew._StrVal = "";
        EditTeikNDateNew.EditDbEdt0.ReadOnly = false;
        EditTeikNDateNew.EditDbEdt0.BackColor = SystemColors.Window;
        EditTeikSeibanNew.SetFocus();
      }
    }//_______________________________________________________

    //--------------------------------------------
    //枝次変更の元になる値に現在選択中のレコードを設定する時
    private void LoadOrgEditFields(object sender, System.EventArgs e) {
      // When SubDh is active the main tab is selected first, and the fields then read from
      // ActiveDh.
      if (ActiveDh == SubDh) TabCntMain.SelectedTab=TabMain;
      EditOrgSeiban._StrVal = ActiveDh.Database.Seiban;
      EditOrgBEda._StrVal = ActiveDh.Database.BEda.ToString();
      EditOrgNDate._StrVal = UiMessages.ShowDateFormat(ActiveDh.Database.NDate);
      EditOrgKVol._StrVal = ActiveDh.Database.KeyVolume.ToString();
      EditOrgJEda._StrVal = ActiveDh.Database.JobBranch.ToString();
    }//_______________________________________________________

    private void LoadTeikEditFields(object sender, System.EventArgs e) {
      // Both branches read from SubDh, and a JobBranch of 0 is shown as 1.
      if (ActiveDh != SubDh) TabCntMain.SelectedTab=TabSub;
      if (sender == TeikNewButton) { //「新製番作成」
        EditTeikPCodeNew._StrVal = SubDh.Database.PCode;
        EditTeikJEdaNew._StrVal = SubDh.Database.JobBranch.ToString();
        if (EditTeikJEdaNew._StrVal == "0") EditTeikJEdaNew._StrVal="1";
      } else if (sender == TeikButton) {
        EditTeikPCode._StrVal = SubDh.Database.PCode;
        EditTeikJEda._StrVal = SubDh.Database.JobBranch.ToString();
        if (EditTeikJEda._StrVal == "0") EditTeikJEda._StrVal="1";
      }
    }//_______________________________________________________

    //--------------------------------------------
    //枝次変更パネルの表示切替(処置は枝次変更と同様)
    private void ShowEditPanel(object sender, System.EventArgs e) {
      // These defaults stay in place when MainData has no Seiban or no Seib row matches its
      // Seiban/BEda.
      string OldSeiban, OldBEda, OldNDate, OldVolSuryo;
      OldSeiban = "";
      OldBEda = "0";
      OldNDate = "";
      OldVolSuryo = "";
      if (TextExtensions.isNull(OldSeiban) && TextExtensions.isNotNull(MainData.Seiban)) {
        SeibanTable Rc = new SeibanTable();
        if (Rc.GetSQL("select * from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(MainData.Seiban, MainData.BEda))) {
          OldSeiban = Rc.Seiban;
          OldBEda = Rc.BEda.ToString();
          OldNDate = Rc.NDate;
          OldNDate = UiMessages.ShowDateFormat(OldNDate);
          OldVolSuryo = Rc.KeyVolume.ToString();
        }
      }
      // If the panel is not visible after Switch, the fields are left as they were.
      EditPanel.Switch();
      if (!EditPanel.Visible) return;
      // The original fields show the Seib row. The new fields copy its BEda and volume, leave the
      // seiban and date blank, and set the branch to 1.
      EditOrgSeiban._StrVal = OldSeiban;
      EditOrgBEda._StrVal = OldBEda;
      EditOrgNDate._StrVal = OldNDate;
      EditOrgKVol._StrVal = OldVolSuryo;
      EditOrgJEda._StrVal = "1";
      EditNewSeiban._StrVal = "";
      EditNewBEda._StrVal = OldBEda;
      EditNewNDate._StrVal = "";
      EditNewNDate.EditDbEdt0.ReadOnly = false;
      EditNewNDate.EditDbEdt0.BackColor = SystemColors.Window;
      EditNewKVol._StrVal = OldVolSuryo;
      EditNewJEda._StrVal = "1";
      // The popup sits one pixel to the left of the original seiban editor.
      SeibanPopup.Left = EditOrgSeiban.EdtiEdCb0.Left - SeibanPopup.Width - 1;
      SeibanPopup.BringToFront();
    }//_______________________________________________________
  }
}

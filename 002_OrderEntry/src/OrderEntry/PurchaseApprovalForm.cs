/*
 * Screen for approving purchase-order slips. It lists slips whose converted amount falls in the
 * approval bands the user ticks, and it writes or clears an approval key, approver and date on the
 * chosen rows. Each_Load works out the user's ceiling Limit from three authority levels, and
 * ApproveDo and ApproveOff compare each row's absolute amount against it; 99999 means no ceiling.
 * MakeFilter builds the list's WHERE clause from settings, the cancel toggle and the band buttons,
 * and each toggle calls Redisplay so that clause is rebuilt. The bulk-recheck button finds
 * approved rows whose key no longer matches their current data, clears them and lets
 * SlipProcessor.AutoApprove reapprove them in one transaction.
 */
using AlneNix;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace OrderEntry {
  ///<summary>発注承認対象選択</summary>
  public class PurchaseApprovalForm : DataEntryForm
  {
    public static PurchaseApprovalForm Instance;
    public ExtendedComponent FrmLib;
    public DataHouseControl ProdDh, MateDh, InfoDh;
    /// <summary>
    /// Created on the first bulk recheck in On_KakuninBtn_Click and reused on later runs.
    /// </summary>
    private AlneNix.SlipProcessor bn;
    /// <summary>
    /// Highest absolute amount this user may approve or unapprove. It stays 0 unless Each_Load
    /// finds an authority. The value 99999 turns off the amount check in ApproveDo and ApproveOff,
    /// and the upper bound of band 3 in MakeFilter.
    /// </summary>
    public int Limit;

    public PurchaseApprovalForm()
    {
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh=false;
      FrmCnt.UseTabCnt=true;
      FrmCnt.UseLeftPanel=false;
      FrmCnt.UseSubMei=false;
      FrmCnt.UseRightPanel=false;
      FrmCnt.UseTreeView=true;

      InitializeComponent();

      // Lib and FrmLib refer to the same ExtendedComponent instance.
      FrmLib=new ExtendedComponent();Lib=FrmLib;

    }
    public override void Each_Load(object sender, System.EventArgs e){if(DesignMode)return;

      // MateDh and InfoDh are extra lists tied to MainDh with indexes 3 and 4, each on its own tab
      // and split panel; SetActiveDh switches to them when their tab is selected.
      SetAllDh(ref MateDh,MainDh, 3,TabMate,true,PnlBaseMate.Panel1, PnlBaseMate.Panel2,PnlBaseMate,true,true,null);
      SetAllDh(ref InfoDh,MainDh, 4,TabInfo,true,PnlBaseInfo.Panel1, PnlBaseInfo.Panel2,PnlBaseInfo,true,true,null);

      // Copy, put, add, delete and cancel are removed from all three navigators, so the lists
      // offer no row editing here.
      MainDh.DelNaviButton(new MacroButton[] { MainDh.nvCopy, MainDh.nvPut,MainDh.nvAdd,MainDh.nvDel,MainDh.nvCancel });
      MateDh.DelNaviButton(new MacroButton[] { MateDh.nvCopy, MateDh.nvPut,MateDh.nvAdd,MateDh.nvDel,MateDh.nvCancel });
      InfoDh.DelNaviButton(new MacroButton[] { InfoDh.nvCopy, InfoDh.nvPut,InfoDh.nvAdd,InfoDh.nvDel,InfoDh.nvCancel });

      //権限チェック
      if(SystemSettings.DSyounin || SystemSettings.DSyouninSikyu || SystemSettings.DSyouninSyanai) {
        //[承認処理]ボタンはアクセス権を持つひとには対象ゆるす
        if(PermissionChecker.MyKengenRW(Fields.fcPApprove))
        {
          TBtnAdmit.Enabled = true;
          TorikesiBtn.Enabled = true;

          //承認権限ごとのチェック
          bool chkAuth3 = PermissionChecker.MyKengenRW(Fields.fcApproveAuthority3);
          bool chkAuth2 = PermissionChecker.MyKengenRW(Fields.fcApproveAuthority2);
          bool chkAuth1 = PermissionChecker.MyKengenRW(Fields.fcApproveAuthority1);

          // Limit starts at 0 and each held authority widens it through UiMessages.Large. Example:
          // authority 3 with DApproveLimit3 = 99999 sets 99999, and the next two steps are
          // skipped. A user holding only authority 1 with DApproveLimit1 = 50000 gets
          // UiMessages.Large(0, 50000).
          if (chkAuth3) {Limit =SystemSettings.DApproveLimit3;}
          if(chkAuth2 && Limit != 99999) {Limit = UiMessages.Large(Limit,SystemSettings.DApproveLimit2);}
          if(chkAuth1 && Limit != 99999) {Limit = UiMessages.Large(Limit,SystemSettings.DApproveLimit1);}

          //ラジオボタンEnableの制御       
          BtnApprover3.Enabled = chkAuth3;
          BtnApprover2.Enabled = chkAuth2;
          BtnApprover1.Enabled = chkAuth1;

          // Returning here keeps both buttons enabled. Users who fall through have the approve
          // button and the band toolbar disabled, and Limit stays 0.
          return;
        }
      }

      //[承認処理]ボタンはアクセス権を持たないひとには対象外
      TBtnAdmit.Enabled = false;
      BarApproveRange.Enabled = false;
    }
    public override void Each_Shown(object sender, System.EventArgs e){

      // The caption follows the cancel toggle: message 680 in cancel mode, 21980 otherwise.
      // On_BtnTorikesi_Clicked keeps it in step after this.
      if(TorikesiBtn.Checked){TBtnAdmit.Text = MessageTranslator.TransMsg(680);}
      else{TBtnAdmit.Text = MessageTranslator.TransMsg(21980);}

      //[承認処理]ボタンはアクセス権を持つひとには対象ゆるす
      if(SystemSettings.DSyounin || SystemSettings.DSyouninSikyu || SystemSettings.DSyouninSyanai) {
        if(PermissionChecker.MyKengenRW(Fields.fcPApprove)) {

          //権限のないボタンのチェックを外す
          if(!PermissionChecker.MyKengenRW(Fields.fcApproveAuthority1)){BtnApprover1.Checked = false;}
          if(!PermissionChecker.MyKengenRW(Fields.fcApproveAuthority2)){BtnApprover2.Checked = false;}
          if(!PermissionChecker.MyKengenRW(Fields.fcApproveAuthority3)){BtnApprover3.Checked = false;}
        }
      }
    }
    //選択中のタブに応じてアクティブな一覧を切り替える
    public override void SetActiveDh()
    {
      base.SetActiveDh();
      if(TabCntMain.SelectedTab == TabMate){ActiveDh = MateDh;ActivePnl = PnlBaseMate;}
      else if(TabCntMain.SelectedTab == TabInfo){ActiveDh = InfoDh;ActivePnl = PnlBaseInfo;}
    }

    public bool GetContAPPROVEMAX(ref decimal APPROVEMIN,ref decimal APPROVEMAX,ref int nHardKey)
    {

      //テーブルデータの検索
      DataRowEditor tb=new DataRowEditor();
      string ss="";
      // All three outputs are zeroed first, so a failed lookup returns false with zeros.
      APPROVEMIN=0;APPROVEMAX=0;nHardKey=0;
      if(tb.GetSQL(ss,false)){

        //テーブルデータの確認
        APPROVEMIN=tb.GetDcm("MINFLOATVAL");//発注承認下限額
        APPROVEMAX=tb.GetDcm("MAXFLOATVAL");//発注承認上限額
        nHardKey=tb.GetInt("MAXINTVAL");
        return true;
      }
      else return false;
    }

    ///<summary>同行に対する承認の付与</summary>
    private void ApproveDo()
    {

      //@5-2 海外仕入のときは（証券発券額×CRATE）にて承認を行うようにする
      decimal code=UiMessages.CalcGaku(ActiveData.HachuuGaku,ActiveData.CRate);
      // The amount starts as the slip's HachuuGaku converted by CRate. When KeyVolume is below
      // WeightVolume, it is instead re-read from the database using WVOL. MakeFilter's amount
      // expression picks its volume the same way.
      if(ActiveData.KeyVolume<ActiveData.WeightVolume)
      {//定価発注分の金額
        // A negative CRATE divides instead of multiplying: CRATE = -100 gives a factor of 0.01.
        // Example: PRICE 10, WVOL 5, DTIME 2, STIME 1, RATE 3, CRATE 1 gives 50 + (2 + 5) × 3 =
        // 71. Zero-price rows with DOFUKUSUU = 5 use STUMIPRICE × WVOL instead.
        code=SqlHelper.GetDcm(" select "+SqlHelper.SQL.Case("",
          new WhenThenPair("h.DOFUKUSUU = 5 and (s.PRICE*s.WVOL)=0", " i.STUMIPRICE*s.WVOL "),
           "((s.PRICE*s.WVOL) +((s.DTIME+s.STIME*WVOL)*v.RATE))*"+SqlHelper.SQL.Case("",new WhenThenPair("s.CRATE<0","(-1/s.CRATE)"),"s.CRATE"))+ActiveDh.FromActStr+" where "
          +SqlHelper.MakePOrderEKStr(ActiveData.POrder,ActiveData.ProcessBranch,ActiveData.BatchNumber,""));
      }

      //絶対値に変換
      code = Math.Abs(code);

      //承認可能額以下＆未承認データであれば承認処理を実施
      if(((TextExtensions.isNull(ActiveData.ApproveKey))&&(code <= Limit))||(Limit == 99999)){

        // When Limit is 99999 the update runs for any amount, even if the row already has a key.
        // Otherwise only unapproved rows with absolute amount ≤ Limit are updated, and others are
        // skipped without a message.
        TSlipRc SvB = ((SlipTable)ActiveData).All;

        //承認処理
        //伝票内容から承認キーを作る
        string Key = UiMessages.EncodeStr(ActiveData.Code + UiMessages.ConvS(ActiveData.Price, false) + UiMessages.ConvS(ActiveData.KeyVolume, false) + ActiveData.NDate + ActiveData.Vendor, 5);
        string Date = SqlHelper.TodayInputDate(false, false).ToString();
        // The key encodes code, price, key volume, delivery date and vendor. On_KakuninBtn_Click
        // rebuilds it with the same formula to find approvals whose slip has changed, so the two
        // formulas must match. The update hits every row with this order, branch and batch.
        SqlHelper.ExeSQL("update "+AppStartup.SlipTbl+" set APPROVEKEY="+SqlHelper.QuoteValue(Key)+",APPROVER="
          +SqlHelper.QuoteValue(AppGlobals.MyUserID)+",APPROVEDATE= "+SqlHelper.QuoteValue(Date)+SqlHelper.SetInputDate(false)+" where " +SqlHelper.MakePOrderEKStr(ActiveData.POrder,ActiveData.ProcessBranch,ActiveData.BatchNumber,""));

        //ログ
        SvB.ApproveKey = Key;
        // The record read before the update takes the new values and is logged as a modification,
        // passed as both the before and after record.
        SvB.ApproveDate = Date;
        SvB.Approver = AppGlobals.MyUserID;
        ((SlipTable)ActiveData).InsertLogATrn(SvB, SvB, TDMode.Modi,false);//ログ用

      }

    }

    ///<summary>同行を指定して承認解除する</summary>
    private void ApproveOff()
    {

      //@5-2 海外仕入のときは（証券発券額×CRATE）にて承認を行うようにする
      decimal code = UiMessages.CalcGaku(ActiveData.HachuuGaku,ActiveData.CRate);

      // The amount is worked out exactly as in ApproveDo, so the same rows fall within Limit for
      // approving and for unapproving.
      if(ActiveData.KeyVolume < ActiveData.WeightVolume)
      {//定価発注分の金額
        code=SqlHelper.GetDcm(" select "+SqlHelper.SQL.Case("",
          new WhenThenPair("h.DOFUKUSUU = 5 and (s.PRICE*s.WVOL)=0", " i.STUMIPRICE*s.WVOL "),
           "((s.PRICE*s.WVOL) +((s.DTIME+s.STIME*WVOL)*v.RATE))*"+SqlHelper.SQL.Case("",new WhenThenPair("s.CRATE<0","(-1/s.CRATE)"),"s.CRATE"))+ActiveDh.FromActStr+" where "
          +SqlHelper.MakePOrderEKStr(ActiveData.POrder,ActiveData.ProcessBranch,ActiveData.BatchNumber,""));
      }

      //絶対値に変換
      code = Math.Abs(code);

      //承認可能額以下＆承認済みデータであれば承認解除を実施
      if(((TextExtensions.isNotNull(ActiveData.ApproveKey))&&(code <= Limit))||(Limit == 99999)){

        // Clears all three approval columns to empty strings, for approved rows within Limit or
        // for any row when Limit is 99999.
        TSlipRc SvB = ((SlipTable)ActiveData).All;

        //承認解除処理
        SqlHelper.ExeSQL("update "+AppStartup.SlipTbl+" set APPROVEKEY= "+SqlHelper.QuoteValue("")+",APPROVER="
          +SqlHelper.QuoteValue("")+",APPROVEDATE= "+SqlHelper.QuoteValue("")+SqlHelper.SetInputDate(false)+" where " +SqlHelper.MakePOrderEKStr(ActiveData.POrder,ActiveData.ProcessBranch,ActiveData.BatchNumber,""));

        //ログ
        SvB.ApproveKey = "";
        SvB.ApproveDate = "";
        SvB.Approver = "";
        ((SlipTable)ActiveData).InsertLogATrn(SvB, SvB, TDMode.Modi,false);//ログ用

      }

    }

    public override void On_DebBtn_Click(object sender,EventArgs e){
    }
    ///<summary>承認ボタンクリック時</summary>
    private void On_BtnAdmit_Click(object sender,EventArgs e)
    {
      try
      {

        //未設定
        if((BtnApprover1.Checked == false)&&(BtnApprover2.Checked == false)&&(BtnApprover3.Checked == false))
        {
          // At least one band button must be checked before anything is written.
          UiMessages.MsgS(MessageTranslator.TransMsg(37477));
          return;
        }

        //データが無い間は抜ける
        if(ActiveData.RecordCount==0){UiMessages.MsgS(MessageTranslator.TransMsg(699));return;}

        string CMsg;
        string CMsg3;
        // With no rows selected the whole active list is processed; otherwise only the selected
        // row indexes are, in list order.
        List<int> selectedlist = ActiveDh.SelectedList(0);

        if (TorikesiBtn.Checked ==false){CMsg3 = MessageTranslator.TransMsg(37478);}
        else {CMsg3 = MessageTranslator.TransMsg(37479);}

        if(selectedlist.Count ==0){CMsg = MessageTranslator.TransMsg(34529)+CMsg3;}
        else{CMsg = MessageTranslator.TransMsg(34530)+CMsg3;}

        // The transaction starts only after the user confirms, so declining leaves none open.
        if(!UiMessages.MsgDlg(CMsg))return;
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(21980),true);

        //承認
        if(selectedlist.Count ==0)
        {
          // RecordCount was checked above, so the do-while runs at least once, starting from the
          // first row.
          ActiveData.First();
          do
          {
            if(TorikesiBtn.Checked == false){ApproveDo();}
            else{ApproveOff();}
          } while(ActiveData.Next());
        }
        else
        {
          foreach(int id in selectedlist)
          {
            // Setting CurrentIndex moves ActiveData to the selected row, which ApproveDo and
            // ApproveOff then read.
            ActiveData.CurrentIndex = id;
            if(TorikesiBtn.Checked == false){ApproveDo();}
            else{ApproveOff();}
          }
        }

        // All rows commit together. Redisplay(0) then reloads the list through MakeFilter, whose
        // approved/unapproved condition drops the rows that changed state.
        SqlHelper.EndTrans(MessageTranslator.TransMsg(21980));
        Redisplay(0);
      }
      catch(DbOperationException f)
      {
        // Only DbOperationException leads to this rollback.
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(21980),f);
      }
    }

    public override string MakeFilter(DataHouseControl Dh)
    {

      // Builds base filter AND (vendor and approval-state conditions AND (amount bands)), with
      // each part added only when its setting or button calls for it.
      string sGkVal = "";
      string sVals = "";
      string sWhen = "";

      //設定により対象の業者を絞り込む条件
      if(!SystemSettings.DSyounin){//承認なしは非表示
        // With DSyounin off, rows must satisfy NotEqOrNull on GKU for 0, and DSyouninSikyu ORs in
        // DOFUKUSUU = 5. Turning off DSyouninSyanai or DSyouninSikyu then excludes GKU 1 or
        // DOFUKUSUU 5.
        sGkVal = SqlHelper.NotEqOrNull("v.GKU","0");

        //支給の承認ありの場合はDOFUKUSUU=5も対象
        if(SystemSettings.DSyouninSikyu) {sGkVal = SqlHelper.SetKakko(SqlHelper.BetweenOr(sGkVal,"h.DOFUKUSUU = 5"));}
      }
      //社内は除外する
      if(!SystemSettings.DSyouninSyanai){sGkVal = SqlHelper.BetweenAnd(sGkVal,SqlHelper.NotEqOrNull("v.GKU","1"));}
      //支給は除外する
      if(!SystemSettings.DSyouninSikyu){sGkVal = SqlHelper.BetweenAnd(sGkVal,SqlHelper.NotEqOrNull("h.DOFUKUSUU","5"));}

      //承認済み or 未承認の絞込み
      if(TorikesiBtn.Checked){
        // Cancel mode lists rows that already have a key, which ApproveOff can clear; normal mode
        // lists rows without one.
        sGkVal = SqlHelper.BetweenAnd(sGkVal,SqlHelper.IsNotNull("s.APPROVEKEY",false));}
      else{
        sGkVal = SqlHelper.BetweenAnd(sGkVal,SqlHelper.IsNull("s.APPROVEKEY",false));}

      // Mirrors the amount used in ApproveDo. It uses KVOL when KVOL ≥ WVOL and WVOL otherwise,
      // with the same CRATE factor and STUMIPRICE fallback.
      sWhen = SqlHelper.SQL.Case("Case ",
        new List<string>{
         "when h.DOFUKUSUU = 5 and s.KVOL>=s.WVOL and (s.PRICE*s.KVOL)=0 then i.STUMIPRICE*s.KVOL "
        ,"when h.DOFUKUSUU = 5 and (s.PRICE*s.WVOL)=0 then i.STUMIPRICE*s.WVOL "
        ,"when s.KVOL>=s.WVOL then ((s.PRICE*s.KVOL) +((s.DTIME+s.STIME*KVOL)*v.RATE))* "+SqlHelper.SQL.Case("",new WhenThenPair("s.CRATE<0","(-1/s.CRATE)"),"s.CRATE")
        },
        "else ((s.PRICE*s.WVOL) +((s.DTIME+s.STIME*WVOL)*v.RATE))*"+SqlHelper.SQL.Case("",new WhenThenPair("s.CRATE<0","(-1/s.CRATE)"),"s.CRATE")+" end");

      // Wrapped in ABS to match the Math.Abs applied before comparing with Limit.
      sWhen = "ABS"+SqlHelper.SetKakko(sWhen); /*絶対値変換*/

      //承認条件が未設定かつ絞込みがされていない場合は一覧は空に
      if(!BtnApprover1.Checked && !BtnApprover2.Checked && !BtnApprover3.Checked)
      {
        // With no band checked, no show-all, no narrowing and an empty base filter, an empty
        // string is returned before any amount condition is built.
        if(!Dh.BtnAll.Checked && !Dh.SiboriAri && TextExtensions.isNull(base.MakeFilter(Dh)))return "";

        //承認条件が未設定の場合は承認対象額を超えるデータを対象とする
        sVals = SqlHelper.BetweenAnd(sVals,sWhen+" > "+AppStartup.Network.DSyougaku.ToString());
      }

      //各承認処理に合わせたデータ生成

      //条件指定・承認１
      if(BtnApprover1.Checked)
      {
        // Bands are half-open ranges joined by OR. Example: DSyougaku 10000, limit 1 of 50000,
        // limit 2 of 200000, with buttons 1 and 3 checked: amount in (10000, 50000] or (200000,
        // limit 3].
        sVals = SqlHelper.BetweenAnd(sVals,AppStartup.Network.DSyougaku.ToString()+" <"+sWhen+" and "+AppStartup.Network.DApproveLimit1.ToString()+">="+sWhen);
      }

      //条件指定・承認２
      if(BtnApprover2.Checked)
      {
        sVals = SqlHelper.BetweenOr(sVals,AppStartup.Network.DApproveLimit1.ToString()+" <"+sWhen+" and "+AppStartup.Network.DApproveLimit2.ToString()+">="+sWhen);
      }

      //条件指定・承認３
      if(BtnApprover3.Checked)
      { if(Limit != 99999)
        {
          sVals = SqlHelper.BetweenOr(sVals,AppStartup.Network.DApproveLimit2.ToString()+" <"+sWhen+" and "+AppStartup.Network.DApproveLimit3.ToString()+">="+sWhen);
        }
        else{
        //上限なしの場合は下限値だけで絞り込む
          sVals = SqlHelper.BetweenOr(sVals,AppStartup.Network.DApproveLimit2.ToString()+"<"+sWhen);
        }
      }

      return SqlHelper.BetweenAnd(base.MakeFilter(Dh),SqlHelper.SetKakko(SqlHelper.BetweenAnd(sGkVal,SqlHelper.SetKakko(sVals))));

    }

    ///<summary>[取消]チェック時</summary>
    private void On_BtnTorikesi_Clicked(object sender, EventArgs e)
    {
        
      // Also wired to the three band buttons, so any toggle refreshes the caption and re-runs
      // MakeFilter through Redisplay.
      if(TorikesiBtn.Checked){TBtnAdmit.Text = MessageTranslator.TransMsg(680);}
      else{TBtnAdmit.Text = MessageTranslator.TransMsg(21980);}

      Redisplay(0);
    }

    //以下・・特定条件で一括更新を実施するロジック
    ///<summary>[一括実行]ボタンクリック時</summary>
    private void On_KakuninBtn_Click(object sender, EventArgs e)
    {
      TResultRc[] Ret;

      //納入日の範囲を入力する画面表示
      DialogButton cRet = UiMessages.InputQuery(MessageTranslator.TransMsg(37521),MessageTranslator.TransMsg(37522)+"\r\n"+MessageTranslator.TransMsg(37523),
          new DialogButton[]{DialogButton.Jikkou,DialogButton.Cancel},
          "\r\n"+MessageTranslator.TransMsg(37524),MessageTranslator.TransMsg(3178), "",TIQType.Txt,
          "",MessageTranslator.TransMsg(3179),"",TIQType.Txt,out Ret
        );

      //OKなら承認情報の再設定を実行
      if(DialogButton.Jikkou == cRet)
      {
        try
        {
          // Everything from the lookup to the bulk post runs in one transaction, which is rolled
          // back if the user declines the list of rows.
          SqlHelper.BeginTrans(MessageTranslator.TransMsg(37525),true);

          //検索文字列
          string des="";
          string cond="";
          string condA="";

          int chk = 0;

          // Slip later loads the full slip rows found by the scan, which are updated in place and
          // posted together.
          SlipTable Slip=new SlipTable();

          //入力エラーチェックを致命的な問題にはしない
          if(TextExtensions.isNotNull(Ret[0].ResultStr)&&UiMessages.SetDateFormatChk(ref Ret[0].ResultStr,false)){
            // Reached only when the from-date is non-empty and SetDateFormatChk accepts it, which
            // may rewrite Ret[0] by reference. Otherwise the lower bound is left out; the to-date
            // works the same way.
            cond = " s.NDATE>= "+SqlHelper.QuoteValue(Ret[0].ResultStr);
          }
          if(TextExtensions.isNotNull(Ret[1].ResultStr)&&UiMessages.SetDateFormatChk(ref Ret[1].ResultStr,false)){
            cond = SqlHelper.BetweenAnd(cond," s.NDATE<= "+ SqlHelper.QuoteValue(Ret[1].ResultStr));
          }

          // Scans approved rows in the date range whose PSUMI is neither B nor I.
          if(ActiveDh.Database.GetSQL(ActiveDh.SelectActStr+ActiveDh.FromActStr + " where "+
            SqlHelper.BetweenAnd(cond,SqlHelper.NotInOrNull("s.PSUMI",SqlHelper.MojiIns_Cast("B")+","+SqlHelper.MojiIns_Cast("I"))+" and "+SqlHelper.IsNotNull("s.APPROVEKEY",false))
            ,false)){

            // Binding the result to the grid shows the scanned rows while the loop below thins
            // them out.
            ActiveDh.bSrc.DataSource = ActiveDh.Database.Table;
            ActiveDh.Grid.DataSource = ActiveDh.bSrc;

            do{

              //承認キーが現在の内容から作ったキーと一致する行は対象外とする
              if(ActiveDh.Database.ApproveKey == UiMessages.EncodeStr(ActiveDh.Database.Code+UiMessages.ConvS(ActiveDh.Database.Price, false)+UiMessages.ConvS(ActiveDh.Database.KeyVolume, false)+ActiveDh.Database.NDate+ActiveDh.Database.Vendor,5)){

                // Removing the row shifts later rows down one place. Decrementing CurrentIndex
                // makes Next land on the row that moved into this slot rather than skipping it.
                ActiveDh.Database.Table.Rows.Remove(ActiveDh.Database.Table.Rows[ActiveDh.Database.CurrentIndex]);
                ActiveDh.Database.CurrentIndex--;    //削除した分、現在行を戻す

              }
              //一致しない行を対象とする
              else{

                // A stored key that differs from the key rebuilt from current data marks a slip
                // edited after approval. Its description is prepended, so the list shows the last
                // found first, and its order, branch and batch are ORed into condA.
                chk=chk+1;

                //表示用一覧文字列の生成
                des = MessageTranslator.TransMsg(352)+ActiveDh.Database.POrder+MessageTranslator.TransMsg(2)+ActiveDh.Database.ProcessBranch+MessageTranslator.TransMsg(31528)+ActiveDh.Database.BatchNumber+"\r\n"+des;

                //発注検索用where句の生成
                condA = SqlHelper.BetweenOr(condA,SqlHelper.SetKakko(SqlHelper.MakePOrderEKStr(ActiveDh.Database.POrder,ActiveDh.Database.ProcessBranch,ActiveDh.Database.BatchNumber,"")));

              }

            }
            while(ActiveDh.Database.Next());
          }

          //対象行があった場合確認文字列表示
          if(chk>0){

            // Declining rolls back the open transaction and refreshes the list before leaving.
            if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(46244)+"\r\n"+"\r\n"+MessageTranslator.TransMsg(46245)+"\r\n"+des+"\r\n"+chk+MessageTranslator.TransMsg(385))){
              ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(37525));
              Redisplay(0);
              return;
            }

            //対象の伝票を取得
            if(Slip.GetSQL(" select * from "+AppStartup.SlipTbl+" where "+condA,false)){

              // The processor is created once and reused, so later runs reuse the instance built
              // with the SystemSettings of the first run.
              if(bn == null)bn = new AlneNix.SlipProcessor(SystemSettings);
              TSlipRc Now = new TSlipRc();

              bool isCont1 = false;

              do{

                // Approval is cleared first. If AutoApprove grants approval from the vendor's GKU,
                // DoMultiplicity and the cleared record, the new key, date and approver are copied
                // back; otherwise the row stays unapproved when Post writes all rows.
                Slip.ApproveKey = "";
                Slip.ApproveDate = "";
                Slip.Approver = "";
                Now = Slip.All;

                //現在の発注仕入行から取り出した発注情報から、承認を行えるか確認する
                if(bn.AutoApprove(SqlHelper.GetGku(Slip.Vendor,true),Slip.DoMultiplicity,Now,ref Now,ref isCont1,true))
                {
                  Slip.ApproveKey = Now.ApproveKey;
                  Slip.ApproveDate = Now.ApproveDate;
                  Slip.Approver = Now.Approver;
                }

              }
              while(Slip.Next());

              //一括更新実行
              Slip.Post(true,false,true);

              des = "\r\n"+MessageTranslator.TransMsg(37526)+"\r\n"+des+"\r\n"+chk+MessageTranslator.TransMsg(37527);

            }
          }

          // Shown even when no rows were found; des is then empty and the transaction still
          // commits.
          UiMessages.MsgS(MessageTranslator.TransMsg(37528)+"\r\n"+des);

          SqlHelper.EndTrans(MessageTranslator.TransMsg(37525));
          Redisplay(0);
        }
        catch(DbOperationException f)
        {
          SqlHelper.RBTransErr(MessageTranslator.TransMsg(37525),f);
        }
      }

    }

    #region Windows フォーム デザイナで生成されたコード 
    ///<summary>使用中のリソースを解放します。</summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing&&components!=null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region コンポーネント デザイナで生成されたコード 
    /// <summary>
    /// The three band buttons and TorikesiBtn use CheckOnClick and share On_BtnTorikesi_Clicked.
    /// TBtnAdmit runs On_BtnAdmit_Click and KakuninBtn runs the bulk recheck.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseApprovalForm));
      this.BarAdmit = new OrderEntry.StatefulToolStrip();
      this.TBtnAdmit = new OrderEntry.MacroButton();
      this.KakuninBtn = new OrderEntry.MacroButton();
      this.TabMate = new System.Windows.Forms.TabPage();
      this.PnlBaseMate = new OrderEntry.SplitPanelControl();
      this.TabInfo = new System.Windows.Forms.TabPage();
      this.PnlBaseInfo = new OrderEntry.SplitPanelControl();
      this.BarApproveRange = new OrderEntry.StatefulToolStrip();
      this.BtnApprover1 = new OrderEntry.MacroButton();
      this.BtnApprover2 = new OrderEntry.MacroButton();
      this.BtnApprover3 = new OrderEntry.MacroButton();
      this.TorikesiBtn = new OrderEntry.MacroButton();
      this.DPanelSQL.SuspendLayout();
      this.PnlHeader.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.SplitBase.SuspendLayout();
      this.DPnlSort.SuspendLayout();
      this.plSort.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.BarAdmit.SuspendLayout();
      this.TabMate.SuspendLayout();
      this.TabInfo.SuspendLayout();
      this.BarApproveRange.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.BarApproveRange);
      this.PnlHeader.Controls.Add(this.BarAdmit);
      this.PnlHeader.Controls.SetChildIndex(this.BarAdmit, 0);
      this.PnlHeader.Controls.SetChildIndex(this.BarApproveRange, 0);
      // 
      // TabCntMain
      // 
      this.TabCntMain.Controls.Add(this.TabMate);
      this.TabCntMain.Controls.Add(this.TabInfo);
      this.TabCntMain.Controls.SetChildIndex(this.TabInfo, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabMate, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
      this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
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
      // DPnlSort
      // 
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      // 
      // BarAdmit
      // 
      this.BarAdmit._AllUpOnClosing = false;
      this.BarAdmit.Dock = System.Windows.Forms.DockStyle.None;
      this.BarAdmit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TBtnAdmit,
            this.KakuninBtn});
      this.BarAdmit.Location = new System.Drawing.Point(676, 2);
      this.BarAdmit.Name = "BarAdmit";
      this.BarAdmit.Size = new System.Drawing.Size(84, 25);
      this.BarAdmit.TabIndex = 10000;
      this.BarAdmit.Text = "ttStrp5";
      // 
      // TBtnAdmit
      // 
      this.TBtnAdmit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.TBtnAdmit.ForeColor = System.Drawing.Color.Maroon;
      this.TBtnAdmit.Image = ((System.Drawing.Image)(resources.GetObject("TBtnAdmit.Image")));
      this.TBtnAdmit.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.TBtnAdmit.Name = "TBtnAdmit";
      this.TBtnAdmit.Size = new System.Drawing.Size(36, 22);
      this.TBtnAdmit.Text = global::AlneNix.MessageTranslator.TransMsg(21980);
      this.TBtnAdmit.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(22562);
      this.TBtnAdmit.Click += new System.EventHandler(this.On_BtnAdmit_Click);
      // 
      // KakuninBtn
      // 
      this.KakuninBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.KakuninBtn.ForeColor = System.Drawing.Color.MediumBlue;
      this.KakuninBtn.Image = ((System.Drawing.Image)(resources.GetObject("KakuninBtn.Image")));
      this.KakuninBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.KakuninBtn.Name = "KakuninBtn";
      this.KakuninBtn.Size = new System.Drawing.Size(36, 22);
      this.KakuninBtn.Text = global::AlneNix.MessageTranslator.TransMsg(3952);
      this.KakuninBtn.Click += new System.EventHandler(this.On_KakuninBtn_Click);
      // 
      // TabMate
      // 
      this.TabMate.Controls.Add(this.PnlBaseMate);
      this.TabMate.Location = new System.Drawing.Point(4, 22);
      this.TabMate.Name = "TabMate";
      this.TabMate.Padding = new System.Windows.Forms.Padding(3);
      this.TabMate.Size = new System.Drawing.Size(156, 104);
      this.TabMate.TabIndex = 5;
      this.TabMate.Text = "TabMate";
      this.TabMate.UseVisualStyleBackColor = true;
      // 
      // PnlBaseMate
      // 
      this.PnlBaseMate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PnlBaseMate.Location = new System.Drawing.Point(3, 3);
      this.PnlBaseMate.Name = "PnlBaseMate";
      this.PnlBaseMate.Size = new System.Drawing.Size(150, 98);
      this.PnlBaseMate.SplitterDistance = 70;
      this.PnlBaseMate.TabIndex = 1;
      // 
      // TabInfo
      // 
      this.TabInfo.Controls.Add(this.PnlBaseInfo);
      this.TabInfo.Location = new System.Drawing.Point(4, 22);
      this.TabInfo.Name = "TabInfo";
      this.TabInfo.Padding = new System.Windows.Forms.Padding(3);
      this.TabInfo.Size = new System.Drawing.Size(156, 104);
      this.TabInfo.TabIndex = 6;
      this.TabInfo.Text = "TabInfo";
      this.TabInfo.UseVisualStyleBackColor = true;
      // 
      // PnlBaseInfo
      // 
      this.PnlBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PnlBaseInfo.Location = new System.Drawing.Point(3, 3);
      this.PnlBaseInfo.Name = "PnlBaseInfo";
      this.PnlBaseInfo.Size = new System.Drawing.Size(150, 98);
      this.PnlBaseInfo.SplitterDistance = 70;
      this.PnlBaseInfo.TabIndex = 1;
      // 
      // BarApproveRange
      // 
      this.BarApproveRange._AllUpOnClosing = false;
      this.BarApproveRange.Dock = System.Windows.Forms.DockStyle.None;
      this.BarApproveRange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnApprover1,
            this.BtnApprover2,
            this.BtnApprover3,
            this.TorikesiBtn});
      this.BarApproveRange.Location = new System.Drawing.Point(769, 2);
      this.BarApproveRange.Name = "BarApproveRange";
      this.BarApproveRange.Size = new System.Drawing.Size(237, 25);
      this.BarApproveRange.TabIndex = 10001;
      this.BarApproveRange.Text = "tBar1";
      // 
      // BtnApprover1
      // 
      this.BtnApprover1.AccessibleName = "";
      this.BtnApprover1.CheckOnClick = true;
      this.BtnApprover1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnApprover1.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnApprover1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnApprover1.Name = "BtnApprover1";
      this.BtnApprover1.Size = new System.Drawing.Size(55, 22);
      this.BtnApprover1.Text = global::AlneNix.MessageTranslator.TransMsg(37443);
      this.BtnApprover1.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(37483);
      this.BtnApprover1.Click += new System.EventHandler(this.On_BtnTorikesi_Clicked);
      // 
      // BtnApprover2
      // 
      this.BtnApprover2.AccessibleName = "";
      this.BtnApprover2.CheckOnClick = true;
      this.BtnApprover2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnApprover2.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnApprover2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnApprover2.Name = "BtnApprover2";
      this.BtnApprover2.Size = new System.Drawing.Size(55, 22);
      this.BtnApprover2.Text = global::AlneNix.MessageTranslator.TransMsg(37444);
      this.BtnApprover2.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(37484);
      this.BtnApprover2.Click += new System.EventHandler(this.On_BtnTorikesi_Clicked);
      // 
      // BtnApprover3
      // 
      this.BtnApprover3.AccessibleName = "";
      this.BtnApprover3.CheckOnClick = true;
      this.BtnApprover3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.BtnApprover3.ForeColor = System.Drawing.Color.MediumBlue;
      this.BtnApprover3.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BtnApprover3.Name = "BtnApprover3";
      this.BtnApprover3.Size = new System.Drawing.Size(55, 22);
      this.BtnApprover3.Text = global::AlneNix.MessageTranslator.TransMsg(37445);
      this.BtnApprover3.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(37485);
      this.BtnApprover3.Click += new System.EventHandler(this.On_BtnTorikesi_Clicked);
      // 
      // TorikesiBtn
      // 
      this.TorikesiBtn.CheckOnClick = true;
      this.TorikesiBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.TorikesiBtn.ForeColor = System.Drawing.Color.MediumBlue;
      this.TorikesiBtn.Image = ((System.Drawing.Image)(resources.GetObject("TorikesiBtn.Image")));
      this.TorikesiBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.TorikesiBtn.Name = "TorikesiBtn";
      this.TorikesiBtn.Size = new System.Drawing.Size(60, 22);
      this.TorikesiBtn.Text = global::AlneNix.MessageTranslator.TransMsg(37486);
      this.TorikesiBtn.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(37487);
      this.TorikesiBtn.Click += new System.EventHandler(this.On_BtnTorikesi_Clicked);
      // 
      // PurchaseApprovalForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1272, 640);
      this.Name = "PApprove";
      this.Text = "PApprove";
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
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
      this.DPnlSort.ResumeLayout(false);
      this.DPnlSort.PerformLayout();
      this.plSort.ResumeLayout(false);
      this.plSort.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.BarAdmit.ResumeLayout(false);
      this.BarAdmit.PerformLayout();
      this.TabMate.ResumeLayout(false);
      this.TabInfo.ResumeLayout(false);
      this.BarApproveRange.ResumeLayout(false);
      this.BarApproveRange.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region メンバ変数 
    private System.ComponentModel.IContainer components;
    ///<summary>承認ボタン類</summary>
    public StatefulToolStrip BarAdmit;
    ///<summary>承認処理ボタン</summary>
    public MacroButton TBtnAdmit;
    private System.Windows.Forms.TabPage TabMate;
    private SplitPanelControl PnlBaseMate;
    private System.Windows.Forms.TabPage TabInfo;
    private SplitPanelControl PnlBaseInfo;
    ///<summary>承認範囲ボタン類</summary>
    public StatefulToolStrip BarApproveRange;
    ///<summary>承認１の範囲</summary>
    public MacroButton BtnApprover1;
    ///<summary>承認２の範囲</summary>
    public MacroButton BtnApprover2;
    ///<summary>承認３の範囲</summary>
    public MacroButton BtnApprover3;
    private MacroButton TorikesiBtn;
    private MacroButton KakuninBtn;
    #endregion
    #endregion

    public static System.Type FormType = typeof(PurchaseApprovalForm);
  }
}

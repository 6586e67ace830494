/*
 * Shows allocation rows from the RHik table, one or more per order and slip (SORDER/SEDA), and
 * lets the user link each row to a source through IPORDER/IEDA/IBUN/FROMPS and change its KVOL.
 * The mode buttons, the date combo box and the base filter together build the SQL filter in
 * MakeFilter, and On_CalcFields colours the grid. On save, EachCheckUpdateRecord moves quantity
 * between a linked row and the order's unlinked remainder row, then RHikiCheck validates the
 * result. The two added buttons process the selected rows inside one transaction each. The shared
 * wwsaiHyouji flag stops each per-row save from redisplaying the grid while a batch runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry {
  public class AllocationForm2 : DataEntryForm {
    private MacroButton BtnTorikeshi = new MacroButton();
    private MacroButton BtnHifuriSakusei = new MacroButton();
    /// <summary>
    /// Order code of the record last handled by MainDh_AfterDbCode, so repeated grid clicks on the
    /// same code do not refresh CarryOverForm again.
    /// </summary>
    string lastCode = "";
    private EditDbControl EditIPOrder;
    /// <summary>
    /// True only while BtnHifuriSakusei_Click is looping; On_BtnTouroku_Click checks it to skip its
    /// Redisplay, and the finally block resets it.
    /// </summary>
    private bool wwsaiHyouji;
    /// <summary>
    /// Created on the first BtnTorikeshi_Click and kept for the life of the form.
    /// </summary>
    private SlipProcessor slipProcessor;

    public static AllocationForm2 Instance;
    public SharedLibrary FrmLib;

    //コンストラクター
    public AllocationForm2()
    {
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = false;
      FrmCnt.UseTabCnt = false;
      FrmCnt.UseLeftPanel = false;
      FrmCnt.UseSubMei = true; //操作パネルで使用
      FrmCnt.UseRightPanel = false;
      FrmCnt.UseTreeView = true;
      FrmCnt.UseDousaBtn = true;

      FrmCnt.UseModeBtn = true;
      InitializeComponent();
      FrmLib = new SharedLibrary();
      // The base class's Lib and FrmLib refer to the same SharedLibrary instance.
      Lib = FrmLib;
    }

    /// <summary>
    /// Wired to the grid's Click in Each_Load, so it runs on every click, not only when the record
    /// changes; the refresh fires only when CarryOverForm is open and visible and the code differs
    /// from lastCode.
    /// </summary>
    private void MainDh_AfterDbCode(object sender, System.EventArgs e)
    {
      if (MainDh.Database.ExistRecord)
      {
        if (TextExtensions.isNotNull(CarryOverForm.Instance)&&CarryOverForm.Instance.Visible && MainDh.Database.Code != lastCode)
        {
          // Pressing the IPORDER editor's first button before Redisplay(0) lets CarryOverForm
          // reload for the newly selected order.
          ClickInvoker.Click(MainDh.FindEditDb("IPORDER", true).EditDbBtn0, true);
          CarryOverForm.Instance.Redisplay(0);
        }
        // lastCode is updated whenever a record exists, even when CarryOverForm is closed, so
        // opening it later does not refresh until a different code is clicked.
        lastCode = MainDh.Database.Code;
      }
    }

    //メインフォームから各フォームへ渡される処理はTRueで
    //流れこむ前にLd(SIme)が呼び出される(親フォームのOnload→親のLd→子(Ovverride)のEshLoad)
    public override void Each_Load(System.Object sender, System.EventArgs e)
    {
      // The designer also loads the form, and the grid, buttons and messages used below are not
      // available then.
      if (this.DesignMode == true) return;
      //ボタンを消す or Nothing（なし）にする
      BarMode.Items.Remove(BtnDel000);
      BarDousa.Items.Remove(BtnAdd00);
      MainDh.DeleteNVBtns(null);
      BtnNew000.Text = MessageTranslator.TransMsg(45662); //日振一覧(&1)
      BtnModi000.Text = MessageTranslator.TransMsg(45663); //自動選択(&2)
      BtnNew000.ToolTipText = MessageTranslator.TransMsg(45664); //未振受注(F5)
      BtnModi000.ToolTipText = MessageTranslator.TransMsg(45665); //日振受注(F6)
      BarMode._Hint = MessageTranslator.TransMsg(45666); //未振：日振を紐付けしていない受注　日振：日振を紐付けている受注

      MenuMain.Items.Remove(MenuDataKanri);//最大化メニュー非表示
      BtnTorikeshi.Text = MessageTranslator.TransMsg(45667);  //取消
      BtnTorikeshi.ForeColor = Color.Maroon;
      SetHint(BtnTorikeshi,MessageTranslator.TransMsg(45668) );
      BtnTorikeshi.Click += new System.EventHandler(BtnTorikeshi_Click);
      BarDousa.Items.Add(BtnTorikeshi);

      BtnHifuriSakusei.Text = MessageTranslator.TransMsg(44656); //日振作成(F12)
      BtnHifuriSakusei.Click +=BtnHifuriSakusei_Click;
      SetHint(BtnHifuriSakusei, MessageTranslator.TransMsg(45669) ); //選択した行について、受注数に対して日振を紐付けた注文をまとめ、日振引当データを出力します。
      SystemSettings.SetHint(BtnHifuriSakusei, SystemSettings.KeySubBtn);
      BarDousa.Items.Add(BtnHifuriSakusei);

      // On_SetRequiredColor calls Visible_Ctrl, which recolours the sub panel and the IPORDER
      // editor.
      MainDh.Grid.Click += new EventHandler(MainDh_AfterDbCode);
      MainDh.On_SetRequiredColor += new DataHouseControl.SetRequiredColorEvent(Visible_Ctrl);
      // The IPORDER editor is made writable with a search button, which turns it into the field
      // the user edits to link a row.
      EditIPOrder = MainDh.FindEditDb("IPORDER", true);
      EditIPOrder._UseSearchBtn = true;
      EditIPOrder._ReadOnly = false;
      EditIPOrder.SetBx();

      SetHint(CBoxToday, MessageTranslator.TransMsg(45670)); //1ヶ月前～1ヶ月
      CBoxToday.SelectedIndexChanged += new System.EventHandler(CBoxToday_SelectedIndexChanged);
    }

    private void CBoxToday_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      Redisplay();
    }

    /// <summary>
    /// Keeps the mode buttons exclusive: BtnAll, BtnDo or a string argument containing "LinkSQL"
    /// unchecks BtnNew000 and BtnModi000, while either of those unchecks BtnAll, so MakeFilter
    /// never sees both a mode filter and "all".
    /// </summary>
    public override void MentBtnsChecked(System.Object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
    {
      DataHouseControl MyDhx;
      // A missing MyDh falls back to ActiveDh; the same choice is passed to the base method.
      if (TextExtensions.isNull(MyDh) )
      {
        MyDhx = ActiveDh;
      }
      else
      {
        MyDhx = MyDh;
      }
      base.MentBtnsChecked(obj, SelectChecked, OnClick, MyDhx);
      // Stays null unless obj is a MacroButton, so a string argument can only match through
      // LinkSQLFRM.
      var senderとして = null as MacroButton;
      if (obj is MacroButton)
      {
         senderとして = (MacroButton)obj;//モードボタンがクリックされました。
      }
      bool LinkSQLFRM = false;
      if (obj is string && UiMessages.ConvS(obj ,false).Contains("LinkSQL"))
      {
        LinkSQLFRM = true;
      }

      if (senderとして == MyDhx.BtnAll || senderとして == MyDhx.BtnDo || LinkSQLFRM)
      {
        //未出荷・全てが選択されたら「新規」と「訂正」を解除する
        BtnNew000.Checked = false;
        BtnModi000.Checked = false;
      }
      else if (senderとして == BtnNew000 || senderとして == BtnModi000)
      {
        MyDhx.BtnAll.Checked = false;
      }
    }

    /// <summary>
    /// sender must be a MacroButton; a checked mode button clears BtnAll before the grid is
    /// reloaded with the new filter.
    /// </summary>
    public override void DModeSentakuBtn_Click(System.Object sender, System.EventArgs e)
    {
      MacroButton obj = (MacroButton)sender;
      if (obj.Checked)
      {
        MainDh.BtnAll.Checked = false;
      }
      Redisplay();
    }

    /// <summary>
    /// Rows StartRow up to LastRow minus one are coloured by comparing each row's SORDER and SEDA
    /// with the row above; nothing is done if either column is missing.
    /// </summary>
    public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
    {
      var cc = new RowShader();
      cc.Grid = g;
      Action<int> action = new Action<int>(cc.ShadeRow);
      if (!cc.Grid.GridExist("SORDER") || !cc.Grid.GridExist("SEDA")) return;
      int i受注 = cc.Grid.Columns["SORDER"].Index;
      int i受注枝 = cc.Grid.Columns["SEDA"].Index;

      // Example with SORDER/SEDA pairs A/1, A/1, B/1 starting at row 0: row 0 is shaded, row 1
      // repeats the pair above and gets the read-only colours with grey detail columns, and row 2
      // starts a new pair and is shaded.
      for (int cnt = StartRow; cnt < LastRow; cnt++)
      {
        // Row 0 has no row above it to compare with, so it is always shaded.
        if (cnt == 0)
          action(cnt);
        else if (cc.Grid[i受注, cnt - 1].Value.ToString() == cc.Grid[i受注, cnt].Value.ToString() && cc.Grid[i受注枝, cnt - 1].Value.ToString() == cc.Grid[i受注枝, cnt].Value.ToString())
        {
          cc.Grid.Rows[cnt].DefaultCellStyle.BackColor = AppGlobals.ReadOnlyColor;
          cc.Grid.Rows[cnt].DefaultCellStyle.ForeColor = AppGlobals.ReadOnlyForeColor;
          if (cc.Grid.GridExist("KVOL")) cc.Grid["KVOL", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("IPORDER")) cc.Grid["IPORDER", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("IEDA")) cc.Grid["IEDA", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("IBUN")) cc.Grid["IBUN", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("FROMPS")) cc.Grid["FROMPS", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("LOTNAME")) cc.Grid["LOTNAME", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("MOTO")) cc.Grid["MOTO", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("MOTONAME")) cc.Grid["MOTONAME", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("REID")) cc.Grid["REID", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("INPUTDATE")) cc.Grid["INPUTDATE", cnt].Style.ForeColor = AppGlobals.Gray9;
          if (cc.Grid.GridExist("INPUTUSER")) cc.Grid["INPUTUSER", cnt].Style.ForeColor = AppGlobals.Gray9;
        }
        else
          action(cnt);
        //日振計上順は必須
        if (cc.Grid.GridExist("IPORDER") && TextExtensions.isNull(cc.Grid["IPORDER", cnt].Value.ToString()))
          cc.Grid["IPORDER", cnt].Style.BackColor = AppGlobals.NeedColor;
      }

    }

    /// <summary>
    /// The base handler runs first, then the configured keys map to cancel, save (BtnTouroku00) and
    /// BtnHifuriSakusei.
    /// </summary>
    public override void TX00_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
    {
      base.TX00_KeyDown(sender, e);
      //ESCキー以外は設定ファイルで
      if (e.KeyCode == SystemSettings.KeyCancel) On_BtnCancel_Click(null, null);//=ESCキー
      else if (e.KeyCode == SystemSettings.KeyMainBtn) ClickInvoker.Click(BtnTouroku00, true);
      else if (e.KeyCode == SystemSettings.KeySubBtn) ClickInvoker.Click(BtnHifuriSakusei, true);

    }

    public override void Each_Shown(System.Object sender, System.EventArgs e)
    {
      // The date list is filled only once CaleOpened is set.
      if (CaleOpened == false) return;
      CBoxToday.Items.Clear();
      CBoxToday.Items.Add("");
      CBoxToday.Text = "";
      // Eleven dates are added after the blank entry: cnt runs from -5 to 5 and the offset passed
      // is -cnt, so the list starts at offset 5 and ends at offset -5, and today's entry is then
      // selected.
      for (int cnt = -5; cnt < 6; cnt++)
      {
        string str19 = UiMessages.CalcYYMMDD(AppGlobals.Today19S, -cnt);
        CBoxToday.Items.Add(UiMessages.ShowDateFormat(str19));
      }
      CBoxToday.SelectedIndex = CBoxToday.Items.IndexOf(UiMessages.ShowDateFormat(AppGlobals.Today19S));
      CBoxToday.Width = 50;

    }

    public override void On_BtnCancel_Click(System.Object sender, System.EventArgs e)
    {
      base.On_BtnCancel_Click(sender, e);
      MainDh.On_nvCancel_Click(sender, e);
    }

    /// <summary>
    /// A database error already on the active record ends the save; a positive answer to the dialog
    /// also cancels the edit.
    /// </summary>
    public override void On_BtnTouroku_Click(System.Object sender, System.EventArgs e)
    {
      base.On_BtnTouroku_Click(sender, e);
      if (ActiveDh.Database.Err_Have)
      {
        if (UiMessages.MsgDlg(MessageTranslator.TransMsg(30017) + "\r\n" + MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou))
        {
          ActiveDh.On_nvCancel_Click(null, null);
        }
        return;

      }
      if (Validate() == false) return;
      // SetBtnAndSkipFlg(false) is called only when the put succeeds, so after a failed put the
      // flag set here stays on.
      SetBtnAndSkipFlg(true);
      ActiveDh.On_nvPut_Click(sender, e);
      ActiveDh.Database.AcceptChanges();
      if (ActiveDh.result == AppGlobals.KoushinResult.Succeed)
      {
        SetBtnAndSkipFlg(false);
        // During BtnHifuriSakusei_Click the grid is redisplayed once after the transaction instead
        // of after each row.
        if(wwsaiHyouji==false)Redisplay();
      }
    }

    /// <summary>
    /// Runs for each updated record before it is written and rebalances KVOL between this row and
    /// the order's unlinked rows; it ends with RHikiCheck.
    /// </summary>
    public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
    { 
      // A row whose original TJITU is positive cannot have its IPORDER link changed, and no row
      // may have an actual quantity above its KVOL.
      if (UiMessages.ConvD(Dh.Database.GetOrgVal("TJITU")) > 0)
      {
        if (Dh.Database.IPOrderChanged())
          AppStartup.Err.Exit(MessageTranslator.TransMsg(45672) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(Dh.Database.Code, Dh.Database.SOrder, Dh.Database.SlipNumber) + " REID=" + Dh.Database.REID + "\r\n" + MessageTranslator.TransMsg(11333) + Dh.Database.ActualQuantity);//編集履歴で実績数があるレコードは日振の紐付けを削除できません。,日振指示データ
      }
      if (Dh.Database.ActualQuantity > Dh.Database.KeyVolume)
        AppStartup.Err.Exit(MessageTranslator.TransMsg(45725) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(Dh.Database.Code, Dh.Database.SOrder, Dh.Database.SlipNumber) + " REID=" + Dh.Database.REID + "\r\n" + MessageTranslator.TransMsg(11333) + Dh.Database.ActualQuantity);
      ClickInvoker.MentRireHikiateVolJInpt(Dh, true);
      // Originally unlinked row: the user must supply IPORDER, and any KVOL taken away becomes a
      // new unlinked row.
      if (TextExtensions.isNull(Dh.Database.GetOrgVal("IPORDER")))
      {
        if(TextExtensions.isNull(Dh.Database.iPOrder)) AppStartup.Err.Exit(MessageTranslator.TransMsg(43586));
        if (Dh.Database.Changed("KVOL"))
        {
          decimal decKVOL基 = UiMessages.ConvD(Dh.Database.OrgVal("KVOL"));
          // Example: original KVOL 10, new KVOL 6, so a new row with KVOL 4, cleared link fields,
          // TJITU 0 and the next REID is inserted.
          if (decKVOL基 > Dh.Database.KeyVolume)
          {
            decimal decGenSuu = decKVOL基 - Dh.Database.KeyVolume;
            var JJ = ((RHikTable)(object)Dh.Database).All;
            JJ.IPOrder = "";
            JJ.IEda = 0;
            JJ.IBun = 0;
            JJ.FromPS = "";
            JJ.KVol = decGenSuu;
            JJ.TJitu = 0;
            JJ.REID = CommonLib.GetMaxID(AppStartup.RHikTbl);
            ((RHikTable)(object)Dh.Database).Insert(JJ);
          }
        }

        RHikTable RHiki1 = new RHikTable();
        // Looks for another row of the same order and slip with the same IPORDER/IEDA/IBUN and
        // FROMPS and PICKVOL 0; its KVOL is added to this row and it is deleted, so this row (6)
        // plus that row (3) leaves one row with 9.
        if (RHiki1.GetSQL("select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(Dh.Database.SOrder, Dh.Database.SlipNumber, "") + " and REID<>" + Dh.Database.REID + " and " + SqlHelper.MakeIPOrderEBStr(Dh.Database.iPOrder, Dh.Database.iEda, Dh.Database.iBun, "") + " and FROMPS=" + SqlHelper.QuoteValue(Dh.Database.fromPS) + " and PICKVOL=0"))
        {
          Dh.Database.KeyVolume = Dh.Database.KeyVolume + RHiki1.KeyVolume;
          SqlHelper.ExeSQL("delete from " + AppStartup.RHikTbl + " where REID=" + RHiki1.REID);
        }
      }
      else
      {
        // Originally linked row: a KVOL change is balanced against an existing unlinked row of the
        // same order and slip, and the new KVOL must be above zero.
        if (Dh.Database.Changed("KVOL"))
        {
          if (Dh.Database.KeyVolume <= 0) AppStartup.Err.Exit(MessageTranslator.TransMsg(45671));
          decimal decKVOL基 = UiMessages.ConvD(Dh.Database.OrgVal("KVOL"));
          var RHiki1 = new RHikTable();
          if (decKVOL基 > Dh.Database.KeyVolume)
          {
            // Decrease: the difference goes into the existing unlinked row, or into a new one;
            // original 5, new 2 adds 3.
            decimal decGenSuu = decKVOL基 - Dh.Database.KeyVolume;
            //引当されていない残数があれば数量を増やす
            if (RHiki1.GetSQL("select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(Dh.Database.SOrder, Dh.Database.SlipNumber, "") + " and " + SqlHelper.IsNull("IPORDER") + " and REID<>" + Dh.Database.REID))
            {
              RHiki1.KeyVolume = RHiki1.KeyVolume + decGenSuu;
              RHiki1.Post();
            }
            else
            {
              //無かったらInsert
              var JJ = ((RHikTable)(object)Dh.Database).All;
              JJ.IPOrder = "";
              JJ.IEda = 0;
              JJ.IBun = 0;
              JJ.FromPS = "";
              JJ.KVol = decGenSuu;
              JJ.TJitu = 0;
              JJ.REID = CommonLib.GetMaxID(AppStartup.RHikTbl);
              ((RHikTable)(object)Dh.Database).Insert(JJ);
            }
          }
          else
          {
            // Increase: decGenSuu is negative and is taken from the unlinked row; original 5, new
            // 8 with an unlinked 4 leaves 1 and posts it, with an unlinked 3 leaves 0 and deletes
            // the row, and with an unlinked 2 leaves -1 and writes nothing.
            if (RHiki1.GetSQL("select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(Dh.Database.SOrder, Dh.Database.SlipNumber, "") + " and " + SqlHelper.IsNull("IPORDER") + " and REID<>" + Dh.Database.REID))
            {
              decimal decGenSuu = decKVOL基 - Dh.Database.KeyVolume;
              RHiki1.KeyVolume = RHiki1.KeyVolume + decGenSuu;
              if (RHiki1.KeyVolume > 0)
                RHiki1.Post();
              else if (RHiki1.KeyVolume == 0)
                RHiki1.Delete();
            }
          }
        }
      }
      RHikiCheck(Dh.Database);

    }

    /// <summary>
    /// Folds all unlinked rows of one order and slip into the one with the lowest REID; nothing
    /// changes when there are zero or one.
    /// </summary>
    public void MergeMihikiateRHiki(string SOrder, int SEda)
    {//未引当数があったら統合する
      var RHiki2 = new RHikTable();
      if (RHiki2.GetSQL("select * from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(SOrder, SEda, "") + " and " + SqlHelper.IsNull("IPORDER") + " order by REID"))
      {
        if (RHiki2.RecordCount > 1)
        {
          int intMinREID = RHiki2.REID;
          RHikRecord HikiRec = RHiki2.All;
          // Example with unlinked REIDs 3, 7 and 9: the KeyVolume of rows 7 and 9 is added onto
          // HikiRec.KVol, that total is written to row 3 with a new input date, and rows 7 and 9
          // are deleted.
          do
          {
            if (intMinREID != RHiki2.REID)
            {
              HikiRec.KVol = HikiRec.KVol + RHiki2.KeyVolume;
            }
          } while (RHiki2.Next());
          SqlHelper.ExeSQL("update " + AppStartup.RHikTbl + " set KVOL=" + SqlHelper.ParenthesizeNumber(HikiRec.KVol) + SqlHelper.SetInputDate() + " where REID=" + intMinREID);
          SqlHelper.ExeSQL("delete from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(SOrder, SEda, "") + " and REID<>" + intMinREID + " and " + SqlHelper.IsNull("IPORDER"));
        }
      }
    }

    /// <summary>
    /// Exit calls stop at once, while Pool calls let every later check run, and Err.Return at the
    /// end follows them.
    /// </summary>
    public void RHikiCheck(DataRowEditor curdb)
    {
      bool blnKUP = curdb.IPOrderChanged();
      if ((blnKUP) && curdb.ActualQuantity > 0)
        AppStartup.Err.Exit(MessageTranslator.TransMsg(45672));//編集履歴で実績数があるレコードは日振の紐付けを削除できません。

      // Any row in the pick table for this REID, order, slip and code blocks the save, whether or
      // not the link changed.
      if (0 < SqlHelper.GetInt("select count(*) from " + AppStartup.PickTbl + " where " + SqlHelper.MakeFromHrHIDPOrderECodeStr("R", curdb.REID, curdb.SOrder, curdb.SlipNumber, curdb.Code, "")))
        AppStartup.Err.Exit(MessageTranslator.TransMsg(45673));//編集履歴で実績数があるレコードは 2日振の出荷予約(日振)のため紐付けを削除できません。再振の時は編集履歴データを削除して下さい。

      if (curdb.KeyVolume > curdb.GetDcm("RECEVOL"))
        AppStartup.Err.Pool(MessageTranslator.TransMsg(45674));//日振指示データ数が受注数を超えているため再引当が必要です。
      // Sum of KVOL over all other rows of the same order and slip.
      decimal decHenkin = SqlHelper.GetDcm("select sum(KVOL) from " + AppStartup.RHikTbl + " where " + SqlHelper.MakeSOrderEStr(curdb.SOrder, curdb.SlipNumber, "") + " and REID<>" + curdb.REID);
      // Example: RECEVOL 10, other rows 4, this row 7 gives 11, which is over 10, and the message
      // reports 10 - 4 = 6 as the amount that can still be allocated.
      if (curdb.GetDcm("RECEVOL") < curdb.KeyVolume + decHenkin)
        AppStartup.Err.Pool(MessageTranslator.TransMsg(45675) + "\r\n" + MessageTranslator.TransMsg(45676) + (curdb.GetDcm("RECEVOL") - decHenkin));//日振指示データ数が受注数を超えました。引当可能数は,  = 

      // For a linked row, MOTO must match Hokan on the source record: the SAct table when FROMPS
      // is "S", the PAct table when it is "P"; any other FROMPS value is pooled as an error.
      if (TextExtensions.isNotNull(curdb.iPOrder))
      {
        if (curdb.fromPS == "S")
        {
          ActTable2 hzSAct_s = new ActTable2();
          if (hzSAct_s.GetSQL("select * from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(curdb.iPOrder, curdb.iEda, 0, curdb.iBun, "")))
          {
            if (curdb.Moto != hzSAct_s.Hokan)
              AppStartup.Err.Pool(MessageTranslator.TransMsg(45677) + "\r\n" + MessageTranslator.TransMsg(45678) + curdb.Moto + MessageTranslator.TransMsg(45679) + hzSAct_s.Hokan);
          }
        }
        else if (curdb.fromPS == "P")
        {
          PActBusiness hzAct = new PActBusiness();
          if (hzAct.GetSQL("select * from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeBStr(curdb.iPOrder, curdb.iEda, curdb.Code, curdb.iBun, "")))
          {
            if (curdb.Moto != hzAct.Hokan)
              AppStartup.Err.Pool(MessageTranslator.TransMsg(45677) + "\r\n" + MessageTranslator.TransMsg(45678) + curdb.Moto + MessageTranslator.TransMsg(45679) + hzAct.Hokan);
          }
        }
        else if (TextExtensions.isNull(curdb.fromPS))
          AppStartup.Err.Pool(MessageTranslator.TransMsg(45680));//予約元が不明です。
        else
          AppStartup.Err.Pool(MessageTranslator.TransMsg(45681)+ "FROMPS=" + curdb.fromPS);//予約元区分が不明です。
      }
      AppStartup.Err.Return();
    }

    public override void EachCheckAfterCommit(DataHouseControl Dh, bool NewRecord)
    {
      base.EachCheckAfterCommit(Dh, NewRecord);
    }

    /// <summary>
    /// Despite the button's label, this removes the IPORDER link from every selected linked row,
    /// saves it, and merges the order's unlinked rows, all in one transaction.
    /// </summary>
    private void BtnHifuriSakusei_Click(object sender, EventArgs e)
    {
      //日振作成
      if (!ActiveData.ExistRecord) return;
      LogicMainData.Clear();
      // The rows are selected sorted by HDATE, SORDER and SEDA, and LogicMainData supplies the
      // codes locked below.
      LogicMainData = ClickInvoker.DbFilterForLogic(MainDh, 1,false,"HDATE,SORDER,SEDA");
      System.Collections.Generic.List<int> lst = MainDh.SelectedList(1, false, "HDATE,SORDER,SEDA");

      // A single row needs a link and gets a detailed confirmation; several rows get one
      // confirmation that shows the count.
      if (lst.Count == 1)
      {
        if (TextExtensions.isNull(MainDh.Database.iPOrder))
        {
          UiMessages.MsgS(MessageTranslator.TransMsg(45682));//在庫操作が行われていないので処理出来ません。
          return;
        }
        string kk = "";

        if (TextExtensions.isNotNull(MainDh.Database.LotName))
        {
          kk = "\r\n" + MessageTranslator.TransMsg(9332) + MainDh.Database.LotName;
        }

        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(44655) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(ActiveData.Code,ActiveData.SOrder, ActiveData.SlipNumber) + "\r\n" + MessageTranslator.TransMsg(45683) + ActiveData.iPOrder + MessageTranslator.TransMsg(43606) + ActiveData.SlipNumber + MessageTranslator.TransMsg(45684) + ActiveData.iBun + kk, null))
          return;
      }
      else
      {
        if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45685) + "\r\n" + MessageTranslator.TransMsg(45686) + lst.Count))//選択行,選択した行を作業対象とします：
          return;
      }
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(45687));//日振作成  
        SqlHelper.LockWithCodesFromDt(LogicMainData);
        wwsaiHyouji = true;

        foreach (int i in lst)
        {
          // Each listed index becomes the current record before it is checked against the database
          // by Hrhki_Mkub.
          ActiveData.CurrentIndex = i;
          Hrhki_Mkub(ActiveData.REID, ActiveData.InputDate);
          if (TextExtensions.isNotNull(ActiveData.iPOrder))
          {
            // A linked row with an actual quantity above zero aborts the whole batch.
            if (ActiveData.ActualQuantity > 0)
              AppStartup.Err.Exit(MessageTranslator.TransMsg(45704) + "\r\n" + SqlHelper.MakeCodeSOrderEMsg(ActiveData.Code, ActiveData.SOrder, ActiveData.SlipNumber) + " REID=" + ActiveData.REID + "\r\n" + MessageTranslator.TransMsg(11333) + ActiveData.ActualQuantity);//編集履歴で実績数があるレコードは日振の紐付けを削除できません。,日振指示データ

            ActiveData.iPOrder = "";
            ActiveData.iEda = 0;
            ActiveData.iBun = 0;
            ActiveData.fromPS = "";
            // SOrder and SEda are read before the save and passed to MergeMihikiateRHiki after it.
            var SOrder = ActiveData.SOrder;
            var SEda = ActiveData.SlipNumber;
            // The save goes through the normal button path, so EachCheckUpdateRecord and
            // RHikiCheck run for each row.
            ClickInvoker.Click(BtnTouroku00, true);
            MergeMihikiateRHiki(SOrder, SEda);
          }
        }

        SqlHelper.EndTrans(MessageTranslator.TransMsg(45687));//日振作成
        Redisplay();
      }
      catch (DbOperationException ex)
      {
        // Only DbOperationException rolls the transaction back here; other exceptions leave this
        // method with wwsaiHyouji reset by finally.
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(45687), ex);
        Redisplay();
      }
      finally
      {
        wwsaiHyouji = false;
      }
    }
    /// <summary>
    /// Aborts when the row with this REID no longer exists, or when its stored INPUTDATE is later
    /// than the value the grid holds.
    /// </summary>
    private void Hrhki_Mkub(int strrireid, decimal nyuNidate)
    {
      RHikTable JJjs = new RHikTable();
      string strErr = MessageTranslator.TransMsg(45733);
      if (JJjs.GetSQL(" select SORDER,SEDA,INPUTDATE from " + AppStartup.RHikTbl + " where REID=" + strrireid))
      {
        if (nyuNidate.CompareTo(JJjs.InputDate) < 0) AppStartup.Err.Exit(strErr + "\r\n" + MessageTranslator.TransMsg(3315) + "=" + JJjs.SOrder + ", " + MessageTranslator.TransMsg(2278) + "=" + JJjs.SlipNumber + " REID=" + strrireid);
      }
      else AppStartup.Err.Exit(strErr + "\r\n" + MessageTranslator.TransMsg(3315) + "=" + JJjs.SOrder + ", " + MessageTranslator.TransMsg(2278) + "=" + JJjs.SlipNumber + " REID=" + strrireid);
    }

    /// <summary>
    /// Runs Hikiate_GenrJRire for each selected unlinked row inside one transaction; linked rows
    /// are skipped without being counted in the progress counter.
    /// </summary>
    private void BtnTorikeshi_Click(object sender, EventArgs e)
    {
      if (!MainDh.Database.ExistRecord)
      {
        UiMessages.MsgS(MessageTranslator.TransMsg(30898));//対象データがありません。
        return;
      }
      if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(45688)))//日振未引当を作成しますか？
      {
        return;
      }
      if (slipProcessor == null) slipProcessor = new SlipProcessor(SystemSettings);
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(45689));//日振未引当作成
        // The lock covers every CODE returned by the active grid's current FROM and WHERE clauses,
        // not only the selected rows.
        SqlHelper.LockWithAllHead("where CODE in (select r.CODE " + ActiveDh.FromActStr + ActiveDh.WhereActStr + ")");
        System.Collections.Generic.List<int> lst = ActiveDh.SelectedList(9, true);
        //引当
        AppStartup.Counter.StartAbs(MessageTranslator.TransMsg(45689), lst.Count);//日振未引当作成
        foreach (int i in lst)
        {
          ActiveData.CurrentIndex = i;
          Hrhki_Mkub(ActiveData.REID, ActiveData.InputDate);
          if (TextExtensions.isNotNull(ActiveData.iPOrder)) continue;
          UserAccess.Hikiate_GenrJRire((RHikTable)(object)ActiveData, ""); //(2) 出荷在庫/同パレット
          AppStartup.Counter.Count();
        }
        AppStartup.Counter.Stop();
        SqlHelper.EndTrans(MessageTranslator.TransMsg(45689));//日振未引当作成
        Redisplay();
        UiMessages.MsgEnd(AppGlobals.EndMsg);
      }
      catch (Exception ex)
      {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(45689), ex);
        Redisplay();
      }
      finally
      {
        AppStartup.Counter.StopAbs();
      }
    }

    /// <summary>
    /// BtnModi000 selects linked rows and BtnNew000 unlinked ones, with BtnModi000 checked first; a
    /// chosen date adds HDATE up to and including that date, and the result is combined with the
    /// base filter.
    /// </summary>
    public override string MakeFilter(DataHouseControl Dh)
    {
      string strF0 = "";
      if (BtnModi000.Checked)
      {
        strF0 = " " + SqlHelper.IsNotNull("h.IPORDER") + " ";
      }
      else if (BtnNew000.Checked)
      {
        strF0 = " " + SqlHelper.IsNull("h.IPORDER") + " ";
      }
      if (TextExtensions.isNotNull(CBoxToday.Text))
      {
        string strF = " r.HDATE<=" + SqlHelper.QuoteValue(UiMessages.SetDateFormat(CBoxToday.Text));
        strF0 = SqlHelper.BetweenAnd(strF0, strF);
      }
      return SqlHelper.BetweenAnd(strF0, base.MakeFilter(Dh));
    }
    private void Visible_Ctrl(bool blnV = true)
    {
      // Every control in PnlBaseSub.Panel1 must be an EditDbControl, since foreach casts each one;
      // empty, editable required fields get RequiredColor, and fields no longer needing it go back
      // to white.
      foreach (EditDbControl bd in PnlBaseSub.Panel1.Controls)
      {
        if (MainDh.RequiredList.Contains(bd._DataField) && TextExtensions.isNull(bd._Value) && bd._ReadOnly == false)
          bd._BackColor = AppGlobals.RequiredColor;
        else if (bd._BackColor == AppGlobals.RequiredColor)
          bd._BackColor = Color.White;
      }
      //日振計上順
      Color clrOrder;
      // The IPORDER editor shows NeedColor while the current record has no link, otherwise
      // RequiredColor.
      if (TextExtensions.isNull(MainDh.Database.iPOrder))
      {
        clrOrder = AppGlobals.NeedColor;
      }
      else
      {
        clrOrder = AppGlobals.RequiredColor;
      }
      var bdd = MainDh.FindEditDb("IPORDER", true);
      if (TextExtensions.isNotNull(bdd))
        bdd._BackColor = clrOrder;

    }

    /// <summary>
    /// Runs MergeMihikiateRHiki for the current order and slip inside a transaction and redisplays;
    /// answering yes calls CancelProc, and any exception reaching the catch rolls the merge back.
    /// </summary>
    public override void On_DebBtn_Click(System.Object sender, System.EventArgs e)
    {//統合ロジック
      try
      {
        SqlHelper.BeginTrans("test");
        MergeMihikiateRHiki(MainDh.Database.SOrder, MainDh.Database.SlipNumber);
        Redisplay();
        if(UiMessages.MsgDlg("rollback?"))
        AppStartup.Err.CancelProc("rollback");
        SqlHelper.EndTransWithMsg("test");
 
      }
      catch (Exception)
      {
        ((SqlBuilder)SqlHelper).RBTrans("test");
        Redisplay();
      }

    }


    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.BarRire = new StatefulToolStrip();
      this.CBoxToday = new TToolStripComboBox();
      this.LblTaishou = new ToolStripLabel();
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
      this.BarRire.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.BarRire);
      this.PnlHeader.Controls.SetChildIndex(this.BarRire, 0);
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
      // DPnlCale
      // 
      this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
      // 
      // DPnlSort
      // 
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      // 
      // BarRire
      // 
      this.BarRire._AllUpOnClosing = false;
      this.BarRire.Dock = DockStyle.None;
      this.BarRire.Items.AddRange(new ToolStripItem[] {
            this.CBoxToday});
      this.BarRire.Location = new System.Drawing.Point(755, 4);
      this.BarRire.Name = "BarRire";
      this.BarRire.Size = new System.Drawing.Size(135, 26);
      this.BarRire.TabIndex = 22;
      this.BarRire.Text = "BarRire";
      // 
      // CBoxToday
      // 
      this.CBoxToday.Name = "CBoxToday";
      this.CBoxToday.Size = new System.Drawing.Size(121, 26);
      // 
      // LblTaishou
      // 
      this.LblTaishou.Name = "LblTaishou";
      this.LblTaishou.Size = new System.Drawing.Size(44, 23);
      this.LblTaishou.Text = MessageTranslator.TransMsg(15469);
      // 
      // JRire
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1284, 640);
      this.Name = "JRire";
      this.Text = "JRire";
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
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
      this.BarRire.ResumeLayout(false);
      this.BarRire.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private StatefulToolStrip BarRire;
    private ToolStripLabel LblTaishou;
    /// <summary>
    /// Holds the HDATE limit read by MakeFilter; Each_Shown fills it, and a selection change
    /// redisplays the grid.
    /// </summary>
    private TToolStripComboBox CBoxToday;


    #endregion
    /// <summary>
    /// The form's type, exposed as a static field.
    /// </summary>
    public static Type FormType = typeof(AllocationForm2);

    /// <summary>
    /// Supplies the default row shading that On_CalcFields calls for every row that does not repeat
    /// the SORDER/SEDA pair above it.
    /// </summary>
    private sealed class RowShader
    {
      public OrderGrid Grid;

      internal void ShadeRow(int row)
      {
        // A row already coloured RequiredColor keeps that colour; any other row gets BGray1.
        if (Grid.Rows[row].DefaultCellStyle.BackColor != AppGlobals.RequiredColor)
          Grid.Rows[row].DefaultCellStyle.BackColor = AppGlobals.BGray1;
      }
    }
  }
}

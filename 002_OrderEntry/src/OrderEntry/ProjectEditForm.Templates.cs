// 工程追加ダイアログ

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using AlneNix;

namespace OrderEntry {
  public partial class ProjectEditForm : DataEntryForm {

    /// <summary>
    /// Registers the steps of template dPCode under order dSeiban / dBEda. The first pass over the
    /// template rows fills in empty codes, records the code of the row whose NextEda is 0, and
    /// checks the section values of the rows tagged with ModifyTag. After the exit checks it reads
    /// the row at dJEda, settles the delivery date and adds the order row if it is missing. It then
    /// copies the child rows from that row's NextEda, resets the template rows in a second pass and
    /// reloads the main grid for the order.
    /// </summary>
    public void TeikTouroku(string dPCode, string dJEda, string dSeiban, string dBEda, string dNDate, decimal dVol, int dProjNextEda, bool NewMode)
    {
      ItemLedger teikRec = new ItemLedger();
      // The first entry of modeComboBox gives copy mode 0 and every other entry gives 1. The value
      // is only passed on to CopyChildRows.
      int copyMode = modeComboBox.SelectedIndex == 0 ? 0 : 1;
      // Taken before the first read of the template rows, so both passes below run after it. The
      // step number text is converted to an integer for the call.
      SqlHelper.LockWithTeikAll(dPCode, UiMessages.ConvI(dJEda), false);
      // Normalised here because the delivery date is later compared as a string with the computed
      // date. That comparison needs both values in the same format.
      dNDate = UiMessages.SetDateFormat(dNDate);

      bool sectError = false;
      string errText = "";
      // Both lists start with a comma, and each value is appended followed by a comma. Searching
      // for ",X," therefore matches whole entries only. For example, after "A1" and "B2" are
      // checked the list is ",A1,B2,", so ",A1," is found but ",A," is not.
      string knownSects = ",";
      string badSects = ",";
      // Stays empty unless some row has NextEda 0. If several rows do, the last one read wins.
      string finalCode = "";
      // Shared by both passes, so the second pass visits the same set of rows as the first.
      string teikWhere = " where " + SqlHelper.IsNotNull("TEKIYOU") + " and PCODE=" + SqlHelper.MojiIns(dPCode) + " and " + SqlHelper.IsNotNull("NAME");

      if (teikRec.GetSQLw("select * from " + AppStartup.TeikTbl + teikWhere))
      {
        do
        {
          if (TextExtensions.isNull(teikRec.Code) && TextExtensions.isNotNull(teikRec.Name))
          {
            // Runs before the NextEda test below, so a code made here can become finalCode.
            teikRec.Code = projCalculator.MakeNewCode(dSeiban, teikRec.Name, teikRec.ItemKubu);
          }
          if (teikRec.NextEda == 0)
          {
            finalCode = teikRec.Code;
          }
          // Only rows whose Description equals ModifyTag get the master alignment and the section
          // checks. Other rows are only posted.
          if (teikRec.Description == ModifyTag)
          {
            // For item kind 0, the main section from HeadTbl and the storage value from ItemTbl
            // replace the row's values when they differ. A warning naming the old and new values
            // is logged for each replacement.
            if (teikRec.ItemKubu == 0)
            {
              string master = SqlHelper.GetStr("select MAINBUMO from " + AppStartup.HeadTbl + " where CODE=" + SqlHelper.MojiIns(teikRec.Code));
              // The master value replaces the row's value only when it passes isNotNullBumo, so an
              // empty master result leaves the row unchanged.
              if (TextExtensions.isNotNullBumo(master) && teikRec.Bumo != master)
              {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(44206) + teikRec.Name + MessageTranslator.TransMsg(19087) + teikRec.Bumo + MessageTranslator.TransMsg(19088) + master, true);
                teikRec.Bumo = master;
              }
              master = SqlHelper.GetStr("select HOKAN from " + AppStartup.ItemTbl + " where CODE=" + SqlHelper.MojiIns(teikRec.Code));
              if (TextExtensions.isNotNullBumo(master) && teikRec.Hokan != master)
              {
                AppStartup.Log.Write(1, MessageTranslator.TransMsg(19089) + teikRec.Name + MessageTranslator.TransMsg(19087) + teikRec.Hokan + MessageTranslator.TransMsg(19088) + master, true);
                teikRec.Hokan = master;
              }
            }

            // The three values are checked in this order, and sectMsgs[i] supplies the message for
            // sects[i].
            string[] sects = { teikRec.Bumo, teikRec.Hokan, teikRec.Vendor };
            int[] sectMsgs = { 18926, 18927, 18928 };
            for (int i = 0; i < sects.Length; i++)
            {
              string sect = sects[i];
              // A value that already failed is reported again for this row without another query.
              if (TextExtensions.Pos(badSects, "," + sect + ",", false) >= 0)
              {
                errText += MessageTranslator.TransMsg(sectMsgs[i]);
                sectError = true;
              }
              else if (TextExtensions.Pos(knownSects, "," + sect + ",", false) < 0)
              {
                // Only values not seen before are looked up, so each distinct value is queried at
                // most once per call.
                if (TextExtensions.isNull(SqlHelper.GetStr("select BUMO from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(sect))))
                {
                  errText += MessageTranslator.TransMsg(sectMsgs[i]);
                  badSects = badSects + sect + ",";
                  sectError = true;
                }
                // Added whether or not it was found, so a failed value is later caught by the
                // badSects branch, which is tested first.
                knownSects = knownSects + sect + ",";
              }
            }
          }
          // errText is declared outside the loop and never cleared in it. Once any row adds a
          // message, each later row in this pass also gets the accumulated text written into its
          // Description.
          if (TextExtensions.isNotNull(errText))
          {
            // The messages are followed by the part of message 5994 that Substr takes from
            // position 1 with length CodeLen.
            teikRec.Description = errText + TextExtensions.Substr(MessageTranslator.TransMsg(5994), 1, SystemSettings.CodeLen);
          }
          // Each row is posted inside the loop, before the checks after the loop run.
          teikRec.Post(true, false, true);
        }
        while (teikRec.Next());
      }

      // No row had NextEda 0, so the template has no final step. The exit message names the
      // template code.
      if (TextExtensions.isNull(finalCode))
      {
        AppStartup.Err.Exit(MessageTranslator.TransMsg(42970) + "\r\n" + MessageTranslator.TransMsg(33823) + "=" + dPCode);
      }
      // Tested only after the loop, so every row with a bad section has been marked and posted
      // first.
      if (sectError)
      {
        AppStartup.Err.Exit(MessageTranslator.TransMsg(18929));
      }
      // teikRec now holds the row at the requested step. Its NextEda, Bumo, Code and DoSeiban feed
      // every step below.
      if (!teikRec.GetSQLw("select * from " + AppStartup.TeikTbl + " where " + SqlHelper.IsNotNull("TEKIYOU") + " and PCODE=" + SqlHelper.MojiIns(dPCode) + " and JEDA=" + UiMessages.ConvI(dJEda)))
      {
        AppStartup.Err.Exit(MessageTranslator.TransMsg(46474) + "\r\n" + MessageTranslator.TransMsg(46475) + "\r\n" + MessageTranslator.TransMsg(33823) + "=" + dPCode + ", " + MessageTranslator.TransMsg(2278) + "=" + dJEda);
      }

      int nextEda = teikRec.NextEda;
      // The calendar belongs to the section of the selected row. OiageDateProj uses it to compute
      // the date that is offered.
      int caleNo = SqlHelper.GetCaleNo(teikRec.Bumo);
      string nDate = OiageDateProj(dNDate, decimal.Zero, caleNo, 0);
      // The user is asked only when the entered date sorts after the computed one. Yes keeps the
      // entered date, No keeps the computed date, and Cancel or Abort ends the whole operation
      // through CancelProc.
      if (dNDate != nDate && dNDate.CompareTo(nDate) > 0)
      {
        DialogButton answer = UiMessages.MsgDlgManual2(MessageTranslator.TransMsg(21710) + dNDate + "\r\n" + MessageTranslator.TransMsg(21706) + "\r\n" + MessageTranslator.TransMsg(21707) + nDate + MessageTranslator.TransMsg(21708),
          new[] { DialogButton.Yes, DialogButton.No, DialogButton.Abort }, null);
        if (TextExtensions.In(answer, new[] { DialogButton.Cancel, DialogButton.Abort }))
        {
          AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
        }
        if (answer == DialogButton.Yes)
        {
          nDate = dNDate;
        }
      }

      SeibanTable seibTbl = new SeibanTable();
      // An order row is added only when none exists for this order and branch. It takes level 3,
      // the chosen date and the quantity, along with the code, section and DoSeiban of the
      // selected row.
      if (!seibTbl.GetSQL("select SEIBAN from " + AppStartup.SeibTbl + " where " + SqlHelper.MakeSeibEStr(dSeiban, UiMessages.ConvI(dBEda), ""), false))
      {
        TSeibRc seibRc = default(TSeibRc);
        seibRc.Seiban = dSeiban;
        seibRc.BEda = UiMessages.ConvI(dBEda);
        seibRc.HLevel = 3;
        seibRc.NDate = nDate;
        seibRc.KVol = UiMessages.ConvD((object)dVol);
        seibRc.Code = teikRec.Code;
        seibRc.Bumo = teikRec.Bumo;
        seibRc.DoSeiban = teikRec.DoSeiban;
        seibTbl.Insert(seibRc, TDMode.New, true);
      }

      // Stored in the form field before copying and not used again in this method.
      maxJEda = SqlHelper.GetMaxJEda1(dSeiban, UiMessages.ConvI(dBEda));
      // Copying starts from the NextEda of the selected row, with the chosen date and quantity.
      // errText is reused as the out parameter, so the section messages it held are replaced, and
      // its new value is not read here.
      CopyChildRows(dSeiban, dBEda, "", nDate, nextEda, UiMessages.ConvD((object)dVol), dPCode, 0, copyMode, out errText, dJEda, dProjNextEda, NewMode);

      if (teikRec.GetSQLw("select JEDA,CODE,NAME,PCODE,ITEMKUBU,TEKIYOU,INPUTDATE,INPUTUSER from " + AppStartup.TeikTbl + teikWhere))
      {
        do
        {
          // A code whose head, up to and including CodeHeadKugiri, equals the head MakeCodeHead
          // builds for this order is cleared, but only for item kinds 1 and 2. This lets the next
          // registration generate those codes again.
          if (TextExtensions.Substr(teikRec.Code, 0, TextExtensions.Pos(teikRec.Code, SystemSettings.CodeHeadKugiri, false) + 1) == projCalculator.MakeCodeHead(dSeiban, teikRec.Name, teikRec.ItemKubu)
            && TextExtensions.In(teikRec.ItemKubu, new[] { 1, 2 }))
          {
            teikRec.Code = "";
          }
          // Every row in this pass is marked "ok", which replaces both ModifyTag and any error
          // text.
          teikRec.Description = "ok";
        }
        while (teikRec.Next());
        // Post is called once after the loop here, while the first pass posts each row inside its
        // loop.
        teikRec.Post(true, false, true);
      }

      // The status filter is unchecked before the main grid is reloaded for the order, so the
      // reload is not narrowed by it.
      StatusFilterCheck.Checked = false;
      MainDh.GetSiboriData(" SEIBAN=" + SqlHelper.MojiIns(dSeiban));
      Redisplay(0);
      teikRec.Free();
    }

    private void ResetTeikInputs(object sender, System.EventArgs e)
    {
      // While the main grid, or a grid whose AlterDh is the main grid, holds an unsaved new row, a
      // warning is shown and the panel is not toggled.
      if ((ActiveDh == MainDh || ActiveDh.AlterDh == MainDh))
      {
        if (TextExtensions.In(ActiveDh.Database.DbState, new[] { DataRowState.Added }))
        {
          UiMessages.MsgS(MessageTranslator.TransMsg(38773) + "\r\n" + MessageTranslator.TransMsg(38774));
          return;
        }
      }

      teikPanelSwitcher.Switch(EditTeikPCode);
      // Opening the template panel from any grid other than SubDh moves to the sub tab.
      if (teikPanelSwitcher.Visible && ActiveDh != SubDh)
      {
        TabCntMain.SelectedTab = TabSub;
      }
      // The new-order set and the existing-order set are both reset to the same defaults: step 1,
      // branch 0, project step 1, and empty code, order, quantity and date. The date editors are
      // made editable again.
      EditTeikPCodeNew._StrVal = "";
      EditTeikJEdaNew._StrVal = "1";
      EditTeikSeibanNew._StrVal = "";
      EditTeikBEdaNew._StrVal = "0";
      EditTeikProjJEdaNew._StrVal = "1";
      EditTeikKVolNew._StrVal = "";
      EditTeikNDateNew._StrVal = "";
      EditTeikNDateNew.EditDbEdt0.ReadOnly = false;
      EditTeikNDateNew.EditDbEdt0.BackColor = System.Drawing.SystemColors.Window;

      EditTeikPCode._StrVal = "";
      EditTeikJEda._StrVal = "1";
      EditTeikSeiban._StrVal = "";
      EditTeikBEda._StrVal = "0";
      EditTeikProjJEda._StrVal = "1";
      EditTeikKVol._StrVal = "";
      EditTeikNDate._StrVal = "";
      EditTeikNDate.EditDbEdt0.ReadOnly = false;
      EditTeikNDate.EditDbEdt0.BackColor = System.Drawing.SystemColors.Window;
    }

    // BtnInfo shows or hides the master-info panel (PnlInfo) as BtnTeikMaster does the template
    // panel; when it opens, the add tab takes the order number of the selected row.
    private void LoadSelectedSeiban(object sender, System.EventArgs e)
    {
      editPanelSwitch.Switch(EdSeiban);
      if (editPanelSwitch.Visible)
      {
        // Read only when the switch leaves the panel visible, so closing it leaves EdSeiban as it
        // was.
        EdSeiban._StrVal = ActiveDh.Database.Seiban;
      }
    }

    // BtnMInfoSettei: the lead and duration editors are bound to DefProjLead and DefProjKouki;
    // validating them commits what was typed into the settings.
    private void ValidateEditors(object sender, System.EventArgs e)
    {
      ValidateChildren();
    }

    private void SaveTeikEntry(object sender, System.EventArgs e)
    {
      bool commit = false;
      // The sender is cast to Button, so this handler must only be attached to buttons. The name
      // "BtnNewFromTeik" selects the New editor set and the branch that may start a project, and
      // any other button uses the existing-order set.
      bool alterMode = ((Button)sender).Name == "BtnNewFromTeik";
      try
      {
        // The same label, message 34911, is passed to BeginTrans, EndTrans and RBTransErr.
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(34911), true);
        ProjectTable DBN01 = new ProjectTable();
        string teikPCode, teikJEda, teikSeiban, teikBEda, teikNDateStr, teikProjJEda;
        decimal teikKVol;
        if (!alterMode)
        {
          teikPCode = EditTeikPCode._StrVal;
          teikJEda = EditTeikJEda._StrVal;
          teikSeiban = EditTeikSeiban._StrVal;
          teikBEda = EditTeikBEda._StrVal;
          teikNDateStr = UiMessages.SetDateFormat(EditTeikNDate._StrVal);
          teikKVol = UiMessages.ConvD(EditTeikKVol._StrVal);
          teikProjJEda = EditTeikProjJEda._StrVal;
        }
        else
        {
          teikPCode = EditTeikPCodeNew._StrVal;
          teikJEda = EditTeikJEdaNew._StrVal;
          teikSeiban = EditTeikSeibanNew._StrVal;
          teikBEda = EditTeikBEdaNew._StrVal;
          teikNDateStr = UiMessages.SetDateFormat(EditTeikNDateNew._StrVal);
          teikKVol = UiMessages.ConvD(EditTeikKVolNew._StrVal);
          teikProjJEda = EditTeikProjJEdaNew._StrVal;
        }
        // With no template code entered, the code comes from the only template row that has
        // NEXTEDA 0 and TEKIYOU set. More than one such row or none exits. The chosen code is
        // written back into the editor set in use.
        if (TextExtensions.isNull(teikPCode))
        {
          ItemLedger teikLedger = new ItemLedger();
          teikLedger.GetSQL("select PCODE,JEDA from " + AppStartup.TeikTbl + " where NEXTEDA=0 and " + SqlHelper.IsNotNull("TEKIYOU"), false);
          if (teikLedger.RecordCount_Old > 1)
          {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(42971));
          }
          else if (teikLedger.RecordCount_Old == 0)
          {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(35169));
          }
          teikPCode = teikLedger.PCode;
          if (!alterMode) { EditTeikPCode._StrVal = teikPCode; } else { EditTeikPCodeNew._StrVal = teikPCode; }
        }
        if (TextExtensions.isNull(teikJEda))
        {
          //工程№が入力されていません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42941));
        }
        else if (SqlHelper.GetInt("select count(PCODE) from " + AppStartup.TeikTbl + " where JEDA=" + UiMessages.ConvI(teikJEda) + " and PCODE=" + SqlHelper.MojiIns(teikPCode)) <= 0)
        {
          //工程情報へのリンクが正しくありません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42972) + "\r\n" + MessageTranslator.TransMsg(33823) + "=" + teikPCode + ", " + MessageTranslator.TransMsg(2278) + "=" + teikJEda);
        }
        else if (SqlHelper.GetInt("select count(PCODE) from " + AppStartup.TeikTbl + " where JEDA=" + UiMessages.ConvI(teikJEda) + " and PCODE=" + SqlHelper.MojiIns(teikPCode) + " and " + SqlHelper.IsNotNull("TEKIYOU")) <= 0)
        {
          //工程情報への工程№が表示対象ではありません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42973) + "\r\n" + MessageTranslator.TransMsg(33823) + "=" + teikPCode + ", " + MessageTranslator.TransMsg(2278) + "=" + teikJEda);
        }
        // Runs after the count queries, which already used the converted step number. An entry
        // that converts to zero or less is rejected here.
        if (UiMessages.ConvI(teikJEda) <= 0)
        {
          //工程№が数値以外です。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42942));
        }
        if (TextExtensions.isNull(teikSeiban))
        {
          //品番なし工程へのエラー：製番が入力されていません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42943));
        }
        if (TextExtensions.isNull(teikBEda))
        {
          //品番なし工程へのエラー：工程楔が入力されていません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42944));
        }
        if (TextExtensions.isNull(teikNDateStr))
        {
          //品番なし工程へのエラー：納期が入力されていません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42945));
        }
        if (TextExtensions.isNull((object)teikKVol))
        {
          //品番なし工程へのエラー：数が入力されていません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42974));
        }
        // The check uses the integer conversion of the quantity, not the decimal value.
        if (UiMessages.ConvI((object)teikKVol) <= 0)
        {
          //品番なし工程へのエラー：数量は0を超える数を入力してください。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(43008));
        }
        if (TextExtensions.isNull(teikProjJEda))
        {
          //品番なし工程へのエラー：工程追加楔が入力されていません。
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42976));
        }
        // The project step must be positive here, though the branch for a missing project may
        // later change 1 to "0".
        if (UiMessages.ConvI(teikProjJEda) <= 0)
        {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(42977));
        }

        // An invalid date cancels through CancelProc instead of exiting with an error message.
        if (!UiMessages.IsDate(teikNDateStr, true, true))
        {
          AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
        }

        //
        //子工程が既に振分済みになっていないか？
        //
        string sss01 = "select t1.PCODE from " + AppStartup.TeikTbl + " t1," + AppStartup.TeikTbl + " t2," + AppStartup.PrtsTbl + " p where t1.NEXTEDA=t2.JEDA and p.CODE=t2.CODE and p.KCODE=t1.CODE and " + SqlHelper.IsNotNull("t1.TEKIYOU") + " and " + SqlHelper.IsNotNull("t2.TEKIYOU") + " and t1.PCODE=" + SqlHelper.MojiIns(teikPCode) + " and t2.PCODE=" + SqlHelper.MojiIns(teikPCode);
        // sss01 finds template steps whose NEXTEDA points to another step of the same template,
        // where a parts record has the later step's code as parent and the earlier step's code as
        // KCODE. When any exist, SubDh is filtered to those pairs and the operation exits.
        if (TextExtensions.isNotNull(SqlHelper.GetStr(sss01)))
        {
          SubDh.BtnAll.Checked = false;
          string sss03 = "";
          ItemLedger DBN02 = new ItemLedger();
          if (DBN02.GetSQL("select distinct t2.JEDA,p.KCODE from " + AppStartup.TeikTbl + " t2," + AppStartup.PrtsTbl + " p where p.CODE=t2.CODE and " + SqlHelper.IsNotNull("t2.TEKIYOU") +
                       " and t2.PCODE=" + SqlHelper.MojiIns(teikPCode), false))
          {
            do
            {
              // Builds one term per parts link. For example, step 2 with code B and a part whose
              // KCODE is A gives "(NEXTEDA=2 and CODE=" followed by A quoted by MojiIns and ")".
              // With no rows sss03 stays empty, and AndPlus receives an empty string.
              sss03 = SqlHelper.PlusOr(sss03) + "(NEXTEDA=" + DBN02.JobBranch +
                       " and CODE=" + SqlHelper.MojiIns(DBN02.KCode) + ")";
            }
            while (DBN02.Next());
            sss03 = "(" + sss03 + ")";
          }
          DBN02.Free();
          SubDh.GetSiboriData(" " + SqlHelper.IsNotNull("TEKIYOU") + " and PCODE=" + SqlHelper.MojiIns(teikPCode) + SqlHelper.AndPlus(sss03));
          AppStartup.Err.Exit(MessageTranslator.TransMsg(19409) + "\r\n" + MessageTranslator.TransMsg(35622));
        }

        string sss04 = "select PCODE from " + AppStartup.TeikTbl + " where NEXTEDA=0 and ((not(DOSEIBAN=2 )) and (not(DOSEIBAN=4 ))) and " + SqlHelper.IsNotNull("TEKIYOU") + " and PCODE=" + SqlHelper.MojiIns(teikPCode);
        // Final steps whose DOSEIBAN is neither 2 nor 4 block registration. SubDh is filtered to
        // show them before exiting.
        if (TextExtensions.isNotNull(SqlHelper.GetStr(sss04)))
        {
          SubDh.BtnAll.Checked = false;
          SubDh.GetSiboriData(" NEXTEDA=0 and ((not(DOSEIBAN=2 )) and (not(DOSEIBAN=4 ))) and " + SqlHelper.IsNotNull("TEKIYOU") + " and PCODE=" + SqlHelper.MojiIns(teikPCode));
          AppStartup.Err.Exit(MessageTranslator.TransMsg(35623) + "\r\n" + MessageTranslator.TransMsg(1872));
        }

        // Copy mode 0 needs an explicit confirmation, and declining it cancels.
        if (modeComboBox.SelectedIndex == 0 &&
          !UiMessages.MsgDlg(MessageTranslator.TransMsg(20575) + "\r\n" + MessageTranslator.TransMsg(20576) + "\r\n" + MessageTranslator.TransMsg(20577)))
        {
          AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
        }
        // The query returns one row for each step number that appears more than once among the
        // named rows of the template. Any value it yields is therefore above 1 because of the
        // HAVING clause.
        if (SqlHelper.GetInt("select count(JEDA) from " + AppStartup.TeikTbl + " where " + SqlHelper.IsNotNull("TEKIYOU") +
          " and PCODE=" + SqlHelper.MojiIns(teikPCode) + " and " + SqlHelper.IsNotNull("NAME") +
          " group by JEDA having count(JEDA)>1") > 1)
        {
          AppStartup.Err.Exit(MessageTranslator.TransMsg(19181));
        }
        //
        //生産情報への重複登録はできますか？
        //
        if (!SystemSettings.CanInputSameSeiban && SqlHelper.GetInt("Select Count(*) From " + AppStartup.SeibTbl + " Where SEIBAN=" + SqlHelper.MojiIns(teikSeiban)) > 0)
          AppStartup.Err.Exit(MessageTranslator.TransMsg(35149) + "\r\n" + MessageTranslator.TransMsg(35171) + "\r\n" + MessageTranslator.TransMsg(2312) + teikSeiban);


        // A non-empty value later means an existing project row was matched, and it sets
        // commitAfter.
        string msgAfterStr = "";
        // For an existing order the project must already have rows for this order and branch,
        // including the requested project step. Otherwise the operation exits.
        if (!alterMode)
        {
          if (TextExtensions.isNotNull(SqlHelper.GetStr(
            "select SEIBAN from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeSeibEStr(teikSeiban, UiMessages.ConvI(teikBEda), ""))))
          {
            if (TextExtensions.isNull(SqlHelper.GetStr(
              "select SEIBAN from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(teikSeiban, UiMessages.ConvI(teikBEda), UiMessages.ConvI(teikProjJEda), 0, ""))))
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(42978) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + teikSeiban + ", " + MessageTranslator.TransMsg(12880) + "=" + teikBEda + ", " + MessageTranslator.TransMsg(2278) + "=" + teikProjJEda);
            }
            // The filter reads the editors directly rather than the local copies. In this branch
            // both come from the same editor set.
            if (DBN01.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL from " + AppStartup.ProjTbl +
                " where SEIBAN=" + SqlHelper.MojiIns(this.EditTeikSeiban._StrVal) +
                " and BEDA=" + UiMessages.ConvI(this.EditTeikBEda._StrVal) +
                " and JEDA=" + UiMessages.ConvI(this.EditTeikProjJEda._StrVal) +
                " and RBAN=0", false))
            {
              string teikCode = SqlHelper.GetStr("select CODE from " + AppStartup.TeikTbl + " where PCODE=" + SqlHelper.MojiIns(this.EditTeikPCode._StrVal) +
                  " and JEDA=" + UiMessages.ConvI(this.EditTeikJEda._StrVal));
              string teikNDate = CalcMaeKouteiNDate(teikCode, DBN01);
              // Both dates are compared as strings, so they must share the format produced by
              // SetDateFormat. An entered date later than the date CalcMaeKouteiNDate returns from
              // the project row exits.
              if (teikNDateStr.CompareTo(teikNDate) > 0)
              {
                //
                //工程の納期は前工程の納期と同じか以前の日でなければなりません。
                //
                AppStartup.Err.Exit(MessageTranslator.TransMsg(54713));
              }
            }
            msgAfterStr = MessageTranslator.TransMsg(33805) + "\r\n" + MessageTranslator.TransMsg(33806) +
              "\r\n" + MessageTranslator.TransMsg(34912);
          }
          else
          {
            //プロジェクト情報にデータがありません。
            AppStartup.Err.Exit(MessageTranslator.TransMsg(42979) + "\r\n" +
              MessageTranslator.TransMsg(2277) + "=" + teikSeiban + ", " +
              MessageTranslator.TransMsg(12880) + "=" + teikBEda + ", " +
              MessageTranslator.TransMsg(2278) + "=" + teikProjJEda + "\r\n\r\n" +
              MessageTranslator.TransMsg(42980));
          }
        }
        // Project step 1 of the order and branch decides the path. If it exists, the requested
        // project step must exist and pass the same date check. If it does not exist, a requested
        // step of 1 becomes "0", and any other step exits.
        if (alterMode)
        {
          if (TextExtensions.isNotNull(SqlHelper.GetStr("select SEIBAN from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(teikSeiban, UiMessages.ConvI(teikBEda), 1, 0, ""))))
          {
            if (TextExtensions.isNull(SqlHelper.GetStr("select SEIBAN from " + AppStartup.ProjTbl + " where " + SqlHelper.MakeProjStr(teikSeiban, UiMessages.ConvI(teikBEda), UiMessages.ConvI(teikProjJEda), 0, ""))))
            {
              AppStartup.Err.Exit(MessageTranslator.TransMsg(42981) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + teikSeiban + ", " + MessageTranslator.TransMsg(12880) + "=" + teikBEda + ", " + MessageTranslator.TransMsg(2278) + "=" + teikProjJEda);
            }
            if (DBN01.GetSQL("select SEIBAN,BEDA,JEDA,NDATE,PDATE,KVOL from " + AppStartup.ProjTbl +
                " where SEIBAN=" + SqlHelper.MojiIns(this.EditTeikSeibanNew._StrVal) +
                " and BEDA=" + UiMessages.ConvI(this.EditTeikBEdaNew._StrVal) +
                " and JEDA=" + UiMessages.ConvI(this.EditTeikProjJEdaNew._StrVal) +
                " and RBAN=0", false))
            {
              string teikCode = SqlHelper.GetStr("select CODE from " + AppStartup.TeikTbl + " where PCODE=" + SqlHelper.MojiIns(this.EditTeikPCodeNew._StrVal) +
                  " and JEDA=" + UiMessages.ConvI(this.EditTeikJEdaNew._StrVal));
              string teikNDate = CalcMaeKouteiNDate(teikCode, DBN01);
              if (teikNDateStr.CompareTo(teikNDate) > 0)
              {
                //
                //工程の納期は前工程の納期と同じか以前の日でなければなりません。
                //
                AppStartup.Err.Exit(MessageTranslator.TransMsg(54713));
              }
            }
            msgAfterStr = MessageTranslator.TransMsg(33805) + "\r\n" + MessageTranslator.TransMsg(42120);
          }
          else if (UiMessages.ConvI(teikProjJEda) == 1)
          {
            teikProjJEda = "0";
          }
          else
          {
            AppStartup.Err.Exit(MessageTranslator.TransMsg(42982) + "\r\n" + MessageTranslator.TransMsg(2277) + "=" + teikSeiban + ", " + MessageTranslator.TransMsg(12880) + "=" + teikBEda + ", " + MessageTranslator.TransMsg(2278) + "=" + teikProjJEda);
          }
        }

        // commitAfter is true only when an existing project row was matched. Without a match,
        // message 35170 is used for the confirmation instead.
        bool commitAfter = false;
        if (TextExtensions.isNull(msgAfterStr))
        {
          msgAfterStr = MessageTranslator.TransMsg(35170);
        }
        else
        {
          commitAfter = true;
        }
        if (!UiMessages.MsgDlg(msgAfterStr))
        {
          AppStartup.Err.CancelProc(AppGlobals.cCancelMsg);
        }

        // DBN01 is reloaded with all columns for the project step. After the "0" substitution this
        // filters on step 0.
        DBN01.GetSQL("select * from " + AppStartup.ProjTbl +
              " where " + SqlHelper.MakeProjStr(teikSeiban, UiMessages.ConvI(teikBEda), UiMessages.ConvI(teikProjJEda), 0, ""), false);
        // Created on first use. TeikTouroku calls projCalculator when a row needs a new code, so
        // it must exist before that call.
        if (projCalculator == null) projCalculator = new AllocationManager(SystemSettings);

        // Runs before TeikTouroku and receives the negated commitAfter together with the quantity.
        projCalculator.CheckOyaProjJissekiAri(DBN01, DBN01.All, !commitAfter,
          true, false, teikKVol, true);
        TeikTouroku(teikPCode, teikJEda, teikSeiban,
                    teikBEda, teikNDateStr, teikKVol,
                    UiMessages.ConvI(teikProjJEda), alterMode);

        TabCntMain.SelectedTab = TabMain;
        //
        //手配情報を再表示
        //
        MainDh.GetSiboriDataByLinkSQL(SqlHelper.MakeSeibEStr(teikSeiban, UiMessages.ConvI(teikBEda), ""));

        CloseDPnl();
        // commit is set only after EndTrans returns, so the finally block clears inputs only for a
        // completed save.
        SqlHelper.EndTrans(MessageTranslator.TransMsg(34911));
        commit = true;
      }
      catch (Exception excp)
      {
        // Any exception thrown inside the try rolls back under the same label.
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(34911), excp);
      }
      finally
      {
        // After a failure the typed values stay for correction. After success only the editor set
        // that was used is reset to the defaults ResetTeikInputs uses.
        if (commit)
        {
          if (alterMode)
          {
            EditTeikPCodeNew._StrVal = "";
            EditTeikJEdaNew._StrVal = "1";
            EditTeikSeibanNew._StrVal = "";
            EditTeikBEdaNew._StrVal = "0";
            EditTeikProjJEdaNew._StrVal = "1";
            EditTeikKVolNew._StrVal = "";
            EditTeikNDateNew._StrVal = "";
            EditTeikNDateNew.EditDbEdt0.ReadOnly = false;
            EditTeikNDateNew.EditDbEdt0.BackColor = System.Drawing.SystemColors.Window;
          }
          else
          {
            EditTeikPCode._StrVal = "";
            EditTeikJEda._StrVal = "1";
            EditTeikSeiban._StrVal = "";
            EditTeikBEda._StrVal = "0";
            EditTeikProjJEda._StrVal = "1";
            EditTeikKVol._StrVal = "";
            EditTeikNDate._StrVal = "";
            EditTeikNDate.EditDbEdt0.ReadOnly = false;
            EditTeikNDate.EditDbEdt0.BackColor = System.Drawing.SystemColors.Window;
          }
        }
      }
    }

    private void NoOpHandler(object sender, System.EventArgs e)
    {
    }

    private void ApplySeibanSelection(object sender, System.EventArgs e)
    {
      // Nothing changes while the form's validation fails.
      if (!base.Validate())
      {
        return;
      }
      EditSeiban.SetBx();
      MainDh.DataKoushin();
      SetBtnAndSkipFlg(false);

      seibanPanelSwitcher.Switch(EditSeiban);

      // The top comes from the button, and the left edge is then moved to just left of it. For
      // example, a button at Left 200 with Width 20 puts the popup at Left 179.
      seibanPopup.Location = EditSeiban.EditDbBtn0.Location;
      seibanPopup.Left = EditSeiban.EditDbBtn0.Left - EditSeiban.EditDbBtn0.Width - 1;

      // The order and branch of the current main row are copied in only when the panel ends up
      // visible.
      if (seibanPanelSwitcher.Visible)
      {
        EditSeiban._StrVal = MainDh.Database.Seiban;
        EditBEda._StrVal = MainDh.Database.BEda.ToString();
      }


    }

    private void ReturnToMainTab()
    {
      TabCntMain.SelectedTab = TabMain;
      // When no edit is in progress and BtnModi000 is not checked, the button is clicked in code
      // so the main tab returns in that mode.
      if (!isEditing && !BtnModi000.Checked)
      {
        ClickInvoker.Click(BtnModi000, true);
      }
    }
  }
}

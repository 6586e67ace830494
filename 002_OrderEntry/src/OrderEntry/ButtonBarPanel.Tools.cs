/*
 * Event handlers for a docked settings panel, covering several editors. A twenty-row grid is
 * loaded from and saved to the MySelect1 to MySelect20 settings under a group key. Test buttons
 * call a web endpoint, and other buttons send or receive test mail through a cached mail helper.
 * Message and formula texts are edited per group, and formula texts swap bracketed field names for
 * captions on load and back on save. The Set member chooses which setting the shared controls
 * edit. Group keys come from combo boxes bound to EnvSetFrm.CBxGroup. FldCaptionToFldNameList must
 * be built by MakeFldCaptionToFldNameList before SaveFormulaText can map captions back.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;

namespace OrderEntry {
  public partial class ButtonBarPanel : DockContent {

    /// <summary>
    /// Fills GrdMySelect with the twenty stored rows for the group now selected in MySelectKindBox.
    /// Rows are always cleared first, so calling it again replaces the grid rather than appending
    /// to it.
    /// </summary>
    private void LoadMySelectGrid() {
      GrdMySelect.AllowUserToAddRows= true;
      GrdMySelect.Rows.Clear();

      // Four text columns plus the combo column make five, so after the first call this block is
      // skipped and the columns are built once per grid.
      if (GrdMySelect.ColumnCount< 5) {
        GrdMySelect.ColumnCount= 4;
        GrdMySelect.Columns[0].HeaderText= MessageTranslator.TransMsg(4083);
        GrdMySelect.Columns[1].HeaderText= MessageTranslator.TransMsg(4032);
        GrdMySelect.Columns[2].HeaderText= MessageTranslator.TransMsg(5356);
        GrdMySelect.Columns[3].HeaderText= MessageTranslator.TransMsg(5064);

        GrdMySelect.Columns[0].Width= 200;
        GrdMySelect.Columns[1].Width=  80;
        GrdMySelect.Columns[2].Width= 150;
        GrdMySelect.Columns[3].Width= 100;

        // Column 0 is read-only and RowToText skips it, so its contents are never saved back.
        GrdMySelect.Columns[0].ReadOnly= true;
        GrdMySelect.Columns[0].DefaultCellStyle.
          BackColor= AppGlobals.FixReadOnlyColor;

        // The fifth column is a drop-down whose list comes from SharedState.Vocabulary.AddDDList.
        // Its value is the last of the four comma-separated fields in a saved row.
        System.Windows.Forms.DataGridViewComboBoxColumn colH=
          new System.Windows.Forms.DataGridViewComboBoxColumn();
        string TxtS= MessageTranslator.TransMsg(29356);
        SharedState.Vocabulary.AddDDList(ref colH, TxtS, typeof(string), false);
        colH.HeaderText= MessageTranslator.TransMsg(29118);
        colH.ToolTipText= colH.HeaderText;
        colH.Width= 70;
        colH.FlatStyle= FlatStyle.Flat;
        GrdMySelect.Columns.Add(colH);
      }

      // MySelectKindBox shares the group list of EnvSetFrm.CBxGroup, so the key read below matches
      // the keys the other editors use.
      MySelectKindBox.DataSource= EnvSetFrm.CBxGroup.DataSource;
      MySelectKindBox.ValueMember= EnvSetFrm.CBxGroup.ValueMember;
      MySelectKindBox.DisplayMember= EnvSetFrm.CBxGroup.DisplayMember;

      CBMySelectAnd.Checked= NumberSettings.CBMySelectAndChecked;

      // Each MySelectN setting keeps one text per group key, and row N-1 is filled from MySelectN.
      // SaveMySelect_Click writes them back in the same order.
      string SelKey= messenger.ConvS(MySelectKindBox.SelectedValue);
      AddMySelectRow(DropDownNames.MySelect1.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect2.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect3.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect4.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect5.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect6.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect7.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect8.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect9.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect10.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect11.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect12.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect13.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect14.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect15.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect16.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect17.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect18.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect19.TextVal(SelKey));
      AddMySelectRow(DropDownNames.MySelect20.TextVal(SelKey));
      // Adding rows is allowed only while the stored rows are added, and is switched off again
      // once the grid is filled.
      GrdMySelect.AllowUserToAddRows= false;
      // Cleared after loading, so the rows that were just filled are not counted as user edits.
      GrdMySelect.Changed= false;
    }


//=== MySelect ===

    private void Reload_Click(Object sender, EventArgs e) {
      // Rebuilds the rows from the stored settings, which drops any unsaved grid edits.
      LoadMySelectGrid();
    }

    /// <summary>
    /// Joins the values of columns 1 and up with commas. Every value is prefixed with a comma and
    /// RemoveStart is given 1 for the extra leading one. With the five columns built above, values
    /// A, B, empty and NONE give "A,B,,NONE", the same shape as the blank row DeleteRow_Click
    /// appends.
    /// </summary>
    private string RowToText(int gridRow) {
      string TxtS= "";
      for (int i= 1;  i< GrdMySelect.ColumnCount;  i++) {
        TxtS += ","+ messenger.ConvS(GrdMySelect[i, gridRow].Value);
      }
      return TextExtensions.RemoveStart(TxtS, 1);
    }

    /// <summary>
    /// RowsSt is the step: the current row is moved to rw - 1. The loop runs upward, so after a
    /// move the next rw is past the new current index and the same row is not moved twice. Row 0 is
    /// left alone by the rw - RowsSt &gt;= 0 test.
    /// </summary>
    private void MoveRowUp_Click(Object sender, EventArgs e) {
      int RowsSt=           1;

      for (int rw= 0;  rw< GrdMySelect.Rows.Count;  rw++) {
        if (GrdMySelect.CurrentRow.Index== rw &&
            rw- RowsSt>= 0) {
          // The row is saved as text before it is removed, then rebuilt at the new index from that
          // text.
          string TxtS= RowToText(rw);
          GrdMySelect.Rows.RemoveAt(rw);
          GrdMySelect.Rows.Insert(rw- RowsSt);
          AddMySelectRow(TxtS, rw- RowsSt);
          // Row rw now holds the row that was pushed down, so its selection is cleared and the
          // current cell follows the moved row, keeping its column.
          GrdMySelect.Rows[rw].Selected= false;
          GrdMySelect.CurrentCell= GrdMySelect[
            GrdMySelect.CurrentCell.ColumnIndex,
            rw- RowsSt];
          GrdMySelect.EndEdit();

          // If the steps above leave 21 or more rows, the row at index 20 is dropped. This keeps
          // the grid to the twenty slots that SaveMySelect_Click writes back.
          if (GrdMySelect.Rows.Count>= 21) {
            GrdMySelect.Rows.RemoveAt(20);
          }
        }
      }
      GrdMySelect.Refresh();
    }

    /// <summary>
    /// Mirror of MoveRowUp_Click with RowsSt = -1, so the row goes to rw + 1. The loop runs from
    /// the bottom so that the moved row, now below rw, is not visited again. The last row fails the
    /// bounds test and stays put.
    /// </summary>
    private void MoveRowDown_Click(Object sender, EventArgs e) {
      int RowsSt=           -1;

      for (int rw= GrdMySelect.Rows.Count- 1;  rw>= 0;  rw--) {
        if (GrdMySelect.CurrentRow.Index== rw &&
            rw- RowsSt<= GrdMySelect.Rows.Count- 1) {
          string TxtS= RowToText(rw);
          GrdMySelect.Rows.RemoveAt(rw);
          GrdMySelect.Rows.Insert(rw- RowsSt);
          AddMySelectRow(TxtS, rw- RowsSt);
          GrdMySelect.Rows[rw].Selected= false;
          GrdMySelect.CurrentCell= GrdMySelect[
            GrdMySelect.CurrentCell.ColumnIndex,
            rw- RowsSt];
          GrdMySelect.EndEdit();

          if (GrdMySelect.Rows.Count>= 21) {
            GrdMySelect.Rows.RemoveAt(20);
          }
        }
      }
      GrdMySelect.Refresh();
    }

    /// <summary>
    /// Asks for confirmation, showing the row's text, and does nothing if the user declines.
    /// </summary>
    private void DeleteRow_Click(Object sender, EventArgs e) {
      if (!messenger.MsgDlg(MessageTranslator.TransMsg(29357)+ "\r\n"+ RowToText(GrdMySelect.CurrentRow.Index))) {
        return;
      }

      GrdMySelect.Rows.RemoveAt(GrdMySelect.CurrentRow.Index);
      // A blank row of three empty fields and NONE is appended at the end, so the grid still has
      // twenty rows for SaveMySelect_Click to read.
      AddMySelectRow(",,,NONE", GrdMySelect.RowCount);
      GrdMySelect.EndEdit();
    }

    /// <summary>
    /// Writes grid row i to MySelect(i+1) under the current group key, only where the stored text
    /// differs. RowToText reads rows 0 to 19, so the grid must hold at least twenty rows when this
    /// runs.
    /// </summary>
    private void SaveMySelect_Click(Object sender, EventArgs e) {
      string SelKey= messenger.ConvS(MySelectKindBox.SelectedValue);
      if (DropDownNames.MySelect1.TextVal(SelKey) != RowToText(0)) {
        DropDownNames.MySelect1.SetTxtVal(SelKey, RowToText(0));
      }
      if (DropDownNames.MySelect2.TextVal(SelKey) != RowToText(1)) {
        DropDownNames.MySelect2.SetTxtVal(SelKey, RowToText(1));
      }
      if (DropDownNames.MySelect3.TextVal(SelKey) != RowToText(2)) {
        DropDownNames.MySelect3.SetTxtVal(SelKey, RowToText(2));
      }
      if (DropDownNames.MySelect4.TextVal(SelKey) != RowToText(3)) {
        DropDownNames.MySelect4.SetTxtVal(SelKey, RowToText(3));
      }
      if (DropDownNames.MySelect5.TextVal(SelKey) != RowToText(4)) {
        DropDownNames.MySelect5.SetTxtVal(SelKey, RowToText(4));
      }
      if (DropDownNames.MySelect6.TextVal(SelKey) != RowToText(5)) {
        DropDownNames.MySelect6.SetTxtVal(SelKey, RowToText(5));
      }
      if (DropDownNames.MySelect7.TextVal(SelKey) != RowToText(6)) {
        DropDownNames.MySelect7.SetTxtVal(SelKey, RowToText(6));
      }
      if (DropDownNames.MySelect8.TextVal(SelKey) != RowToText(7)) {
        DropDownNames.MySelect8.SetTxtVal(SelKey, RowToText(7));
      }
      if (DropDownNames.MySelect9.TextVal(SelKey) != RowToText(8)) {
        DropDownNames.MySelect9.SetTxtVal(SelKey, RowToText(8));
      }
      if (DropDownNames.MySelect10.TextVal(SelKey) != RowToText(9)) {
        DropDownNames.MySelect10.SetTxtVal(SelKey, RowToText(9));
      }
      if (DropDownNames.MySelect11.TextVal(SelKey) != RowToText(10)) {
        DropDownNames.MySelect11.SetTxtVal(SelKey, RowToText(10));
      }
      if (DropDownNames.MySelect12.TextVal(SelKey) != RowToText(11)) {
        DropDownNames.MySelect12.SetTxtVal(SelKey, RowToText(11));
      }
      if (DropDownNames.MySelect13.TextVal(SelKey) != RowToText(12)) {
        DropDownNames.MySelect13.SetTxtVal(SelKey, RowToText(12));
      }
      if (DropDownNames.MySelect14.TextVal(SelKey) != RowToText(13)) {
        DropDownNames.MySelect14.SetTxtVal(SelKey, RowToText(13));
      }
      if (DropDownNames.MySelect15.TextVal(SelKey) != RowToText(14)) {
        DropDownNames.MySelect15.SetTxtVal(SelKey, RowToText(14));
      }
      if (DropDownNames.MySelect16.TextVal(SelKey) != RowToText(15)) {
        DropDownNames.MySelect16.SetTxtVal(SelKey, RowToText(15));
      }
      if (DropDownNames.MySelect17.TextVal(SelKey) != RowToText(16)) {
        DropDownNames.MySelect17.SetTxtVal(SelKey, RowToText(16));
      }
      if (DropDownNames.MySelect18.TextVal(SelKey) != RowToText(17)) {
        DropDownNames.MySelect18.SetTxtVal(SelKey, RowToText(17));
      }
      if (DropDownNames.MySelect19.TextVal(SelKey) != RowToText(18)) {
        DropDownNames.MySelect19.SetTxtVal(SelKey, RowToText(18));
      }
      if (DropDownNames.MySelect20.TextVal(SelKey) != RowToText(19)) {
        DropDownNames.MySelect20.SetTxtVal(SelKey, RowToText(19));
      }

      // Redraws the settings grid of EnvSetFrm from its top tree node, so the saved values show
      // there.
      EnvSetFrm.HyoujiGrid(EnvSetFrm.TrVw.TopNode, EnvSetFrm.TaishouAtr);
    }

    /// <summary>
    /// Stores the check box state for the current group key.
    /// </summary>
    private void OnSelectAndChecked(Object sender, EventArgs e) {
      string SelKey= messenger.ConvS(MySelectKindBox.SelectedValue);
      NumberSettings.SetCBMySelectAndChecked(SelKey, ((BindingCheckBox)sender).Checked);
    }

    /// <summary>
    /// Stores the negation of the sender's Checked value for the current group key.
    /// </summary>
    private void OnSelectAndUnchecked(Object sender, EventArgs e) {
      string SelKey= messenger.ConvS(MySelectKindBox.SelectedValue);
      NumberSettings.SetCBMySelectAndChecked(SelKey, !((BindingCheckBox)sender).Checked);
    }


//=== タブページ[Web連携] ===

    private void TestVersion_Click(Object sender, EventArgs e) {
      // Each test builds a new OproSession aimed at the URL typed in OPROCTextA, so no state
      // carries over between clicks.
      try {
        OproSession Wsu= new OproSession();
        Wsu.CGIUrl= OPROCTextA.Text;
        Wsu.Version.Exec();
        // On success, OPROCTextB shows the request URL and the returned Info on separate lines.
        string TxtS= MessageTranslator.TransMsg(29358)+ Wsu.Version.RequestUrl;
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29359));
        TxtS= TextExtensions.AddLine(TxtS, Wsu.Version.Info);
        OPROCTextB.Text= TxtS;
      } catch (Exception ex) {
        string TxtS= MessageTranslator.TransMsg(29360);
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29361));
        AppStartup.Err.Show(TxtS, ex, 0);
      }
    }

    /// <summary>
    /// Same steps as TestVersion_Click, but runs the ServerList request.
    /// </summary>
    private void TestServerList_Click(Object sender, EventArgs e) {
      try {
        OproSession Wsu= new OproSession();
        Wsu.CGIUrl= OPROCTextA.Text;
        Wsu.ServerList.Exec();
        string TxtS= MessageTranslator.TransMsg(29358)+ Wsu.ServerList.RequestUrl;
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29359));
        TxtS= TextExtensions.AddLine(TxtS, Wsu.ServerList.Info);
        OPROCTextB.Text= TxtS;
      } catch (Exception ex) {
        string TxtS= MessageTranslator.TransMsg(29362);
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29361));
        AppStartup.Err.Show(TxtS, ex, 0);
      }
    }

    /// <summary>
    /// Same steps as TestVersion_Click, but runs the PrinterList request.
    /// </summary>
    private void TestPrinterList_Click(Object sender, EventArgs e) {
      try {
        OproSession Wsu= new OproSession();
        Wsu.CGIUrl= OPROCTextA.Text;
        Wsu.PrinterList.Exec();
        string TxtS= MessageTranslator.TransMsg(29358)+ Wsu.PrinterList.RequestUrl;
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29359));
        TxtS= TextExtensions.AddLine(TxtS, Wsu.PrinterList.Info);
        OPROCTextB.Text= TxtS;
      } catch (Exception ex) {
        string TxtS= MessageTranslator.TransMsg(29363);
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29361));
        AppStartup.Err.Show(TxtS, ex, 0);
      }
    }

    /// <summary>
    /// Same steps as TestVersion_Click, but runs the ReConnectDB request.
    /// </summary>
    private void TestReconnectDb_Click(Object sender, EventArgs e) {
      try {
        OproSession Wsu= new OproSession();
        Wsu.CGIUrl= OPROCTextA.Text;
        Wsu.ReConnectDB.Exec();
        string TxtS= MessageTranslator.TransMsg(29358)+ Wsu.ReConnectDB.RequestUrl;
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29359));
        TxtS= TextExtensions.AddLine(TxtS, Wsu.ReConnectDB.Info);
        OPROCTextB.Text= TxtS;
      } catch (Exception ex) {
        string TxtS= MessageTranslator.TransMsg(29364);
        TxtS= TextExtensions.AddLine(TxtS, MessageTranslator.TransMsg(29361));
        AppStartup.Err.Show(TxtS, ex, 0);
      }
    }

//=== メール送信メッセージ ===

    private void LoadMessageFields(Object sender, EventArgs e) {
      // Binds the group combo to the shared group list and then shows the message text stored for
      // the selected group.
      YobidasiBtnKindBox.DataSource= EnvSetFrm.CBxGroup.DataSource;
      YobidasiBtnKindBox.ValueMember= EnvSetFrm.CBxGroup.ValueMember;
      YobidasiBtnKindBox.DisplayMember= EnvSetFrm.CBxGroup.DisplayMember;

      string SelKey= messenger.ConvS(YobidasiBtnKindBox.SelectedValue);

      // A null Set is treated as MailMessageOrder. Any other value not listed leaves the label and
      // text box unchanged.
      if (Set== null ||
          Set== DropDownNames.MailMessageOrder) {
        MessageLabel.Text= DropDownNames.MailMessageOrder.Title;
        MessageTextBox.Text= DropDownNames.MailMessageOrder.TextVal(SelKey);
      } else if (Set== DropDownNames.MailMessageWork) {
        MessageLabel.Text= DropDownNames.MailMessageWork.Title;
        MessageTextBox.Text= DropDownNames.MailMessageWork.TextVal(SelKey);
      } else if (Set== DropDownNames.MailMessageGaic) {
        MessageLabel.Text= DropDownNames.MailMessageGaic.Title;
        MessageTextBox.Text= DropDownNames.MailMessageGaic.TextVal(SelKey);
      } else if (Set== DropDownNames.MailMessageCons) {
        MessageLabel.Text= DropDownNames.MailMessageCons.Title;
        MessageTextBox.Text= DropDownNames.MailMessageCons.TextVal(SelKey);
      } else if (Set== DropDownNames.MailMessagePlanList) {
        MessageLabel.Text= DropDownNames.MailMessagePlanList.Title;
        MessageTextBox.Text= DropDownNames.MailMessagePlanList.TextVal(SelKey);
      } else if (Set== DropDownNames.MailMessageSeikNaiji) {
        MessageLabel.Text= DropDownNames.MailMessageSeikNaiji.Title;
        MessageTextBox.Text= DropDownNames.MailMessageSeikNaiji.TextVal(SelKey);
      } else if (Set== DropDownNames.MailMessageIrai) {
        MessageLabel.Text= DropDownNames.MailMessageIrai.Title;
        MessageTextBox.Text= DropDownNames.MailMessageIrai.TextVal(SelKey);
      }
    }

    /// <summary>
    /// Uses the same Set selection as LoadMessageFields, so the text is written back to the entry
    /// it was loaded from. It writes only when the text changed, then redraws the EnvSetFrm grid.
    /// </summary>
    private void SaveMessageFields(Object sender, EventArgs e) {
      string SelKey= messenger.ConvS(YobidasiBtnKindBox.SelectedValue);

      if (Set== null ||
          Set== DropDownNames.MailMessageOrder) {
        if (DropDownNames.MailMessageOrder.TextVal(SelKey) != MessageTextBox.Text) {
          DropDownNames.MailMessageOrder.SetTxtVal(SelKey, MessageTextBox.Text);
        }
      } else if (Set== DropDownNames.MailMessageWork) {
        if (DropDownNames.MailMessageWork.TextVal(SelKey) != MessageTextBox.Text) {
          DropDownNames.MailMessageWork.SetTxtVal(SelKey, MessageTextBox.Text);
        }
      } else if (Set== DropDownNames.MailMessageGaic) {
        if (DropDownNames.MailMessageGaic.TextVal(SelKey) != MessageTextBox.Text) {
          DropDownNames.MailMessageGaic.SetTxtVal(SelKey, MessageTextBox.Text);
        }
      } else if (Set== DropDownNames.MailMessageCons) {
        if (DropDownNames.MailMessageCons.TextVal(SelKey) != MessageTextBox.Text) {
          DropDownNames.MailMessageCons.SetTxtVal(SelKey, MessageTextBox.Text);
        }
      } else if (Set== DropDownNames.MailMessagePlanList) {
        if (DropDownNames.MailMessagePlanList.TextVal(SelKey) != MessageTextBox.Text) {
          DropDownNames.MailMessagePlanList.SetTxtVal(SelKey, MessageTextBox.Text);
        }
      } else if (Set== DropDownNames.MailMessageSeikNaiji) {
        if (DropDownNames.MailMessageSeikNaiji.TextVal(SelKey) != MessageTextBox.Text) {
          DropDownNames.MailMessageSeikNaiji.SetTxtVal(SelKey, MessageTextBox.Text);
        }
      } else if (Set== DropDownNames.MailMessageIrai) {
        if (DropDownNames.MailMessageIrai.TextVal(SelKey) != MessageTextBox.Text) {
          DropDownNames.MailMessageIrai.SetTxtVal(SelKey, MessageTextBox.Text);
        }
      }

      EnvSetFrm.HyoujiGrid(EnvSetFrm.TrVw.TopNode, EnvSetFrm.TaishouAtr);
    }


    /// <summary>
    /// Before sending, the user must confirm a prompt that shows the current helper's sender
    /// address and receive address.
    /// </summary>
    private void SendTestMail_Click(Object sender, EventArgs e) {
      if (!messenger.MsgDlg(MessageTranslator.TransMsg(41027)+ "\r\n\r\n"+
        MessageTranslator.TransMsg(41028)+
        DbHelperA.mailer.Smtp.MsgSendFromAdr+ "\r\n"+ MessageTranslator.TransMsg(41029)+
        DbHelperA.mailer.POP3Rc.POPReceivAdr)) {
        return;
      }

      // When EnvSetFrm.Grid.HenkouAri is set, BtnPBumoHide is clicked programmatically before the
      // mail is built.
      if (EnvSetFrm.Grid.HenkouAri) {
        SharedState.Vocabulary.Click((Button)BtnPBumoHide);
      }

      try {
        // The test mail goes to the POP receive address of DbHelperA. It uses the string values of
        // PBumoValueB and PBumoValueC and an empty list, so the send runs with the helper that
        // BtnKakusi_Click last chose.
        TMailRc MR= new TMailRc(DbHelperA.mailer, DbHelperA.mailer.POP3Rc.POPReceivAdr,
          PBumoValueB._StrVal, PBumoValueC._StrVal, new System.Collections.Generic.List<string>());
        DbHelperA.mailer.SendMailRc(MR);
      } catch (Exception ex) {
        messenger.MsgS(MessageTranslator.TransMsg(41031)+ "\r\n"+
          MessageTranslator.TransMsg(41032)+ ex.Message);
        // The error has already been shown in the message, so the shared error list is emptied and
        // does not keep it.
        AppStartup.Err.ErrList.Clear();
      }
    }

    private void ReceiveMail_Click(Object sender, EventArgs e) {
      // Receiving is refused while the MsgSendFromAdr server kind is selected, and a message
      // explains this instead.
      if (Set== DropDownNames.MsgSendFromAdr) {
        messenger.MsgS(MessageTranslator.TransMsg(41033));
        return;
      }

      if (!messenger.MsgDlg(MessageTranslator.TransMsg(41034))) {
        return;
      }

      if (EnvSetFrm.Grid.HenkouAri) {
        SharedState.Vocabulary.Click((Button)BtnPBumoHide);
      }

      try {
        string err, errMsg;
        // ReceiveSCM takes every POP3 setting of the current helper. It reports problems through
        // err and errMsg, and its returned string is shown only in the failure message.
        string RcvFl= DbHelperA.mailer.ReceiveSCM(DbHelperA.mailer.POP3Rc.POPServerName,
          DbHelperA.mailer.POP3Rc.POPPort, DbHelperA.mailer.POP3Rc.POPUserName,
          DbHelperA.mailer.POP3Rc.POPReceivAdr, DbHelperA.mailer.POP3Rc.POPPassword,
          DbHelperA.mailer.POP3Rc.ReceiveDataFolder, DbHelperA.mailer.POP3Rc.POPUseSSL,
          out err, out errMsg);
        // A non-empty errMsg counts as failure even though no exception was thrown. Otherwise the
        // success message is shown.
        if (TextExtensions.isNotNull(errMsg)) {
          messenger.MsgS(MessageTranslator.TransMsg(41035)+ "\r\n\r\n"+
            MessageTranslator.TransMsg(41448)+ err+ "\r\n"+
            MessageTranslator.TransMsg(42028)+ errMsg+ "\r\n"+ RcvFl);
        } else {
          messenger.MsgS(MessageTranslator.TransMsg(41197));
        }
      } catch (Exception ex) {
        // On an exception, the message names the titles of the POP3 server name, user name and
        // password settings, followed by the exception text.
        messenger.MsgS(MessageTranslator.TransMsg(41037)+ "\r\n\r\n"+
          DropDownNames.POP3ServerName_Host.Title+ MessageTranslator.TransMsg(41038)+ "\r\n"+
          DropDownNames.POP3UserName_Host.Title+ MessageTranslator.TransMsg(41038)+ "\r\n"+
          DropDownNames.POP3Password_Host.Title+ MessageTranslator.TransMsg(41039)+ "\r\n\r\n"+
          MessageTranslator.TransMsg(41032)+ ex.Message);
        AppStartup.Err.ErrList.Clear();
      }
    }

    /// <summary>
    /// Chooses the mail helper for the server kind in Set. One OrderDataExchange per kind (Host,
    /// Trml, Other) is created on first use and cached in DbHelperB, DbHelperC or DbHelperD.
    /// DbHelperA then points at the cached one, so repeat clicks reuse it. For any other Set,
    /// DbHelperA keeps what it already held.
    /// </summary>
    public void BtnKakusi_Click(object sender, EventArgs e) {
      if (Set== DropDownNames.MsgSendFromAdr_Host) {
        if (DbHelperB== null) {
          DbHelperB= new OrderDataExchange(TMailServerInfo.Host, NumberSettings);
        }
        DbHelperA= DbHelperB;
      } else if (Set== DropDownNames.MsgSendFromAdr_Trml) {
        if (DbHelperC== null) {
          DbHelperC= new OrderDataExchange(TMailServerInfo.Trml, NumberSettings);
        }
        DbHelperA= DbHelperC;
      } else if (Set== DropDownNames.MsgSendFromAdr) {
        if (DbHelperD== null) {
          DbHelperD= new OrderDataExchange(TMailServerInfo.Other, NumberSettings);
        }
        DbHelperA= DbHelperD;
      }

      PBumoValueA.EditorWidth=         343;
      PBumoValueD.EditorWidth=         343;
      PBumoValueB.EditorWidth=         819;
      PBumoValueC.EditorWidth=         819;
      // The sender and receive address fields show the chosen helper's values and are made
      // read-only, so they change only when the helper changes.
      PBumoValueA._StrVal=          DbHelperA.mailer.Smtp.MsgSendFromAdr;
      PBumoValueD._StrVal=          DbHelperA.mailer.POP3Rc.POPReceivAdr;
      PBumoValueA.ReadOnly= true;
      PBumoValueD.ReadOnly= true;
    }

    /// <summary>
    /// Drops all cached helpers, so the BtnKakusi click below builds a new one for the current
    /// server kind. EnvSetFrm.Touroku runs first, so the new object is created only after that
    /// call.
    /// </summary>
    private void ResetServerSelection_Click(Object sender, EventArgs e) {
      DbHelperA= null;
      DbHelperB= null;
      DbHelperC= null;
      DbHelperD= null;

      EnvSetFrm.Touroku();
      SharedState.Vocabulary.Click((Button)BtnKakusi);
    }


//=== PBumoMeisai,PBumoHint ===

    private void PasteFieldName_Click(Object sender, EventArgs e) {
      // When TextExtensions.isNull reports PBumoComboB as empty, a message is shown and nothing is
      // pasted.
      if (TextExtensions.isNull(PBumoComboB)) {
        messenger.MsgS(MessageTranslator.TransMsg(44567));
        return;
      }
      // Inserts the chosen caption in brackets at the caret. SaveFormulaText later turns bracketed
      // captions into field names.
      PBumoTextBox.Paste("["+ PBumoComboB.Text+ "]");
      PBumoTextBox.Focus();
    }

    /// <summary>
    /// Works in two directions. With kiyu true, it maps a caption to its field name through
    /// FldCaptionToFldNameList and returns the input unchanged when there is no entry. With kiyu
    /// false, the first argument is a field name, and its caption is read from TblName, or from
    /// AppStartup.SlipTbl when TblName is empty.
    /// </summary>
    private string ResolveFieldCaption(string caption, bool kiyu= true, string TblName= "") {
      string Des= caption;
      if (kiyu) {
        if (FldCaptionToFldNameList.ContainsKey(caption)) {
          Des= FldCaptionToFldNameList[caption];
        }
      } else {
        if (TextExtensions.isNull(TblName)) {
          TblName= AppStartup.SlipTbl;
        }
        Des= AppStartup.Teigi.GetField(TblName, caption).Caption;
        // A caption equal to the name, or an empty one, means the table gave nothing useful. NAME
        // and WNAME are then looked up in the head and work tables, KVOLZAN and STIMEVOL take
        // translated texts, and any other name is returned as it is. For example, NAME looked up
        // in the slip table falls through to the head table's caption.
        if (Des== caption || TextExtensions.isNull(Des)) {
          if (caption== "NAME") {
            Des= AppStartup.Teigi.GetField(AppStartup.HeadTbl, caption).Caption;
          } else if (caption== "WNAME") {
            Des= AppStartup.Teigi.GetField(AppStartup.WorkTbl, caption).Caption;
          } else if (caption== "KVOLZAN") {
            Des= MessageTranslator.TransMsg(33165);
          } else if (caption== "STIMEVOL") {
            Des= MessageTranslator.TransMsg(3236);
          } else {
            Des= caption;
          }
        }
      }
      return Des;
    }

    /// <summary>
    /// Saves the editor text for the group chosen in PBumoComboA into the entry named by Set. Any
    /// other Set saves nothing.
    /// </summary>
    private void SaveFormulaText(Object sender, EventArgs e) {
      string SelKey= messenger.ConvS(PBumoComboA.SelectedValue);

      string TxtS= PBumoTextBox.Text;
      if (Set== DropDownNames.PBumoMeisaiChange) {
        // An empty editor saves the setting's default value instead.
        if (TextExtensions.isNull(TxtS)) {
          TxtS= messenger.ConvS(DropDownNames.PBumoMeisaiChange.DefVal);
        }
        // Every bracketed caption becomes its bracketed field name. If CODE's caption is Item, the
        // text "[Item] x2" is stored as "[CODE] x2". A caption with no map entry stays as typed,
        // so the map must already be built.
        foreach (System.Collections.Generic.KeyValuePair<string, string> dic in FldCaptionToFldNameList) {
          if (TxtS.Contains("["+ dic.Key+ "]")) {
            TxtS= TxtS.Replace("["+ dic.Key+ "]", "["+ dic.Value+ "]");
          }
        }
        if (DropDownNames.PBumoMeisaiChange.TextVal(SelKey) != TxtS) {
          DropDownNames.PBumoMeisaiChange.SetTxtVal(SelKey, TxtS);
        }
      } else if (Set== DropDownNames.PBumoHintChange) {
        if (TextExtensions.isNull(TxtS)) {
          TxtS= messenger.ConvS(DropDownNames.PBumoHintChange.DefVal);
        }
        foreach (System.Collections.Generic.KeyValuePair<string, string> dic in FldCaptionToFldNameList) {
          if (TxtS.Contains("["+ dic.Key+ "]")) {
            TxtS= TxtS.Replace("["+ dic.Key+ "]", "["+ dic.Value+ "]");
          }
        }
        if (DropDownNames.PBumoHintChange.TextVal(SelKey) != TxtS) {
          DropDownNames.PBumoHintChange.SetTxtVal(SelKey, TxtS);
        }
      }
    }


    /// <summary>
    /// Rebuilds the caption-to-field-name map with 21 entries: 19 captions from the slip, head and
    /// work tables, and two translated texts for KVOLZAN and STIMEVOL. Captions are the keys, so
    /// each must be distinct for the reverse mapping in SaveFormulaText to be unambiguous.
    /// </summary>
    public void MakeFldCaptionToFldNameList() {
      FldCaptionToFldNameList.Clear();
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "CODE").Caption, "CODE");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.HeadTbl, "NAME").Caption, "NAME");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "KVOL").Caption, "KVOL");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "PORDER").Caption, "PORDER");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "PEDA").Caption, "PEDA");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "KBAN").Caption, "KBAN");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "SEIBAN").Caption, "SEIBAN");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "BEDA").Caption, "BEDA");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "DTIME").Caption, "DTIME");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "STIME").Caption, "STIME");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "NDATE").Caption, "NDATE");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "PDATE").Caption, "PDATE");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "DDATE").Caption, "DDATE");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "WCODE").Caption, "WCODE");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.WorkTbl, "WNAME").Caption, "WNAME");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "BUMO").Caption, "BUMO");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "VENDOR").Caption, "VENDOR");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "NEXTBUMO").Caption, "NEXTBUMO");
      FldCaptionToFldNameList.Add(AppStartup.Teigi.GetField(AppStartup.SlipTbl, "TJITU").Caption, "TJITU");
      FldCaptionToFldNameList.Add(MessageTranslator.TransMsg(33165), "KVOLZAN");
      FldCaptionToFldNameList.Add(MessageTranslator.TransMsg(3236), "STIMEVOL");
    }

    /// <summary>
    /// Reloads the formula editor from storage. It rebuilds the map, fills the field list and then
    /// shows the stored text with field names replaced by captions, which throws away any unsaved
    /// edits.
    /// </summary>
    public void BtnPBumoMeisaiCancel_Click(object sender, EventArgs e) {
      MakeFldCaptionToFldNameList();

      PBumoComboB.Items.Clear();
      // A blank item followed by the captions of the same 21 fields the map holds, so any caption
      // picked here can be mapped back on save.
      object[] items= {
        "",
        ResolveFieldCaption("CODE", false, AppStartup.SlipTbl),
        ResolveFieldCaption("NAME", false, AppStartup.HeadTbl),
        ResolveFieldCaption("KVOL", false, AppStartup.SlipTbl),
        ResolveFieldCaption("PORDER", false, AppStartup.SlipTbl),
        ResolveFieldCaption("PEDA", false, AppStartup.SlipTbl),
        ResolveFieldCaption("KBAN", false, AppStartup.SlipTbl),
        ResolveFieldCaption("SEIBAN", false, AppStartup.SlipTbl),
        ResolveFieldCaption("BEDA", false, AppStartup.SlipTbl),
        ResolveFieldCaption("DTIME", false, AppStartup.SlipTbl),
        ResolveFieldCaption("STIME", false, AppStartup.SlipTbl),
        ResolveFieldCaption("NDATE", false, AppStartup.SlipTbl),
        ResolveFieldCaption("PDATE", false, AppStartup.SlipTbl),
        ResolveFieldCaption("DDATE", false, AppStartup.SlipTbl),
        ResolveFieldCaption("WCODE", false, AppStartup.SlipTbl),
        ResolveFieldCaption("WNAME", false, AppStartup.WorkTbl),
        ResolveFieldCaption("BUMO", false, AppStartup.SlipTbl),
        ResolveFieldCaption("VENDOR", false, AppStartup.SlipTbl),
        ResolveFieldCaption("NEXTBUMO", false, AppStartup.SlipTbl),
        ResolveFieldCaption("TJITU", false, AppStartup.SlipTbl),
        ResolveFieldCaption("KVOLZAN", false, AppStartup.SlipTbl),
        ResolveFieldCaption("STIMEVOL", false, AppStartup.SlipTbl),
      };
      PBumoComboB.Items.AddRange(items);
      PBumoComboB.Text= MessageTranslator.TransMsg(1739);

      if (Set== DropDownNames.PBumoMeisaiChange) {
        PBumoLabel.Text= DropDownNames.PBumoMeisaiChange.Title;
      } else if (Set== DropDownNames.PBumoHintChange) {
        PBumoLabel.Text= DropDownNames.PBumoHintChange.Title;
      }
      SharedState.Vocabulary.SetFontSizeAll(PBumoLabel, AppGlobals.FontSizeSys, AppGlobals.FontSizeData);

      // PBumoComboA uses the shared group list, and its selected value is the key under which the
      // text is read and saved.
      PBumoComboA.DataSource= EnvSetFrm.CBxGroup.DataSource;
      PBumoComboA.ValueMember= EnvSetFrm.CBxGroup.ValueMember;
      PBumoComboA.DisplayMember= EnvSetFrm.CBxGroup.DisplayMember;

      string SelKey= messenger.ConvS(PBumoComboA.SelectedValue);

      string Key;
      string DesS= "";
      string TxtS= "";
      // As in SaveFormulaText, an empty stored text falls back to the setting's default value.
      if (Set== DropDownNames.PBumoMeisaiChange) {
        TxtS= DropDownNames.PBumoMeisaiChange.TextVal(SelKey);
        if ( TextExtensions.isNull(TxtS)) {
          TxtS= messenger.ConvS(DropDownNames.PBumoMeisaiChange.DefVal);
        }
      } else if (Set== DropDownNames.PBumoHintChange) {
        TxtS= DropDownNames.PBumoHintChange.TextVal(SelKey);
        if ( TextExtensions.isNull(TxtS)) {
          TxtS= messenger.ConvS(DropDownNames.PBumoHintChange.DefVal);
        }
      }
      // Each pass calls CutStrNT twice on TxtS, passed by reference, first with "[" and then with
      // "]". The first piece is copied as plain text. The second is treated as a field name and
      // written back as its caption in brackets. The loop relies on those calls shrinking TxtS
      // until it is empty.
      while ( TextExtensions.isNotNull(TxtS)) {
        Key= messenger.CutStrNT("[", ref TxtS, false);
        if (TextExtensions.isNotNull(Key)) {
          DesS += Key;
        }
        Key= messenger.CutStrNT("]", ref TxtS, false);
        if (TextExtensions.isNotNull(Key)) {
          DesS += "["+ ResolveFieldCaption(Key, false, AppStartup.SlipTbl)+ "]";
        }
      }
      PBumoTextBox.Text= DesS;
      PBumoTextBox.Focus();
      // The caret is placed after the last character so typing continues at the end of the loaded
      // text.
      PBumoTextBox.SelectionStart= PBumoTextBox.Text.Length;
    }


    /// <summary>
    /// Disposes the designer component container only when disposing is true, then lets the base
    /// class release the rest.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (Components != null))
        Components.Dispose();
      base.Dispose(disposing);
    }
  }
}

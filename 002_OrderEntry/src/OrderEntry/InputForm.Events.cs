/*
 * Event handlers and checks for the order-entry form. They decide how the allocation grid (HActDh)
 * edits cells: which cells are read-only, when a key press or double-click opens the IPORDER or
 * CODE picker, and how a chosen pulldown text is split into order, branch and split. They build a
 * search filter from the navigation fields in MinusJitu mode, pick the default AKubu button, and
 * colour the required fields. They also run the close and cancel steps and two validations that
 * add their messages to a shared ErrStr. Many handlers read the current row through HaData or
 * through HActDh.Database.Table with GetDtRowIndex, and open pickers by loading TagField or
 * ThirdField and then clicking its button.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using AlneNix;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;


namespace OrderEntry
{
    public partial class InputForm : DataEntryForm
    {
        #region ■■■Form_Load内記述

        /// <summary>
        /// Each time the grid shows an editing control, this decides three things for the current
        /// column: whether a key press opens the IPORDER picker, whether the control is read-only,
        /// and whether Down on the last row gets special handling. DataGridView reuses its editing
        /// controls, so each handler is detached before it may be attached again; without that,
        /// subscriptions would pile up on every edit.
        /// </summary>
        void EditDbGrdJitu_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            string ColName = ((DataGridView)sender).CurrentCell.OwningColumn.Name;

            // Detach first, so the picker hook is present only when ReRi below is true for this
            // cell.
            e.Control.KeyPress -= new KeyPressEventHandler(EditNvIPOrder_EditDbGrd_EditingControlShowing);

            bool ReRi = false;
            // ReRi can only be true in the JITU0 column, when the original unit price is zero and
            // DoSeiban is in fbs_SeibanSet. It then also needs no matching actual record: SActTbl
            // is checked for fromPS "S" and PActTbl for "P", and any other fromPS passes both
            // clauses. Example: fromPS "S" with a row in SActTbl makes the first clause false, so
            // no hook is added.
            if (decimal.Zero == HaData.OriginalUnitPrice &&
                TextExtensions.In(HaData.DoSeiban, AppGlobals.fbs_SeibanSet) &&
                ColName == "JITU0")
            {
                ReRi = (HaData.fromPS != "S" || !SqlHelper.ExistsSQL("Select 1 from " + AppStartup.SActTbl + " where " + SqlHelper.MakePOrderEKBStr(HaData.iPOrder, HaData.iEda, 0, HaData.iBun)))
                       && (HaData.fromPS != "P" || !SqlHelper.ExistsSQL("Select 1 from " + AppStartup.PActTbl + " where " + SqlHelper.MakePOrderECodeBStr(HaData.iPOrder, HaData.iEda, HaData.Code, HaData.iBun)));
            }
            if (ReRi)
            {
                e.Control.KeyPress += new KeyPressEventHandler(EditNvIPOrder_EditDbGrd_EditingControlShowing);
            }

            // Only these columns get a read-only decision; every other column keeps whatever state
            // its control already had.
            if (ColName == "HOKAN" || TextExtensions.In(ColName, new string[] { "FROMPS", "IPORDER", "IEDA", "IBUN", "LOTNAME", "JITU0", "MINASIZAIK" }) //rev140922
              )
            {
                bool ReadO = false;
                if (ColName == "HOKAN")
                {
                    // HOKAN is locked when the row is a history child (DoRirekiKo 1) or its seiban
                    // is in fbs_SeibanSet, and it already has an iPOrder.
                    ReadO = (HaData.DoRirekiKo == 1 || TextExtensions.In(HaData.DoSeiban, AppGlobals.fbs_SeibanSet)) && TextExtensions.isNotNull(HaData.iPOrder);
                }
                else if (TextExtensions.In(ColName, new string[] { "FROMPS", "IPORDER", "IEDA", "IBUN", "LOTNAME", "JITU0", "MINASIZAIK" }))
                {
                    // The other listed columns are locked when a history parent/child pair points
                    // back to its own order and branch and the HikiTbl row for this HID has a
                    // PICKVOL above zero. This query runs every time one of these cells starts
                    // editing.
                    ReadO = (!SystemSettings.RirekiHikiateByKeshikomi || TextExtensions.In(HaData.DoSeiban, AppGlobals.fbs_SeibanSet)) &&
                      (Context.NewRc.DoRirekiOya == 1 && HaData.DoRirekiKo == 1 && HaData.POrder == HaData.iPOrder && HaData.ProcessBranch == HaData.iEda
                       && decimal.Zero < SqlHelper.GetDcm("Select PICKVOL from " + AppStartup.HikiTbl + " where HID=" + HaData.HID.ToString()));
                }
                // Text boxes take ReadOnly directly. A ComboBox has no ReadOnly property, so the
                // grid cell is locked instead; otherwise IntegralHeight is switched on.
                if (e.Control is TextBoxBase)
                {
                    ((TextBoxBase)e.Control).ReadOnly = ReadO;
                }
                else if (e.Control is ComboBox)
                {
                    if (ReadO)
                    {
                        ((DataGridViewComboBoxCell)((DataGridView)sender).CurrentCell).ReadOnly = true;
                    }
                    else
                    {
                        ((ComboBox)e.Control).IntegralHeight = true;
                    } //rev130127: EditgridView上でサイズ変更を可能に。
                }
            }

            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;

                // The Down handler is attached only while the current row is the last row of the
                // grid.
                tb.PreviewKeyDown -= new PreviewKeyDownEventHandler(TbPreviewKeyDown);
                if (HActDh.Grid.CurrentRow.Index == HActDh.Grid.RowCount - 1)
                {
                    tb.PreviewKeyDown += new PreviewKeyDownEventHandler(TbPreviewKeyDown);
                }
            }
        }

        /// <summary>
        /// Any key typed in a JITU0 cell that has this hook opens the IPORDER picker for the
        /// current data row. TagField receives that row's IPORDER cell and value, then its button
        /// is clicked.
        /// </summary>
        void EditNvIPOrder_EditDbGrd_EditingControlShowing(object sender, KeyPressEventArgs e)
        {
            TagField.cell = HActDh.Grid.Rows[HaData.CurrentIndex].Cells["IPORDER"];
            TagField._StrVal = UiMessages.ConvS(HActDh.Grid.Rows[HaData.CurrentIndex].Cells["IPORDER"].Value);
            ClickInvoker.Click(TagField.EditDbBtn0, true);
        }

        void TbPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Down: the handler keeps the current record's AID and column index, clears the
            // current cell, looks the AID up through the BindingSource and selects the same column
            // on the row found.
            if (e.KeyCode == Keys.Down)                                               //シフトしたい
            {
                try
                {
                    int aid = HActDh.Database.GetInt("AID");   //rev150530
                    int x = HActDh.Grid.CurrentCell.ColumnIndex;
                    HActDh.Grid.CurrentCell = null; //Binding情報を交換されて、Findできないので一度解除
                    int Rw2 = ((BindingSource)HActDh.Grid.DataSource).Find("AID", aid);
                    HActDh.Grid.CurrentCell = HActDh.Grid.Rows[Rw2].Cells[x];
                }
                catch (Exception) { }
            }
        }
        #endregion


        /// <summary>
        /// Empties the text of each EditDbControl placed directly on PnlNaviMeisai; controls nested
        /// deeper are not visited.
        /// </summary>
        public override void On_LblUeBtn_Click(object sender, EventArgs e)
        {
            foreach (Control c in PnlNaviMeisai.Controls)
            {
                if (c is EditDbControl)
                {
                    ((EditDbControl)c)._StrVal = "";
                }
            }
        }

        #region ナビ入力欄共通動作

        //"EditNv"textBoxでキーが押された時の処理
        void TbNav_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return in MinusJitu mode runs a search; any other key or mode goes on to
            // EditNvPOrder's own key handler.
            if (e.KeyCode == Keys.Return && SelectedDMode == TDMode.MinusJitu)
            {
                string sql_cond = "", s1 = "", s2 = "", s3 = "", wer;
                // The field that sent the key must pass its parent control's CheckVal, or nothing
                // is searched.
                if (!((EditDbControl)((TTextBox)sender).Parent).CheckVal())
                {
                    return;
                }
                // Order-number group: PORDER is required, and PEDA and KBAN are appended when
                // present. Example: POrder "A1", PEda "2", KBan empty gives " s.PORDER=" +
                // MojiIns("A1") + " and s.PEDA=2".
                if (sender == EditNvPOrder.EditDbEdt0
                    || sender == EditNvPEda.EditDbEdt0
                    || sender == EditNvKBan.EditDbEdt0)
                {
                    if (TextExtensions.isNotNull(EditNvPOrder._StrVal))
                    {
                        s1 = " s.PORDER=" + SqlHelper.MojiIns(EditNvPOrder._StrVal);
                    }
                    else return;
                    if (TextExtensions.isNotNull(EditNvPEda._StrVal))
                    {
                        s2 = " and s.PEDA=" + UiMessages.ConvI(EditNvPEda._StrVal);
                    }
                    if (TextExtensions.isNotNull(EditNvKBan._StrVal))
                    {
                        s3 = " and s.KBAN=" + UiMessages.ConvI(EditNvKBan._StrVal);
                    }
                    sql_cond = s1 + s2 + s3;
                    // The two groups exclude each other, so the fields of the other group are
                    // cleared to show only the criteria in use.
                    EditNvCode._StrVal = "";
                    EditNvVendor._StrVal = "";
                    EditNvNDate._StrVal = "";
                    EditNvSeiban._StrVal = "";
                    EditNvBEda._StrVal = "";
                    EditNvName._StrVal = "";
                    EditNvVendorName._StrVal = "";
                }
                else
                {
                    // Item and vendor group: each filled field is joined onto sql_cond through
                    // BetweenAnd, so any subset of them may be given.
                    if (TextExtensions.isNotNull(EditNvCode._StrVal))
                    {
                        sql_cond = SqlHelper.BetweenAnd(sql_cond, " s.CODE=" + SqlHelper.MojiIns(EditNvCode._StrVal));
                    }
                    if (TextExtensions.isNotNull(EditNvVendor._StrVal))
                    {
                        sql_cond = SqlHelper.BetweenAnd(sql_cond, " s.VENDOR=" + SqlHelper.MojiIns(EditNvVendor._StrVal));
                    }
                    if (TextExtensions.isNotNull(EditNvNDate._StrVal))
                    {
                        sql_cond = SqlHelper.BetweenAnd(sql_cond, " s.NDATE=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(EditNvNDate._StrVal)));
                    }
                    if (TextExtensions.isNotNull(EditNvSeiban._StrVal))
                    {
                        sql_cond = SqlHelper.BetweenAnd(sql_cond, " s.SEIBAN=" + SqlHelper.MojiIns(EditNvSeiban._StrVal));
                    }
                    // BEDA is used only together with a SEIBAN.
                    if (TextExtensions.isNotNull(EditNvBEda._StrVal) && TextExtensions.isNotNull(EditNvSeiban._StrVal))
                    {
                        sql_cond = SqlHelper.BetweenAnd(sql_cond, " s.BEDA=" + UiMessages.ConvI(EditNvBEda._StrVal));
                    }
                    // If the sending field is none of the named navigation fields, SetBetumei maps
                    // its data field to a column (first element) and its value becomes one more
                    // condition; "<ERR>" aborts the search.
                    if (TextExtensions.isNotNull(((EditDbControl)((TTextBox)sender).Parent)._StrVal)
                        && TextExtensions.NotIn(((EditDbControl)((TTextBox)sender).Parent),
                         new object[] { EditNvPOrder, EditNvPEda, EditNvKBan, EditNvCode, EditNvVendor, EditNvNDate, EditNvSeiban, EditNvBEda, EditNvName, EditNvVendorName }))
                    {
                        wer = MainDh.SetBetumei(((EditDbControl)((TTextBox)sender).Parent)._DataField)[0];
                        if (wer == "<ERR>") return;
                        sql_cond = SqlHelper.BetweenAnd(sql_cond, wer + "=" + SqlHelper.MojiIns(((EditDbControl)((TTextBox)sender).Parent)._StrVal));
                    }
                    // With no condition at all, no search is run.
                    if (TextExtensions.isNull(sql_cond))
                    {
                        return;
                    }
                    // Order fields are cleared, and the item and vendor name fields are refreshed
                    // from their codes.
                    EditNvPOrder._StrVal = "";
                    EditNvPEda._StrVal = "";
                    EditNvKBan._StrVal = "";
                    if (TextExtensions.isNotNull(EditNvCode._StrVal))
                    {
                        EditNvName._StrVal = SqlHelper.GetName(EditNvCode._StrVal);
                    }
                    if (TextExtensions.isNotNull(EditNvVendor._StrVal))
                    {
                        EditNvVendorName._StrVal = SqlHelper.GetBumoName(EditNvVendor._StrVal);
                    }
                }
                // MainDh is narrowed with the condition, then the view state is rebuilt through
                // MainDh_g_Click.
                MainDh.GetSiboriData(sql_cond);
                this.MainDh_g_Click(null, null); //表示状態の更新
            }
            else
            {
                EditNvPOrder.On_tBx0_KeyDown(sender, e); //授受品名から抜ける
            }
        }

        #endregion

        #region グリッドコントロール関係
        void EditDbGrdJitu_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks give -1 indexes and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            //返却分の詳細はbyScanでお願いします。
            if (Context.NewRc.DoRirekiOya == 2 && UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["DORIREKIKO"]) == 1 && 
                TextExtensions.In(((DataGridView)sender).Columns[e.ColumnIndex].Name, new string[] { "IPORDER", "IEDA", "IBUN", "JITU0" }))
            {
                // Reached when the parent mode is 2 and the row is a history child, for IPORDER,
                // IEDA, IBUN or JITU0; such rows are not edited here.
                UiMessages.MsgS(MessageTranslator.TransMsg(37424));//返却分の詳細はByQRスキャンでお願いします。
                return;
            }

            // Outside MinusJitu, a double-click on IPORDER or LOTNAME opens the picker, but only
            // for history rows (DORIREKIKO not 0) or seiban types fbsV, fbsR and fbsT. Table rows
            // are reached through GetDtRowIndex on the grid row.
            if (TextExtensions.In(((DataGridView)sender).Columns[e.ColumnIndex].Name, new string[] { "IPORDER", "LOTNAME" }) &&  //210212 Dbl中が呼ばれていた
                this.SelectedDMode != TDMode.MinusJitu)
            {
                //返却分の詳細はbyScanでお願いします。大型上で同じように対処
                if (UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["DORIREKIKO"]) != 0 || TextExtensions.In(UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["DOSEIBAN"]), new int[] { (int)AppGlobals.eDoSeiban.fbsV, (int)AppGlobals.eDoSeiban.fbsR, (int)AppGlobals.eDoSeiban.fbsT }))
                {
                    // This is the same lock test as the one for these columns in
                    // EditDbGrdJitu_EditingControlShowing, read from the row's own columns; when
                    // it holds, no picker opens.
                    if ((!SystemSettings.RirekiHikiateByKeshikomi || TextExtensions.In(UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["DOSEIBAN"]), AppGlobals.fbs_SeibanSet)) && //大型連携計画番ならbyScanでなくてよい
                      (Context.NewRc.DoRirekiOya == 1 && UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["DORIREKIKO"]) == 1 &&
                        UiMessages.ConvS(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["PORDER"]) == UiMessages.ConvS(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["IPORDER"])
                        && UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["PEDA"]) == UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["IEDA"])
                        && decimal.Zero < SqlHelper.GetDcm("Select PICKVOL from " + AppStartup.HikiTbl + " where HID=" + UiMessages.ConvS(UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["HID"])))))
                    {
                        return;
                    }
                    // Loads TagField with the clicked row's IPORDER cell and value, then clicks
                    // its button to open the picker.
                    TagField.cell = HActDh.Grid.Rows[e.RowIndex].Cells["IPORDER"];
                    TagField._StrVal = UiMessages.ConvS(HActDh.Grid.Rows[e.RowIndex].Cells["IPORDER"].Value);
                    ClickInvoker.Click(TagField.EditDbBtn0, true);
                }
            }
        }

        void EditDbGrdJitu_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // In DaitaiMode, outside MinusJitu, a double-click on CODE opens ThirdField's picker
            // for that row.
            if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "CODE" &&
                this.SelectedDMode != TDMode.MinusJitu
                && this.DaitaiMode)
            {
                // Rows with seiban type fbsV, fbsR or fbsT do not open the CODE picker.
                if (TextExtensions.In(UiMessages.ConvI(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["DOSEIBAN"]), new int[] { (int)AppGlobals.eDoSeiban.fbsV, (int)AppGlobals.eDoSeiban.fbsR, (int)AppGlobals.eDoSeiban.fbsT }))
                {
                    return;
                }

                ThirdField.cell = HActDh.Grid.Rows[e.RowIndex].Cells["CODE"];
                ThirdField._StrVal = UiMessages.ConvS(HActDh.Grid.Rows[e.RowIndex].Cells["CODE"].Value);
                ClickInvoker.Click(ThirdField.EditDbBtn0, true);
            }
        }

        /// <summary>
        /// Leaving a cell of the allocation grid (HActDh). Nothing in the files tells of any work
        /// here (ReceiptEntryForm's link grid handler is empty too), so it does none.
        /// </summary>
        void OnHikiGridCellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        void EditDbGrdJitu_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking while an IPORDER cell is current clears the current cell.
            if (HActDh.Grid.CurrentCell != null && HActDh.Grid.CurrentCell.OwningColumn.DataPropertyName == "IPORDER")
            {
                HActDh.Grid.CurrentCell = null; //Binding情報を交換されて、Findできないので一度解除
            }
        }

        void EditDbGrdJitu_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // Runs only when the clicked column is IPORDER and the current row's IPORDER cell is a
            // combo box. Note that the current row is used, not e.RowIndex.
            if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "IPORDER" && HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IPORDER"] is DataGridViewComboBoxCell)  //ComboBoxをいじらない場合に、IPordrが置き換わらない対策
            {
                // Return records under parent mode 2 are left alone.
                if (Context.NewRc.DoRirekiOya == 2 && UiMessages.ConvD(HActDh.Database.Table.Rows[HActDh.Grid.GetDtRowIndex(e.RowIndex)]["DORIREKIKO"]) == 1)
                {   //返却照数による引き当てを使っている場合で、返却Recは対象外。 
                    return;
                }
                DataGridViewComboBoxCell c = ((DataGridViewComboBoxCell)HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IPORDER"]);
                DataGridViewDataErrorContexts d = 0;
                // GetEditedFormattedValue returns the pulldown text currently shown, even before
                // it is committed; d = 0 passes no error-context flags.
                string v = c.GetEditedFormattedValue(HActDh.Grid.CurrentRowIndex, d).ToString();
                string delLs = "/";
                string IPOrder, SizeStr;
                int IEda, IBun;
                // Only a pulldown string that parses into order, branch, split and a size string
                // changes the row.
                if (UiMessages.GetIPOrderEdaBun_fromPulDownStr(v, out IPOrder, out IEda, out IBun, out SizeStr))
                {
                    // A combo box cell's value must be one of its Items, so the bare order number
                    // is added before it is assigned.
                    if (!c.Items.Contains(IPOrder))
                    {
                        c.Items.Add(IPOrder);
                    }
                    c.Value = IPOrder;
                    // RefreshEdit pushes the new value into the open editing control. IEDA, IBUN
                    // and FROMPS then get the parsed branch, split and size string.
                    HActDh.Grid.RefreshEdit();
                    HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IEDA"].Value =  IEda;
                    HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["IBUN"].Value = IBun;
                    HActDh.Grid.Rows[HActDh.Grid.CurrentRowIndex].Cells["FROMPS"].Value = SizeStr;
                    // Goes backwards so that RemoveAt does not shift entries still to be visited.
                    // Entries without "/" are dropped unless they equal the chosen value, which
                    // leaves the full pulldown entries plus the bare order number.
                    for (int i = c.Items.Count - 1; i >= 0; i--)
                    {
                        string Str3 = "";
                        Str3 = c.Items[i].ToString();
                        if (TextExtensions.Pos(Str3, delLs, false) < 0 && Str3 != c.Value.ToString())
                            c.Items.RemoveAt(i);
                    }
                }
            }
        }
        #endregion

        #region その他ビューに関する処理


        void ToolNew_Click(object sender, EventArgs e)
        {
            // The toolbar's New button does what BtnAdd00 does.
            ClickInvoker.Click(BtnAdd00, true);
        }

        /// <summary>
        ///  授受区分のチェックボックス切り替え
        /// </summary>
        public void SetAKubuChecked()
        {
            // The state object carries the last AKubu values used in this session. TryClickMatch
            // is tried on the primary group, then on the secondary group, and a match in either
            // one ends the method.
            AKubuCheckState state = new AKubuCheckState() { Form = this };
            ModeSelector.Text = "";

            state.inputKubu = SessionState.LastInputAKubu;
            state.exceptKubu = SessionState.LastInputAKubu_AExpt;

            Func<SingleButtonToolBar, bool> SetAkubuCheck = state.TryClickMatch;

            bool inpt = SetAkubuCheck(aKubuGroupPrimary);
            if (!inpt)
            {
                inpt = SetAkubuCheck(aKubuGroupSecondary);
            }
            if (inpt)
            {
                return;
            }

            // With no match, the default comes from InptMode and the form's Name. For input modes
            // it is J for AInpt or ASing, M for AInptM and K for AInptK, each only if that button
            // is enabled; if none fits, ModeSelector stays empty.
            if (InptMode == InptType.ainpt || InptMode == InptType.kinpt)
            {
                if (TextExtensions.In(Name, new string[] { "AInpt", "ASing" }) && BtnAKubu_J.Enabled)
                {
                    ModeSelector.Text = "J";
                    ClickInvoker.Click(BtnAKubu_J, true);
                }

                if (Name == "AInptM" && BtnAKubu_M.Enabled)
                {
                    ModeSelector.Text = "M";
                    ClickInvoker.Click(BtnAKubu_M, true);
                }

                if (Name == "AInptK" && BtnAKubu_K.Enabled)
                {
                    ModeSelector.Text = "K";
                    ClickInvoker.Click(BtnAKubu_K, true);
                }
            }
            else if (InptMode == InptType.aexpt || InptMode == InptType.kexpt)
            {
                // For the except modes the default is T for AInpt or ASing and Z for AInptM or
                // AInptK.
                if (TextExtensions.In(Name, new string[] { "AInpt", "ASing" }) && BtnAKubu_T.Enabled)
                {
                    ModeSelector.Text = "T";
                    ClickInvoker.Click(BtnAKubu_T, true);
                }

                if (TextExtensions.In(Name, new string[] { "AInptM", "AInptK" }) && BtnAKubu_Z.Enabled)
                {
                    ModeSelector.Text = "Z";
                    ClickInvoker.Click(BtnAKubu_Z, true);
                }
            }
        }

        public override void TX00_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The base handler runs first and may already cancel the close; the steps below run
            // only if it did not.
            base.TX00_FormClosing(sender, e);

            if (e.Cancel == false)
            {
                // An open source-allocation panel must be closed through
                // DblPanelHikiMotoHeaderAftDblClick(true); if that returns false, the form stays
                // open.
                if (DblPanelHikiMoto.Visible || PanelHikimotoShowing) //他画面の場合と違い、A出荷はドプラ表示でHeaderAftDblClickの中でVisible=falseになっているので、状態をここで判定しておく。
                {
                    if (!DblPanelHikiMotoHeaderAftDblClick(true))
                    {
                        e.Cancel = true;
                    }
                }
                // A visible stock revision form is closed together with this form.
                if (StockRevisionForm != null && StockRevisionForm.Visible)
                {
                    StockRevisionForm.Close();
                }
            }
        }

        /// <summary>
        /// Any state change of the allocation grid runs the cancel-time cleanup with its database.
        /// </summary>
        void HActDh_StateChanged(DataHouseControl Dh)
        {
            //アクション片の状態が0以外になったら
            BeforeCancel(Dh.Database);
        }

        public void BeforeCancel(DataRowEditor Db)
        {
            // Cleanup applies only while SubDh holds an added or modified row and the source panel
            // is visible. The panel is then closed and switched without moving the toolbar.
            if (TextExtensions.In(SubDh.State, new DataRowState[] { DataRowState.Added, DataRowState.Modified })) //rev130927
            {
                if (DblPanelHikiMoto.Visible)
                {
                    DblPanelHikiMotoHeaderAftDblClick(false);
                    DblPanelHikiMoto.Switch((int)ResizablePanel.EVisible.NoChangeToolbarY);
                    if (TextExtensions.isNotNull(MainDh))
                    {
                        // With no rows selected in MainDh, the multi-select mode is reset and the
                        // view is redrawn with 0.
                        if (MainDh.Grid.SelectedRows.Count <= 0)
                        {
                            multiSelectMode = 0;     //rev190930: 取消し等の時のツールバー設定
                            Redisplay(0);
                        }
                    }
                }
            }

            // The action bar is hidden whenever it is visible, whatever the SubDh state.
            if (actionBar.Visible)
            {
                actionBar.Switch(false);
            }
        }
        #endregion

        public override void On_MenuColorRequiredField_Click(object sender, EventArgs e)
        {
            // Flips the menu check first, because ColorField and the branches below read the new
            // state. In Change mode SubDh's required colours are reapplied; otherwise they are
            // switched off.
            MenuColorRequiredField.Checked = !MenuColorRequiredField.Checked;
            this.ColorField();

            if (this.Change)
            {
                SubDh.SetRequiredColor(false);
            }
            else
            {
                SubDh.SetRequiredColorOff();
            }
        }

        public void On_SetRequiredColor(bool OnNullErr = true)
        {
            // c starts as White, so the lot field is reset to White whenever no lot rule applies.
            Color c = Color.White;

            // The lot field is marked unless the item keeps no lot (DOLOT 0), or a rule lets an M-class or batch
            // entry omit the lot name; the colour shows whether it is already filled
            // (RequiredColor) or still empty (NeedColor).
            if (MeiSubData.LotCount != 0)
            {
                if (MeiSubData.AccountClass != "M" || !SystemSettings.CanOmitLotNameOnAKubuM)
                {
                    if (MeiSubData.BatchNumber == 0 || !SystemSettings.CanOmitLotNameOnKoutei)
                    {
                        if (TextExtensions.isNotNull(SubData.LotName))
                        {
                            c = AppGlobals.RequiredColor;
                        }
                        else
                        {
                            c = AppGlobals.NeedColor;
                        }
                    }
                }
            }
            // ExtraFilter is assigned on every call, so a stale colour never stays on it.
            ExtraFilter._BackColor = c;

            // The expiry-date field is coloured only when the item has an expiry class; otherwise
            // SortFilter keeps its colour.
            if (MeiSubData.KigenKubu != 0)
            {
                if (TextExtensions.isNotNull(SubData.GDate))
                {
                    c = AppGlobals.RequiredColor;
                }
                else
                {
                    c = AppGlobals.NeedColor;
                }
                SortFilter._BackColor = c;
            }

            //制御用必須組
            if (MenuColorRequiredField.Checked)
            {
                // Required, empty and editable fields turn RequiredColor. Only fields that
                // currently show RequiredColor are reset to White, so other colours such as
                // NeedColor are kept.
                foreach (EditDbControl ctl in PnlBaseSub.Panel1.Controls)
                {
                    if (ActiveDh.RequiredList.Contains(ctl._DataField) && TextExtensions.isNull(ctl._Value) && ctl._ReadOnly == false)
                    {
                        ctl._BackColor = AppGlobals.RequiredColor;
                    }
                    else if (ctl._BackColor == AppGlobals.RequiredColor)
                    {
                        ctl._BackColor = Color.White;
                    }
                }

                // Arrival date, vendor and unit price each show RequiredColor while empty and
                // White once filled.
                if (TextExtensions.isNull(MeiSubData.FDate))
                {
                    c = AppGlobals.RequiredColor;
                }
                else
                {
                    c = Color.White;
                }
                SearchFilter._BackColor = c;

                if (TextExtensions.isNull(MeiSubData.Vendor))
                {
                    c = AppGlobals.RequiredColor;
                }
                else
                {
                    c = Color.White;
                }
                ValueFilter._BackColor = c;

                if (TextExtensions.isNull(MeiSubData.UnitPrice))
                {
                    c = AppGlobals.RequiredColor;
                }
                else
                {
                    c = Color.White;
                }
                WhereFilter._BackColor = c;
            }

            if (SystemSettings.UseATAct)
            {
                // With UseATAct on, ZoneFilter is marked required whatever its value.
                ZoneFilter._BackColor = AppGlobals.RequiredColor;
            }
        }

        void BtnADD_Click(object sender, EventArgs e)
        {
            if (SelectedDMode != TDMode.MinusJitu)
            {
                ClickInvoker.Click(BtnNew000, true); //081106 無いとキーがつらい(BtnNewをViewMinusJituで隠している。
            }

            // InptMode is set to aexpt before the toolbar and the AKubu buttons are updated,
            // because both read it.
            InptMode = InptType.aexpt;
            this.UpdateToolbarEnabled();

            SetAKubuChecked();

            //イベントaddになるが、よい。それ以外は塗り替えない
            string WCellNm = SqlHelper.GetStr("select TEXTVAL from " + AppStartup.ContTbl +
             " where SECTION=" + SqlHelper.MojiIns(ActiveDh.OwnerFrm.Name.ToUpper()) + " and CKEY=" + SqlHelper.MojiIns("EDITFOCUS"));
            // The focus cell comes from the control table row whose SECTION is the upper-case name
            // of the owning form and whose CKEY is EDITFOCUS.
            this.SubDh.MeisaiFocus(WCellNm);

            // BtnAdd00 stays disabled after an add starts.
            BtnAdd00.Enabled = false;

        }

        public bool CheckSeibanAKubu(string dCode, string dBumo, string dAKubu, ref string ErrStr)
        {
            // Passes at once in text read/write mode, with an empty code, or when the kubu is in
            // SeikiKubuSet or SeibanExceptKubuSet.
            if (AppGlobals.TextReadWrite || TextExtensions.isNull(dCode))
            {
                return true;
            }

            if (TextExtensions.In(dAKubu, AppGlobals.SeikiKubuSet) || TextExtensions.In(dAKubu, AppGlobals.SeibanExceptKubuSet))
            {
                return true;
            }

            // The item record is loaded into the shared itemRecord field, which replaces what was
            // there. The check fails when its DoSeiban is in fbs_SeibanSet.
            SqlHelper.GetItemRc(dCode, dBumo, ref itemRecord);
            bool ok = !TextExtensions.In(itemRecord.DoSeiban, AppGlobals.fbs_SeibanSet);
            if (!ok)
            {
                // ErrStr is passed by reference and grows by one line per failure, so several
                // checks can collect their messages in one string.
                ErrStr = ErrStr + "\r\n" + MessageTranslator.TransMsg(38740); //計画番...
            }
            return ok;
        }

        public bool CheckGku(string dCode, string dVendor, ref string ErrStr)
        {
            if (AppGlobals.TextReadWrite || TextExtensions.isNull(dCode))
            {
                return true;
            }

            // When all four input permissions are granted, no lookup is needed.
            if (CanInptHatu && CanInptSagyou && CanInptGai && CanInptShikyu)
            {
                return true;
            }

            if (TextExtensions.isNull(dVendor))
            {
                   // With no vendor given, the vendor of the item's main BUMO is read from the
                   // item and head tables.
                   dVendor = SqlHelper.GetStr("Select VENDOR from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=h.CODE and i.BUMO=h.MAINBUMO and i.CODE=" + SqlHelper.MojiIns(dCode)); //コードだけ指定で授受のとき(ATAct)
            }
            bool ok = true;
            string stat = "";
            // Supplied parts count as CONS; any other item takes the first four characters of its
            // vendor section's DESNAME.
            if (TextExtensions.In(SqlHelper.GetDoFukusuu(dCode), AppGlobals.SikyuuSet)) //・支給部品
            {
                stat = "CONS";
            }
            else
            {
                stat = SqlHelper.GetStr("Select DESNAME from " + AppStartup.SectTbl + " where BUMO=" + SqlHelper.MojiIns(dVendor)); //・市販,外作,加工材
                stat = TextExtensions.Substr(stat, 0, 4); //20200804
            }
            // Example: a DESNAME starting with "GAIC" lets CanInptGai decide. Any other prefix
            // matches no case, and ok stays true.
            switch (stat)
            {
                case "SLIP": ok = CanInptHatu; break;
                case "WORK": ok = CanInptSagyou; break;
                case "GAIC": ok = CanInptGai; break;
                case "CONS": ok = CanInptShikyu; break;
            }
            if (!ok)
            {
                string kyoku = "";
                // The two main input forms label the vendor fields with different message texts
                // than other forms; both add the vendor code, its name and its DesName.
                if (this == InputMainForm.Instance || this == InputForm2.Instance)   //授受はA品番しか入力できないのでわかる。
                {
                    kyoku = "\r\n\r\n" + MessageTranslator.TransMsg(1741) + "=" + dVendor + ", " + MessageTranslator.TransMsg(3067) + "=" + SqlHelper.GetBumoName(dVendor) + ", " + MessageTranslator.TransMsg(13059) + "=" + SqlHelper.GetDesName(dVendor);
                }
                else
                {
                    kyoku = "\r\n\r\n" + MessageTranslator.TransMsg(13968) + "=" + dVendor + ", " + MessageTranslator.TransMsg(13969) + "=" + SqlHelper.GetBumoName(dVendor) + ", " + MessageTranslator.TransMsg(13059) + "=" + SqlHelper.GetDesName(dVendor);
                }
                
                ErrStr = ErrStr + "\r\n" + MessageTranslator.TransMsg(36755) + kyoku; //費目と費目のマスタが違います.
            }
            return ok;
         }
    }
}

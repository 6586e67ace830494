/*
 * Edits several groups of settings on a docked settings form. Category colors are rows of the
 * control table keyed by USERID 'ALL', SECTION 'GENERAL', ENTRY 'BUNRCOLOR' and CKEY, with the
 * color in STRVAL. The BunrColorData cursor (moved through CurrentIndex), the
 * SkipBunrColorValidate flag and EnvSetFrm.NeedMentBunrColorDict tie the color grid handlers
 * together. The Betumei and Himoku grids are flattened into single "key:value" strings kept in
 * NumberSettings, with StateCodeA choosing the read or write Betumei string. Other methods bind
 * config items to panels, check permissions, repair decimal column scales, and build drop-down
 * list names whose next sequence number is derived from ScratchNames.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;



namespace OrderEntry
{
    /// <summary>
    /// 定数保守設定　対象フォーム
    /// </summary>
    public partial class ButtonBarPanel : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Repaints every row of the color grid from the HTML color string in its color column.
        /// Empty cells are skipped. A string that cannot be parsed shows a message, blanks the cell
        /// and blanks STRVAL in the database for that row's key, so the bad value does not come
        /// back on the next load.
        /// </summary>
        private void ApplyRowColors()
        {
            for (int i = 0; i < GridBunrColor.RowCount; i++)
            {
                // Convert.ToString turns a null cell value into an empty string, so null and empty
                // cells are both skipped by the check below.
                string _cVal = Convert.ToString(GridBunrColor.Rows[i].Cells[BunrColorColIndex].Value);
                if (TextExtensions.isNotNull(_cVal))
                {
                    try
                    {
                        // FromHtml accepts "#RRGGBB" hex or a known color name, for example
                        // "#00FF00" gives green. Anything else throws and lands in the catch
                        // below.
                        GridBunrColor.Rows[i].Cells[BunrColorColIndex].Style.BackColor =
                            ColorTranslator.FromHtml(_cVal);
                    }
                    catch (Exception)
                    {
                        messenger.MsgS(MessageTranslator.TransMsg(29324), null, null);
                        // The cell is cleared before the database update. The update's where
                        // clause keys on the row's category key, read before the cell is cleared.
                        BunrColorData.CurrentIndex = i;
                        string _cKey = BunrColorData.CKey;
                        GridBunrColor.Rows[i].Cells[BunrColorColIndex].Value = "";
                        // STRVAL is set to an empty string, and the SetInputDate(false) fragment
                        // is appended to the same set clause. Only the one row matching all four
                        // key columns is touched.
                        DbAccess.ExeSQL("update " + AppStartup.ContTbl + " set STRVAL=''"
                            + DbConnection.SetInputDate(false)
                            + " where USERID=" + DbConnection.MojiIns("ALL")
                            + " and SECTION=" + DbConnection.MojiIns("GENERAL".ToUpper())
                            + " and ENTRY=" + DbConnection.MojiIns("BUNRCOLOR")
                            + " and CKEY=" + DbConnection.MojiIns(_cKey));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the panel carries a SettingsEditForm tag and there are no pending
        /// edits, or when the user agrees to save them and Touroku runs. Returns false if the user
        /// declines or the tag is not a SettingsEditForm. The tag is only checked for its type; the
        /// pending-change flag and the save both act on EnvSetFrm.
        /// </summary>
        private bool ConfirmPanelSave(System.Windows.Forms.Panel PnlWk)
        {
            if (PnlWk.Tag != null && PnlWk.Tag is SettingsEditForm)
            {
                // HenkouAri on the edit grid decides whether the user is asked at all. With no
                // pending changes the method returns true without a prompt.
                if (EnvSetFrm.Grid.HenkouAri)
                {
                    if (messenger.MsgDlg(MessageTranslator.TransMsg(29325)
                                +"\r\n"+MessageTranslator.TransMsg(29326)
                                +"\r\n"+MessageTranslator.TransMsg(29327)))
                    {
                        EnvSetFrm.Touroku();
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            // Callers treat false as "stop", so an untagged panel aborts the operation after this
            // message.
            messenger.MsgS("HyoujiSareteiru panel no EnvSet Form ga wakarimasenn");
            return false;
        }

        /// <summary>
        /// Seeds the color table with one row per distinct category key found in the item table.
        /// Pending edits are confirmed first; a false result from ConfirmPanelSave returns before
        /// any transaction is opened. The insert, the grid reload and EndTrans all run inside one
        /// transaction, and any exception is rolled back through RBTransShowErrOldStyle.
        /// </summary>
        private void AddDefaultColors(object sender, EventArgs e)
        {
            try
            {
                if (!ConfirmPanelSave(this.PnlBunrColor)) return;
                DbAccess.BeginTrans(MessageTranslator.TransMsg(29328), true);

                // ColorStart and ColorChar choose how the key is derived from BUNR. Both must be
                // above zero to use the CopyStr slice. A zero or negative value in either, for
                // example ColorStart=3 and ColorChar=0, falls back to the whole BUNR column.
                int _Start = NumberSettings.ColorStart;
                int _Char = NumberSettings.ColorChar;
                string _Msg = "";
                // The confirmation text uses the same test as the key expression below, so the
                // message the user sees matches the key form that will be inserted.
                if (_Start > 0 && _Char > 0)
                    _Msg = "\r\n" + MessageTranslator.TransMsg(20877);
                else
                    _Msg = "\r\n" + MessageTranslator.TransMsg(20878);
                if (messenger.MsgDlg(MessageTranslator.TransMsg(20879) + _Msg))
                {
                    string _Bunr = "";
                    if (_Start > 0 && _Char > 0)
                        _Bunr = DbConnection.SQL.UpperCase(DbConnection.SQL.CopyStr("i.BUNR", _Start, _Char));
                    else
                        _Bunr = DbConnection.SQL.UpperCase("i.BUNR");
                    // The same _Bunr expression is used in the select list and in the not-exists
                    // test, so the existing-key comparison uses the derived key and not the raw
                    // column. "distinct" stops many items that share one derived key from
                    // inserting duplicates. Items with a null BUNR are left out. New rows get
                    // FLOATVAL 0 and no STRVAL, so they appear without a color.
                    DbAccess.ExeSQL("insert into " + AppStartup.ContTbl + " (USERID"
                                               + ",SECTION,ENTRY,CKEY,FLOATVAL"
                                               + DbConnection.DateUserStr(false) + ")"
                            + " select distinct 'ALL','GENERAL','BUNRCOLOR'," + _Bunr + ",0"
                                               + DbConnection.DateUserVal(false)
                            + " from " + AppStartup.ItemTbl + " i"
                            + " where not exists("
                            + "select CKEY from " + AppStartup.ContTbl + " c"
                            + " where c.USERID='ALL'"
                            + " and c.SECTION=" + DbConnection.MojiIns("GENERAL".ToUpper())
                            + " and ENTRY='BUNRCOLOR'"
                            + "  and c.CKEY=" + _Bunr + ") and "
                                               + DbConnection.IsNotNull("i.BUNR", false));
                }
                // The grid is reloaded and the transaction ended whether or not the user confirmed
                // the insert.
                LoadBunrColorGrid();
                DbAccess.EndTrans(MessageTranslator.TransMsg(29328));
            }
            catch (Exception ex)
            {
                // Rolls back the transaction opened above and reports the error under the same
                // transaction label.
                DbAccess.RBTransShowErrOldStyle(MessageTranslator.TransMsg(29329), ex, MessageTranslator.TransMsg(29328));
            }
        }

        /// <summary>
        /// Opens a color dialog for the current row when a cell is selected. A chosen color is
        /// written to the color column as an HTML string and painted as the cell background. ToHtml
        /// returns a name for known colors (Color.Red gives "Red") and "#RRGGBB" otherwise.
        /// </summary>
        private void PickColor(object sender, EventArgs e)
        {
            if ( TextExtensions.isNull( this.GridBunrColor.CurrentCell )) return;

            // The row index is saved before the dialog so focus can be put back on that row
            // afterwards.
            int _r = this.GridBunrColor.CurrentCell.RowIndex;

            ColorDialog _dlg = new ColorDialog();
            _dlg.AllowFullOpen = true;
            _dlg.AnyColor = true;

            if (_dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.GridBunrColor.CurrentRow.Cells[BunrColorColIndex].Value = ColorTranslator.ToHtml( _dlg.Color );
                this.GridBunrColor.CurrentRow.Cells[BunrColorColIndex].Style.BackColor = _dlg.Color;

                // This guards against the saved row index no longer existing when the dialog
                // closes. In that case the current cell is cleared instead of pointing past the
                // last row.
                if (_r < GridBunrColor.RowCount)
                    this.GridBunrColor.CurrentCell = this.GridBunrColor[0, _r];
                else
                    this.GridBunrColor.CurrentCell = null;
                this.GridBunrColor.Focus();

                // Raises the flag on EnvSetFrm after a color is picked. Every handler that changes
                // colors in this group sets the same flag.
                this.EnvSetFrm.NeedMentBunrColorDict = true;
            }

        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// F3 inside the grid runs the same color picker as the button. The KeyEventArgs is passed
        /// on as a plain EventArgs.
        /// </summary>
        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                PickColor(sender, e);
        }

        /// <summary>
        /// Writes an edited color row back through BunrColorData. The handler returns at once while
        /// SkipBunrColorValidate is set, which OnDeleteColor sets before it deletes. Any exception,
        /// including one from a missing key, ends in a single generic message.
        /// </summary>
        private void OnColorCellEdited(object sender, DataGridViewCellEventArgs e)
        {
            if (this.SkipBunrColorValidate) return;
            try
            {
                // The edited grid row selects which BunrColorData record the following reads and
                // writes apply to.
                BunrColorData.CurrentIndex = e.RowIndex;
                // A row with no key triggers a grid reload before the key columns are filled in.
                if (TextExtensions.isNull(this.BunrColorData.CKey)) LoadBunrColorGrid();
                // Empty USERID, SECTION and ENTRY values are filled with the fixed triple that
                // every SQL statement here filters on, so user-added rows match those queries.
                if (TextExtensions.isNull(this.BunrColorData.UserID)) BunrColorData.UserID = "ALL";
                if (TextExtensions.isNull(this.BunrColorData.Section)) BunrColorData.Section = "GENERAL";
                if (TextExtensions.isNull(this.BunrColorData.Entry)) BunrColorData.Entry = "BUNRCOLOR";
                // Keys are stored upper-cased, in line with the upper-cased keys AddDefaultColors
                // builds. For example, "ab" is stored as "AB".
                BunrColorData.CKey = BunrColorData.CKey.ToUpper();

                BunrColorData.Post();

                // Post has already written the row, so repainting every row here also catches a
                // bad color string just typed.
                ApplyRowColors();
            }
            catch (Exception)
            {
                messenger.MsgS(MessageTranslator.TransMsg(7821));
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the record under the current cell and reloads the
        /// grid. If no cell is selected after the prompt, nothing happens.
        /// </summary>
        private void OnDeleteColor(object sender, EventArgs e)
        {
            if (messenger.MsgDlg(MessageTranslator.TransMsg(29330)))
            {
                if (TextExtensions.isNull(this.GridBunrColor.CurrentCell)) return;

                // While this flag is set, OnColorCellEdited returns at once, so edit events raised
                // during the delete and reload are not posted.
                this.SkipBunrColorValidate = true;

                BunrColorData.CurrentIndex = this.GridBunrColor.CurrentCell.RowIndex;
                BunrColorData.Delete();
                LoadBunrColorGrid();

                this.EnvSetFrm.NeedMentBunrColorDict = true;
            }
        }

        /// <summary>
        /// Deletes, after confirmation, every color row of the fixed USERID, SECTION and ENTRY
        /// triple whose STRVAL passes the IsNull test built by DbConnection. The grid is then
        /// reloaded and the dictionary flag raised.
        /// </summary>
        private void OnDeleteEmptyColors(object sender, EventArgs e)
        {
            if (messenger.MsgDlg(MessageTranslator.TransMsg(29331)))
            {
                DbAccess.ExeSQL(
                      "delete from " + AppStartup.ContTbl + " where "
                    + " USERID=" + DbConnection.MojiIns("ALL")
                    + " and SECTION=" + DbConnection.MojiIns("GENERAL".ToUpper())
                    + " and ENTRY=" + DbConnection.MojiIns("BUNRCOLOR") + " and "
                    + DbConnection.IsNull("STRVAL", false));

                LoadBunrColorGrid();
                this.EnvSetFrm.NeedMentBunrColorDict = true;
            }
        }

        /// <summary>
        /// Deletes, after confirmation, color rows whose CKEY does not match any key derived from
        /// the item table. NotInOrNull builds this test, so rows with a null CKEY can also go. The
        /// key expression is built the same way as in AddDefaultColors, but without the "i." alias,
        /// because the subquery here has no alias.
        /// </summary>
        private void OnDeleteUnusedColors(object sender, EventArgs e)
        {
            if (messenger.MsgDlg(MessageTranslator.TransMsg(29332)))
            {

                int _Start = NumberSettings.ColorStart;
                int _Char = NumberSettings.ColorChar;
                string _Bunr = "";
                // Because the derived key depends on the current ColorStart and ColorChar, a key
                // created under different settings is kept only if it still equals some key
                // derived under the current ones.
                if (_Start > 0 && _Char > 0)
                    _Bunr = DbConnection.SQL.UpperCase(DbConnection.SQL.CopyStr("BUNR", _Start, _Char));
                else
                    _Bunr = DbConnection.SQL.UpperCase("BUNR");
                DbAccess.ExeSQL(
                    "delete from " + AppStartup.ContTbl + " where "
                    + "USERID='ALL'"
                    + " and SECTION='GENERAL'"
                    + " and ENTRY='BUNRCOLOR'"
                    + " and "
                    + DbConnection.NotInOrNull("CKEY", "(select " + _Bunr
                                    + " from " + AppStartup.ItemTbl + ")")
                    + " ");
                LoadBunrColorGrid();
                this.EnvSetFrm.NeedMentBunrColorDict = true;
            }
        }

        private void OnPlaceholderCellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Records which panel edits a config item. With UID true (the default), a session without
        /// read-write rights on the item's ParentFnc disables the panel. Several items share one
        /// panel, so one item lacking rights disables that panel for all of them. Nothing here
        /// enables a panel again.
        /// </summary>
        private void BindPanelToItem(ConfigItem UTC, System.Windows.Forms.Panel PnlA, bool UID = true)
        {
            UTC.Panel = PnlA;
            if (UID)
                if (!AppStartup.Sessions.MyKengenRW(UTC.ParentFnc))
                    UTC.Panel.Enabled = false;

        }

        /// <summary>
        /// Binds each config item of the pipeline to the panel that edits it. Items on
        /// PnlGetLastNum pass false, so that panel's enabled state is never changed by a permission
        /// check. Items without false are checked through BindPanelToItem.
        /// </summary>
        public void SetPnlAll()
        {
            // DropDownNames is replaced with the pipeline instance here. SetDesNameControls and
            // GetDDListSelection compare Set against its members.
            DropDownNames = AppStartup.Pipeline;

            this.BindPanelToItem(DropDownNames.MsgSaihyouji, Instance.MsgReprintPanel);

            this.BindPanelToItem(DropDownNames.ReadHeaderBetumei, Instance.PnlTxtBetumei);
            this.BindPanelToItem(DropDownNames.WriteHeaderBetumei, Instance.PnlTxtBetumei);

            this.BindPanelToItem(DropDownNames.HeadOrderSlip, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSlip, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.HeadOrderWork, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderWork, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.HeadOrderGaic, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderGaic, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.HeadOrderCons, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderCons, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.HeadOrderTuika, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderTuika, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.MultiMakeDenp, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.ColorStart, Instance.PnlBunrColor);
            this.BindPanelToItem(DropDownNames.ColorChar, Instance.PnlBunrColor);

            this.BindPanelToItem(DropDownNames.HeadOrderPick, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderPick, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderRece, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderRece, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderSrvc, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSrvc, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderNewSrvc, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderNewSrvc, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderSonotaJ, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSonotaJ, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderNyuk, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderNyuk, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.MsgSendFromAdr, Instance.PnlYobidasiBtnArea);
            this.BindPanelToItem(DropDownNames.MsgSendFromAdr_Host, Instance.PnlYobidasiBtnArea);
            this.BindPanelToItem(DropDownNames.MsgSendFromAdr_Trml, Instance.PnlYobidasiBtnArea);

            this.BindPanelToItem(DropDownNames.HeadOrderHsFc, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderHsFc, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderSeiban, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.HeadOrderSeibanAuto, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSeiban, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSeibanAuto, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderSonota, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSonota, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderSonotaH, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSonotaH, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderIdou, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderIdou, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderPay, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderPay, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderSPick, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSPick, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderHaiso, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderHaiso, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderDelv, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderDelv, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderSky, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderSky, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.HeadOrderZaikAct, Instance.PnlGetLastNum, false);
            this.BindPanelToItem(DropDownNames.LastNumOrderZaikAct, Instance.PnlGetLastNum, false);

            this.BindPanelToItem(DropDownNames.CodeLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.BumoLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.ZubanLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.OrderLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.SeibanLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.NameLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.WCodeLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.CompLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.AdrLen, Instance.PnlRemakeTable);
            this.BindPanelToItem(DropDownNames.MailLen, Instance.PnlRemakeTable);

            this.BindPanelToItem(DropDownNames.MaxNouba, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodVol, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodTanka, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodGaku, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodTime, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodKanzan, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodCale, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodLoad, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodRate, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodSiyou, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodLead, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodCurrRate, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodFuryou, Instance.PnlResetTable);
            this.BindPanelToItem(DropDownNames.PeriodTaxRate, Instance.PnlResetTable);

            this.BindPanelToItem(DropDownNames.DefDate, Instance.PnlDate);

            this.BindPanelToItem(DropDownNames.HimokuStr, Instance.PnlHimoku);

            this.BindPanelToItem(DropDownNames.DDListDesName, PnlUserBtnArea);
            this.BindPanelToItem(DropDownNames.DDListGenpName, PnlUserBtnArea);
            this.BindPanelToItem(DropDownNames.DDListKensName, PnlUserBtnArea);
            this.BindPanelToItem(DropDownNames.DDListNouhName, PnlUserBtnArea);
            this.BindPanelToItem(DropDownNames.DDListSkyuName, PnlUserBtnArea);
            this.BindPanelToItem(DropDownNames.DDListSActPrintName, PnlUserBtnArea);
            this.BindPanelToItem(DropDownNames.DDListRActPrintName, PnlUserBtnArea);
            // Runs after the seven DDList items are bound, so the name controls are filled from
            // the current settings once their panel is set.
            this.SetDesNameControls();

            this.BindPanelToItem(DropDownNames.UserButton, PnlUserBtn);
            this.BindPanelToItem(DropDownNames.MySelect1, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect2, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect3, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect4, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect5, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect6, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect7, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect8, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect9, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect10, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect11, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect12, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect13, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect14, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect15, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect16, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect17, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect18, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect19, PnlMySelectArea);
            this.BindPanelToItem(DropDownNames.MySelect20, PnlMySelectArea);

            this.BindPanelToItem(DropDownNames.MailMessageOrder, PnlMessage);
            this.BindPanelToItem(DropDownNames.MailMessageWork, PnlMessage);
            this.BindPanelToItem(DropDownNames.MailMessageGaic, PnlMessage);
            this.BindPanelToItem(DropDownNames.MailMessageCons, PnlMessage);
            this.BindPanelToItem(DropDownNames.MailMessagePlanList, PnlMessage);
            this.BindPanelToItem(DropDownNames.MailMessageSeikNaiji, PnlMessage);

            this.BindPanelToItem(DropDownNames.MailMessageIrai, PnlMessage);

            this.BindPanelToItem(DropDownNames.YobidasiButton, PnlYobidasiBtn);

            this.BindPanelToItem(DropDownNames.PBumoMeisaiChange, PnlPBumoMeisai);
            this.BindPanelToItem(DropDownNames.PBumoHintChange, PnlPBumoMeisai);

            this.BindPanelToItem(DropDownNames.TeikUserSql, PnlTeikUserSql);
        }

        /// <summary>
        /// Sets each numeric column's scale in the database to its defined DecimalPoint. The form's
        /// save handler runs first, even if the user later declines. For two database types the
        /// method only shows a message and returns. The finally block re-enables BtnRemakeTable and
        /// runs MouseD on every path, including the early returns.
        /// </summary>
        private void RepairDecimalScales(object sender, EventArgs e)
        {
            EnvSetFrm.BtnTouroku_Click(null, null);
            string _TBL = "";
            string _FLD = "";
            try
            {
                // This check comes before the confirmation prompt, so on these two database types
                // the user is never asked.
                if(DbConnection.DBType == TDBType.PostgreSQLType || DbConnection.DBType == TDBType.DB2Type)
                {
                    this.messenger.MsgS(MessageTranslator.TransMsg(21428) + "\r\n"
                                 +MessageTranslator.TransMsg(21429) + "\r\n"
                                 +MessageTranslator.TransMsg(15300));
                    return;
                }

                if(messenger.MsgDbl(MessageTranslator.TransMsg(3416)
                 + "\r\n" + MessageTranslator.TransMsg(29333)
                 + "\r\n" + MessageTranslator.TransMsg(3418)
                 + "\r\n" + MessageTranslator.TransMsg(6769)
                 + "\r\n" + MessageTranslator.TransMsg(6770)
                 + "\r\n" + MessageTranslator.TransMsg(6771)
                    )
                  )
                {
                    messenger.MouseH();
                    BtnRemakeTable.Enabled = false;
                    // The progress counter is sized to the table count before InitTables runs.
                    // Counter.Count then advances it once per table in the loop.
                    AppStartup.Counter.Start("Checking All Tables...", AppStartup.Teigi.Tables.Count);
                    AppStartup.Teigi.InitTables(true);
                    foreach (TxTable FTBuOld in AppStartup.Teigi.Tables)
                    {
                        _TBL = FTBuOld.SchemaTable;
                        AppStartup.Counter.Count();
                        AppStartup.Counter.CMsg(_TBL);
                        // Only tables of type Table that are marked as created are inspected.
                        // Other table types are passed over but still counted.
                        if (FTBuOld.TableType == TTableType.Table && FTBuOld.IsCreated)
                        {
                            foreach (FieldDef FWkNew in FTBuOld.Fields)
                            {
                                // Only Decimal, Double and Float fields have a scale to compare.
                                // Every other field just passes an empty string to CMsg2.
                                if ( ! (FWkNew.Type == TFieldType.Decimal
                                     || FWkNew.Type == TFieldType.Double
                                     || FWkNew.Type == TFieldType.Float ))
                                {
                                    AppStartup.Counter.CMsg2("", false);
                                }
                                else
                                {
                                    _FLD = FWkNew.Name.ToUpper();
                                    // Fields whose Tp is tpTeis, tpDate or tpWATrn are never
                                    // altered here, even when numeric.
                                    if (!TextExtensions.In(FWkNew.Tp, new TFieldTp[]{TFieldTp.tpTeis, TFieldTp.tpDate, TFieldTp.tpWATrn}))
                                    {
                                        // For example, a field defined with DecimalPoint 2 whose
                                        // database column reports scale 0 is logged and altered. A
                                        // matching scale is left alone.
                                        if (messenger.GetColumnScale(_TBL, _FLD) != FWkNew.DecimalPoint)
                                        {
                                            AppStartup.Counter.CMsg2(_FLD, false);
                                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(14357) + _TBL + "." + _FLD);
                                            FWkNew.AlterTableOnly_ByAlterColumn(FTBuOld, FWkNew);
                                        }
                                    }
                                }
                            }

                            // Cancellation is checked once per table, after all of that table's
                            // fields, so a table already in progress is finished first.
                            if (AppStartup.Counter.Canceled)
                            {
                                return;
                            }
                        }
                    }
                    AppStartup.Counter.Stop();
                    messenger.MsgEnd(AppGlobals.EndMsg);
                }
            }
            catch (Exception ez)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(29334), ez);
            }
            finally
            {
                BtnRemakeTable.Enabled = true;
                messenger.MouseD();
            }
        }

        /// <summary>
        /// Fills the Betumei grid from a stored alias string. Each piece cut from strWk is split at
        /// its first ':' into a key for column 0 and the rest for column 1. The two columns share
        /// half the client width minus row headers, less 2 px. For example, a width of 400 with a
        /// 40 px row header gives (400-40)/2-2 = 178 px each.
        /// </summary>
        private void LoadBetumeiText(string strWk)
        {
            GridTxtBetumei.Rows.Clear();

            GridTxtBetumei.ColumnCount = 2;
            GridTxtBetumei.Columns[0].HeaderText = MessageTranslator.TransMsg(29335);
            GridTxtBetumei.Columns[1].HeaderText = MessageTranslator.TransMsg(29336);

            GridTxtBetumei.Columns[0].Width = (GridTxtBetumei.ClientSize.Width - GridTxtBetumei.RowHeadersWidth) / 2 - 2;
            GridTxtBetumei.Columns[1].Width = GridTxtBetumei.Columns[0].Width;

            string s, fname;
            int cnt = 0;
            while (TextExtensions.isNotNull(strWk))
            {
                fname = messenger.CutStr(ref strWk);
                s = messenger.CutStr(":", ref fname, false);
                // The row index is taken before Rows.Add. This relies on the grid showing its
                // new-row line, which Add inserts in front of, so cnt names the row just added.
                cnt = GridTxtBetumei.RowCount - 1;
                GridTxtBetumei.Rows.Add();
                GridTxtBetumei[0, cnt].Value = s;
                GridTxtBetumei[1, cnt].Value = fname;
            }

            // Changed is reset after loading, so the rows filled here do not count as user edits.
            GridTxtBetumei.Changed = false;
        }

        /// <summary>
        /// StateCodeA -1 marks the read alias string as loaded. SaveBetumeiText writes to the read
        /// setting only while StateCodeA is negative.
        /// </summary>
        public void BtnBetumeiRead_Click(object sender, EventArgs e)
        {
            LoadBetumeiText(NumberSettings.HeaderBetumeiRead);
            StateCodeA = -1;
        }

        /// <summary>
        /// StateCodeA 1 routes the next save to the write alias string.
        /// </summary>
        public void BtnBetumeiWrite_Click(object sender, EventArgs e)
        {
            LoadBetumeiText(NumberSettings.HeaderBetumeiWrite);
            StateCodeA = 1;
        }

        /// <summary>
        /// Upper-cases key cells after an edit, matching the upper-casing SaveBetumeiText applies,
        /// so display and stored keys agree.
        /// </summary>
        private void UpperCaseBetumeiKey(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && GridTxtBetumei[e.ColumnIndex, e.RowIndex].Value != null)
            {
                GridTxtBetumei[e.ColumnIndex, e.RowIndex].Value =
                    GridTxtBetumei[e.ColumnIndex, e.RowIndex].Value.ToString().ToUpper();
            }
        }

        //保存ボタン
        private void SaveBetumeiText(object sender, EventArgs e)
        {
            // Rows with an empty key are skipped even if they hold a value. A null value becomes
            // empty. For example, rows ("ab","x") and ("CD", null) are saved as "AB:x,CD:".
            string str = "";

            for (int i = 0; i < GridTxtBetumei.RowCount; i++)
            {
                if (GridTxtBetumei[0, i].Value != null
                 && TextExtensions.isNotNull(GridTxtBetumei[0, i].Value.ToString()))
                {
                    str = str + "," + GridTxtBetumei[0, i].Value.ToString().ToUpper()
                        + ":" + GridTxtBetumei[1, i].Value?.ToString();
                }
            }

            // Each entry was written with a leading comma, so the first character is dropped. An
            // empty grid stores an empty string.
            if (TextExtensions.isNotNull(str))
                str = str.Remove(0, 1);

            // Any StateCodeA that is not negative, including zero, saves into the write setting.
            if (StateCodeA < 0)
                NumberSettings.HeaderBetumeiRead = str;
            else
                NumberSettings.HeaderBetumeiWrite = str;
        }

        private void OnDeleteBetumeiRows(object sender, EventArgs e)
        {
            if (!messenger.MsgDlg(MessageTranslator.TransMsg(29337)))
                return;

            GridTxtBetumei.DeleteRows();
        }

        /// <summary>
        /// Rebuilds the Himoku grid from NumberSettings.HimokuList, one row per pair: the integer
        /// key in column 0 and its text in column 1. Column widths are fixed at 100 and 180 px.
        /// </summary>
        private void LoadHimokuGrid()
        {
            GridHimoku.Rows.Clear();

            GridHimoku.ColumnCount = 2;
            GridHimoku.Columns[0].HeaderText = MessageTranslator.TransMsg(29338);
            GridHimoku.Columns[1].HeaderText = MessageTranslator.TransMsg(29339);

            GridHimoku.Columns[0].Width = 100;
            GridHimoku.Columns[1].Width = 180;

            GridHimoku.CellEnter += new DataGridViewCellEventHandler(OnHimokuCellEnter);

            int index = 0;
            foreach (KeyValuePair<int, string> pair in NumberSettings.HimokuList)
            {
                // Rows are added in step with index, so each pair lands on the row created for it.
                if (index < NumberSettings.HimokuList.Count)
                    GridHimoku.Rows.Add();
                GridHimoku[0, index].Value = pair.Key;
                GridHimoku[1, index].Value = pair.Value;
                index++;
            }

            GridHimoku.Changed = false;
        }

        /// <summary>
        /// Column 0 must hold an integer as judged by messenger.IsInt. Otherwise a message is shown
        /// and e.Cancel keeps focus in the cell until the value is fixed.
        /// </summary>
        private void ValidateHimokuKey(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                string stri = e.FormattedValue.ToString();
                if (!messenger.IsInt(stri))
                {
                    messenger.MsgS(MessageTranslator.TransMsg(29340));
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The text column uses the IME mode set in NumberSettings.IMEOn. The numeric key column
        /// forces the IME off.
        /// </summary>
        private void OnHimokuCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
                GridHimoku.ImeMode = NumberSettings.IMEOn;
            else
                GridHimoku.ImeMode = ImeMode.Off;
        }

        public void BtnHimokuHyouji_Click(object sender, EventArgs e)
        {
            this.LoadHimokuGrid();
        }

        private void OnDeleteHimokuRows(object sender, EventArgs e)
        {
            if (!messenger.MsgDlg(MessageTranslator.TransMsg(29341)))
                return;

            GridHimoku.DeleteRows();
        }

        /// <summary>
        /// Flattens the Himoku grid into HimokuStr as ';'-separated "key:value" pairs. Rows with an
        /// empty column 1 are skipped. For example, rows (1,"A") and (2,"") give "1:A". When the
        /// row count exceeds HimokuMax, the user must confirm before anything is saved.
        /// </summary>
        private void SaveHimokuList(object sender, EventArgs e)
        {
            string str = "";

            if ( GridHimoku.Rows.Count > NumberSettings.HimokuMax )
            {
                if (!messenger.MsgDlg(MessageTranslator.TransMsg(29342) + "\r\n" + MessageTranslator.TransMsg(43040)))
                    return;
            }

            for (int i = 0; i < GridHimoku.Rows.Count; i++)
            {
                if (GridHimoku[1, i].Value != null
                 && TextExtensions.isNotNull(GridHimoku[1, i].Value.ToString()))
                {
                    str = str + ";" + GridHimoku[0, i].Value?.ToString()
                              + ":" + GridHimoku[1, i].Value?.ToString();
                }
            }

            if (TextExtensions.isNotNull(str))
                str = str.Remove(0, 1);

            // The cached _HimokuList is cleared before the new string is assigned.
            NumberSettings._HimokuList.Clear();
            NumberSettings.HimokuStr = str;
            // After saving, removes the QCOST/DATA1 rows whose CKEY is FIELD, HEADER or WIDTH.
            // LIKE with no wildcard matches 'DATA1' exactly.
            DbAccess.ExeSQL("delete from "+ AppStartup.ContTbl + " where SECTION='QCOST' and ENTRY like 'DATA1' and (CKEY='FIELD' or CKEY='HEADER' or CKEY='WIDTH') ");
        }

        /// <summary>
        /// Loads the name editor for the DDList item held in Set, with null treated as
        /// DDListDesName. The matching setting string fills ScratchNames and the kind combo, and
        /// both text boxes are emptied. If Set matches none of the seven items, _Items and
        /// ScratchNames keep their previous contents.
        /// </summary>
        public void SetDesNameControls()
        {
            if (this.Set == null || this.Set == DropDownNames.DDListDesName)
            {
                this.UserBtnHost._Items = MessageTranslator.TransMsg(45194);
                this.ParseDDListItems(NumberSettings.DDListDesName);
            }
            else if (this.Set == DropDownNames.DDListGenpName)
            {
                this.UserBtnHost._Items = MessageTranslator.TransMsg(1548);
                this.ParseDDListItems(NumberSettings.DDListGenpName);
            }
            else if (this.Set == DropDownNames.DDListKensName)
            {
                this.UserBtnHost._Items = MessageTranslator.TransMsg(21526);
                this.ParseDDListItems(NumberSettings.DDListKensName);
            }
            else if (this.Set == DropDownNames.DDListNouhName)
            {
                this.UserBtnHost._Items =MessageTranslator.TransMsg(29345);
                this.ParseDDListItems(NumberSettings.DDListNouhName);
            }
            else if (this.Set == DropDownNames.DDListSkyuName)
            {
                this.UserBtnHost._Items = MessageTranslator.TransMsg(1563);
                this.ParseDDListItems(NumberSettings.DDListSkyuName);
            }
            else if (this.Set == DropDownNames.DDListSActPrintName)
            {
                this.UserBtnHost._Items = MessageTranslator.TransMsg(46810);
                this.ParseDDListItems(NumberSettings.DDListSActPrintName);
            }
            else if (this.Set == DropDownNames.DDListRActPrintName)
            {
                this.UserBtnHost._Items = MessageTranslator.TransMsg(46811);
                this.ParseDDListItems(NumberSettings.DDListRActPrintName);
            }
            this.UserBtnNameBox.Text = "";
            this.UserBtnKindBox.Text = "";
            this.UserBtnHost.ReadPos();
            this.FillDDListItems();
        }

        /// <summary>
        /// Copies ScratchNames into the kind combo in list order, replacing its previous items.
        /// </summary>
        private void FillDDListItems()
        {
            this.UserBtnKindBox.Items.Clear();
            foreach (string s in ScratchNames)
                this.UserBtnKindBox.Items.Add(s);
        }

        /// <summary>
        /// Drops the text up to the first '=' and then splits the rest on ';' into ScratchNames.
        /// For example, "X=SLIP1:A;SLIP2:B" gives ["SLIP1:A", "SLIP2:B"]. An input with nothing
        /// after '=' leaves the list empty.
        /// </summary>
        private void ParseDDListItems(string stri)
        {
            ScratchNames.Clear();
            string Fname;
            messenger.CutStr("=", ref stri, false);
            while (TextExtensions.isNotNull(stri))
            {
                Fname = messenger.CutStr(";", ref stri, false);
                ScratchNames.Add(Fname);
            }
        }

        /// <summary>
        /// Returns the highest number that follows the ssire prefix in the part of each
        /// ScratchNames entry before ':'. index is set to that entry's position. For example, with
        /// "SLIP1:x", "SLIP3:y" and "WORK2:z", ssire "SLIP" returns 3 with index 1. With no match,
        /// it returns -1 and index 0.
        /// </summary>
        private int FindMaxSequence(string ssire, out int index)
        {
            index = 0;

            int max = -1;
            string wkS;
            for (int i = 0; i < ScratchNames.Count; i++)
            {
                wkS = ScratchNames[i];
                // CutStr works on the local copy wkS, so the entries in ScratchNames are not
                // changed.
                string str = messenger.CutStr(":", ref wkS, false);
                if (TextExtensions.Substr(str, 0, ssire.Length) == ssire)
                {
                    int wkKH = messenger.ConvI(TextExtensions.Substr(str, ssire.Length, 999));
                    if (wkKH > max)
                    {
                        max = wkKH;
                        index = i;
                    }
                }
            }

            return max;
        }

        /// <summary>
        /// Maps Set and the selected host item index to a prefix code and its translated label.
        /// Combinations not listed leave both outputs empty. The return value is the same string as
        /// tanka.
        /// </summary>
        private string GetDDListSelection(out string tanka, out string Str)
        {
            tanka = "";
            Str = "";

            if (this.Set == null || this.Set == DropDownNames.DDListDesName)
            {
                if (this.UserBtnHost._ItemIndex == 0)
                {
                    tanka = "SLIP";
                    Str = MessageTranslator.TransMsg(18562);
                }
                else if (this.UserBtnHost._ItemIndex == 1)
                {
                    tanka = "WORK";
                    Str = MessageTranslator.TransMsg(18564);
                }
                else if (this.UserBtnHost._ItemIndex == 2)
                {
                    tanka = "GAIC";
                    Str = MessageTranslator.TransMsg(8588);
                }
                else if (this.UserBtnHost._ItemIndex == 3)
                {
                    tanka = "CONS";
                    Str = MessageTranslator.TransMsg(4991);
                }
            }
            else if (this.Set == DropDownNames.DDListGenpName)
            {
                if (this.UserBtnHost._ItemIndex == 0)
                {
                    tanka = "GENP";
                    Str = MessageTranslator.TransMsg(4581);
                }
            }
            else if (this.Set == DropDownNames.DDListKensName)
            {
                if (this.UserBtnHost._ItemIndex == 0)
                {
                    tanka = "KENS";
                    Str = MessageTranslator.TransMsg(13469);
                }
            }
            else if (this.Set == DropDownNames.DDListNouhName)
            {
                if (this.UserBtnHost._ItemIndex == 0)
                {
                    tanka = "NOUH";
                    Str = MessageTranslator.TransMsg(14254);
                }
            }
            else if (this.Set == DropDownNames.DDListSkyuName)
            {
                if (this.UserBtnHost._ItemIndex == 0)
                {
                    tanka = "SKYU";
                    Str = MessageTranslator.TransMsg(25572);
                }
            }
            else if (this.Set == DropDownNames.DDListSActPrintName)
            {
                if (this.UserBtnHost._ItemIndex == 0)
                {
                    tanka = "NIPPO";
                    Str = MessageTranslator.TransMsg(2976);
                }
                else if (this.UserBtnHost._ItemIndex == 1)
                {
                    tanka = "AKAD";
                    Str = MessageTranslator.TransMsg(3774);
                }
            }
            else if (this.Set == DropDownNames.DDListRActPrintName)
            {
                if (this.UserBtnHost._ItemIndex == 0)
                {
                    tanka = "NIPPO";
                    Str = MessageTranslator.TransMsg(4674);
                }
                else if (this.UserBtnHost._ItemIndex == 1)
                {
                    tanka = "AKAD";
                    Str = MessageTranslator.TransMsg(3774);
                }
            }

            return tanka;
        }

        /// <summary>
        /// Proposes the next entry name for the chosen prefix: one above the highest existing
        /// number. For example, "SLIP" with SLIP3 present gives "SLIP4:" plus the label followed by
        /// 4. With no existing entry, -1+1 gives 0, so "SLIP0:" plus the label followed by 0.
        /// </summary>
        private void OnDDListSelectionChanged(object sender, EventArgs e)
        {
            string tanka = "";
            string Str = "";
            int max = -1;
            GetDDListSelection(out tanka, out Str);
            // No prefix means the selection has no name scheme, so the name box is cleared and
            // nothing is proposed.
            if (TextExtensions.isNull(tanka))
            {
                UserBtnNameBox.Text = "";
                return;
            }
            else
            {
                int index;
                max = FindMaxSequence(tanka, out index) + 1;
            }

            this.UserBtnNameBox.Text = tanka + max.ToString() + ":" + Str + max.ToString();
        }

      }
}

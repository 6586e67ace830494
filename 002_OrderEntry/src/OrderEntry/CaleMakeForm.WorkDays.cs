/*
 * Moves weekday settings between the calendar grid's current row and seven Sunday-to-Saturday
 * checkbox and text-box pairs, and keeps each pair consistent. Two loaders read the current row's
 * columns whose names contain WDAYNUM. For each one they look up which weekday it stands for in
 * the calendar table's CALENO=0 row, then copy the cell into a checkbox (calendar type 2) or a
 * text box (type 3). Pressing Enter in the shared value box, or toggling a checkbox, writes that
 * value into checked days and "0" into unchecked ones; validation refuses a non-"0" value on an
 * unchecked day. The delete and register overrides call CheckCaleRange before the base handlers,
 * and a label's Enabled state follows a settings flag and a DAYN count.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 休日カレンダクラス。
    /// </summary>
    public partial class CaleMakeForm : DataEntryForm
    {


        /// <summary>
        /// [選択行]に反映ボタンクリック
        /// </summary>
        private void LoadDayCheckboxes(object sender, EventArgs e)
        {
            // Nothing to load when the grid's data source has no rows; CurrentRow is read below,
            // so this also keeps an empty grid out of the loops.
            if (MainDh.Database.RecordCount <= 0) return;
            // Checkbox loading is only for calendar type 2; any other type gets a message and
            // leaves the checkboxes unchanged.
            if (MainDh.Database.CaleType != 2)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg("休日を設定する場合は[カスタム]で登録して下さい。"));
                return;
            }
            string WkWk = "", WkItem = "";
            // WkDayNo starts at 1 and counts weekday columns handled, so the check "WkDayNo > 7"
            // stops the loop after seven of them, one per checkbox.
            int WkWday = 0, WkDayNo = 1;
            // Selection mode applies only when BtnBoxSelect00 is checked and two or more cells are
            // selected; a single selected cell falls through to the whole-row scan in the else
            // branch.
            if (BtnBoxSelect00.Checked && MainDh.Grid.SelectedCells.Count > 1)
            {
                // More than seven selected cells is refused outright rather than truncated, since
                // only seven weekday checkboxes exist.
                if (MainDh.Grid.SelectedCells.Count > 7)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg("入力できる行が超えています。"));
                    return;
                }
                // SelectedCells comes in the grid's own order, not column order; each selected
                // cell's column name is used, but the value is always read from CurrentRow, not
                // from the selected cell's row.
                for (int i = 0; i < MainDh.Grid.SelectedCells.Count; i++)
                {
                    if (WkDayNo > 7) break;
                    // Selected cells in columns without WDAYNUM in their name are skipped and do
                    // not advance WkDayNo.
                    if (MainDh.Grid.Columns[MainDh.Grid.SelectedCells[i].ColumnIndex].Name.Contains("WDAYNUM"))
                    {
                        WkItem = MainDh.Grid.Columns[MainDh.Grid.SelectedCells[i].ColumnIndex].Name;
                        // The weekday of a column is not fixed by its position: it is read from
                        // the same-named column of the CALENO=0 row for the current calendar name,
                        // with the name passed through SqlHelper.MojiIns before being concatenated
                        // into the query.
                        WkWk = SqlHelper.GetStr("select " + WkItem + " from " + AppStartup.CaleTbl + " where CALENAME=" + SqlHelper.MojiIns(MainDh.Database.CaleName) + " and CALENO=0");
                        // GetWeek turns that stored value into 1 to 7, handled here as Sunday (1)
                        // through Saturday (7); any other result matches no branch and only
                        // advances WkDayNo.
                        WkWday = UiMessages.GetWeek(WkWk);
                        if (WkWday == 1)
                        {
                            // A day is checked when the cell converts through ConvD to a number
                            // greater than zero; zero or a negative value clears the checkbox.
                            cBxSunday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value) > 0;
                        }
                        else if (WkWday == 2)
                        {
                            cBxMonday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value) > 0;
                        }
                        else if (WkWday == 3)
                        {
                            cBxTuesday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value) > 0;
                        }
                        else if (WkWday == 4)
                        {
                            cBxWednesday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value) > 0;
                        }
                        else if (WkWday == 5)
                        {
                            cBxThursday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value) > 0;
                        }
                        else if (WkWday == 6)
                        {
                            cBxFriday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value) > 0;
                        }
                        else if (WkWday == 7)
                        {
                            cBxSaturday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value) > 0;
                        }
                        // Counted once per WDAYNUM column whether or not its weekday matched a
                        // checkbox.
                        WkDayNo += 1;
                    }
                }
            }
            else
            {
                // _flg stays false until a column mapped to Sunday is met, so the scan starts the
                // week at the first Sunday column and ignores weekday columns before it.
                bool _flg = false;
                // The bound is Columns.Count - 1, so the last grid column is never examined in
                // this scan.
                for (int i = 0; i < MainDh.Grid.Columns.Count - 1; i++)
                {
                    if (WkDayNo > 7) break;
                    if (MainDh.Grid.Columns[i].Name.Contains("WDAYNUM"))
                    {
                        WkItem = MainDh.Grid.Columns[i].Name;
                        WkWk = SqlHelper.GetStr("select " + WkItem + " from " + AppStartup.CaleTbl + " where CALENAME=" + SqlHelper.MojiIns(MainDh.Database.CaleName) + " and CALENO=0");
                        WkWday = UiMessages.GetWeek(WkWk);
                        // Example: if the columns map to Wed, Thu, Fri, Sat, Sun, Mon, ..., then
                        // Wed to Sat are skipped, Sun sets the flag, and the next six columns fill
                        // Monday to Saturday before WkDayNo reaches 8 and the loop breaks.
                        if (WkWday == 1)
                        {
                            cBxSunday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value) > 0;
                            // Unlike the selection branch, WkDayNo advances only when a checkbox
                            // is actually set, so skipped leading columns do not count toward the
                            // seven.
                            WkDayNo += 1;
                            _flg = true;
                        }
                        // Sunday itself is already handled above; once the flag is on, the Monday
                        // to Saturday branches below fill the rest of that week.
                        if (_flg == true)
                        {
                            if (WkWday == 2)
                            {
                                cBxMonday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value) > 0;
                                WkDayNo += 1;
                            }
                            else if (WkWday == 3)
                            {
                                cBxTuesday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value) > 0;
                                WkDayNo += 1;
                            }
                            else if (WkWday == 4)
                            {
                                cBxWednesday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value) > 0;
                                WkDayNo += 1;
                            }
                            else if (WkWday == 5)
                            {
                                cBxThursday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value) > 0;
                                WkDayNo += 1;
                            }
                            else if (WkWday == 6)
                            {
                                cBxFriday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value) > 0;
                                WkDayNo += 1;
                            }
                            else if (WkWday == 7)
                            {
                                cBxSaturday.Checked = UiMessages.ConvD(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value) > 0;
                                WkDayNo += 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// [選択行]に反映ボタンクリック
        /// </summary>
        private void LoadDayTexts(object sender, EventArgs e)
        {
            // Same empty-data guard as the checkbox loader; the rest of this method mirrors it but
            // targets the text boxes.
            if (MainDh.Database.RecordCount <= 0) return;
            // Text loading is only for calendar type 3; other types get a message and the text
            // boxes stay as they are.
            if (MainDh.Database.CaleType != 3)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg("定休を設定する場合は[定休]で登録して下さい。"));
                return;
            }
            string WkWk = "", WkItem = "";
            int WkWday = 0, WkDayNo = 1;
            // Selection mode has the same conditions as in LoadDayCheckboxes: BtnBoxSelect00
            // checked and at least two selected cells, at most seven.
            if (BtnBoxSelect00.Checked && MainDh.Grid.SelectedCells.Count > 1)
            {
                if (MainDh.Grid.SelectedCells.Count > 7)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg("入力できる行が超えています。"));
                    return;
                }

                for (int i = 0; i < MainDh.Grid.SelectedCells.Count; i++)
                {
                    if (WkDayNo > 7) break;
                    if (MainDh.Grid.Columns[MainDh.Grid.SelectedCells[i].ColumnIndex].Name.Contains("WDAYNUM"))
                    {
                        WkItem = MainDh.Grid.Columns[MainDh.Grid.SelectedCells[i].ColumnIndex].Name;
                        WkWk = SqlHelper.GetStr("select " + WkItem + " from " + AppStartup.CaleTbl + " where CALENAME=" + SqlHelper.MojiIns(MainDh.Database.CaleName) + " and CALENO=0");
                        WkWday = UiMessages.GetWeek(WkWk);
                        if (WkWday == 1)
                        {
                            // The cell is copied as text through ConvS with false as its second
                            // argument, not converted to a number, so whatever the cell holds
                            // appears in the day's text box.
                            sundayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value, false);
                        }
                        else if (WkWday == 2)
                        {
                            mondayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value, false);
                        }
                        else if (WkWday == 3)
                        {
                            tuesdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value, false);
                        }
                        else if (WkWday == 4)
                        {
                            wednesdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value, false);
                        }
                        else if (WkWday == 5)
                        {
                            thursdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value, false);
                        }
                        else if (WkWday == 6)
                        {
                            fridayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value, false);
                        }
                        else if (WkWday == 7)
                        {
                            saturdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.SelectedCells[i].ColumnIndex, MainDh.Grid.CurrentRow.Index].Value, false);
                        }
                        // Counted for each WDAYNUM column, so a column whose weekday matches no
                        // text box still uses up one of the seven slots.
                        WkDayNo += 1;
                    }
                }
            }
            else
            {
                // As in the checkbox loader, filling begins only at the first column mapped to
                // Sunday and the last grid column is excluded by the loop bound.
                bool _flg = false;
                for (int i = 0; i < MainDh.Grid.Columns.Count - 1; i++)
                {
                    if (WkDayNo > 7) break;
                    if (MainDh.Grid.Columns[i].Name.Contains("WDAYNUM"))
                    {
                        WkItem = MainDh.Grid.Columns[i].Name;
                        WkWk = SqlHelper.GetStr("select " + WkItem + " from " + AppStartup.CaleTbl + " where CALENAME=" + SqlHelper.MojiIns(MainDh.Database.CaleName) + " and CALENO=0");
                        WkWday = UiMessages.GetWeek(WkWk);
                        if (WkWday == 1)
                        {
                            sundayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value, false);
                            // Only assignments advance WkDayNo here, so seven filled text boxes,
                            // Sunday through Saturday, end the scan.
                            WkDayNo += 1;
                            _flg = true;
                        }
                        if (_flg == true)
                        {
                            if (WkWday == 2)
                            {
                                mondayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value, false);
                                WkDayNo += 1;
                            }
                            else if (WkWday == 3)
                            {
                                tuesdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value, false);
                                WkDayNo += 1;
                            }
                            else if (WkWday == 4)
                            {
                                wednesdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value, false);
                                WkDayNo += 1;
                            }
                            else if (WkWday == 5)
                            {
                                thursdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value, false);
                                WkDayNo += 1;
                            }
                            else if (WkWday == 6)
                            {
                                fridayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value, false);
                                WkDayNo += 1;
                            }
                            else if (WkWday == 7)
                            {
                                saturdayText.Text = UiMessages.ConvS(MainDh.Grid[MainDh.Grid.Columns[i].Index, MainDh.Grid.CurrentRow.Index].Value, false);
                                WkDayNo += 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 再表示
        /// </summary>
        private void OnResetFirst(object sender, EventArgs e)
        {
            // Both reset handlers do the same thing: redisplay with argument 0.
            Redisplay(0);
        }

        /// <summary>
        /// 再表示
        /// </summary>
        private void OnResetSecond(object sender, EventArgs e)
        {
            // Identical to OnResetFirst; both exist as separate handlers for separate controls or
            // events.
            Redisplay(0);
        }

        /// <summary>
        /// キーを押した際の処理
        /// </summary>
        private void ApplyValueOnEnter(object sender, KeyEventArgs e)
        {
            // Only the Return key applies the value; other keys pass through untouched.
            if (e.KeyCode == Keys.Return)
            {
                decimal chkval = 0;
                // The value must be non-null by TextExtensions.isNotNull and parse as a decimal;
                // otherwise nothing changes. The parsed chkval is not used afterwards: the raw
                // text is copied, so "1.50" stays "1.50".
                if (TextExtensions.isNotNull(valueInput.Text) && decimal.TryParse(valueInput.Text, out chkval))
                {
                    // Every day is written on each Enter: checked days get the typed value and
                    // unchecked days are forced to "0", so earlier values on unchecked days are
                    // overwritten.
                    if (cBxSunday.Checked)
                    {
                        sundayText.Text = valueInput.Text;
                    }
                    else
                    {
                        sundayText.Text = "0";
                    }

                    if (cBxMonday.Checked)
                    {
                        mondayText.Text = valueInput.Text;
                    }
                    else
                    {
                        mondayText.Text = "0";
                    }

                    if (cBxTuesday.Checked)
                    {
                        tuesdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        tuesdayText.Text = "0";
                    }

                    if (cBxWednesday.Checked)
                    {
                        wednesdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        wednesdayText.Text = "0";
                    }

                    if (cBxThursday.Checked)
                    {
                        thursdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        thursdayText.Text = "0";
                    }

                    if (cBxFriday.Checked)
                    {
                        fridayText.Text = valueInput.Text;
                    }
                    else
                    {
                        fridayText.Text = "0";
                    }

                    if (cBxSaturday.Checked)
                    {
                        saturdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        saturdayText.Text = "0";
                    }
                }
            }
        }

        /// <summary>
        /// データチェック
        /// </summary>
        private void ValidateDayText(object sender, CancelEventArgs e)
        {
            // Only TTextBox senders are checked; the sender is compared by reference with each
            // day's text box to find its matching checkbox.
            if (sender is TTextBox)
            {
                bool _chkDayFlg = false;
                string  errMess = "";
                if ((TTextBox)sender == sundayText)
                {
                    // The rule is a plain string comparison: any text other than exactly "0" on an
                    // unchecked day fails, so "00" or "0.0" is rejected just like "5".
                    if (((TTextBox)sender).Text != "0" && cBxSunday.Checked == false)
                    {
                        errMess = MessageTranslator.TransMsg("日曜日");
                        _chkDayFlg = true;
                    }
                }
                else if ((TTextBox)sender == mondayText)
                {
                    if (((TTextBox)sender).Text != "0" && cBxMonday.Checked == false)
                    {
                        errMess = MessageTranslator.TransMsg("月曜日");
                        _chkDayFlg = true;
                    }
                }
                else if ((TTextBox)sender == tuesdayText)
                {
                    if (((TTextBox)sender).Text != "0" && cBxTuesday.Checked == false)
                    {
                        errMess = MessageTranslator.TransMsg("火曜日");
                        _chkDayFlg = true;
                    }
                }
                else if ((TTextBox)sender == wednesdayText)
                {
                    if (((TTextBox)sender).Text != "0" && cBxWednesday.Checked == false)
                    {
                        errMess = MessageTranslator.TransMsg("水曜日");
                        _chkDayFlg = true;
                    }
                }
                else if ((TTextBox)sender == thursdayText)
                {
                    if (((TTextBox)sender).Text != "0" && cBxThursday.Checked == false)
                    {
                        errMess = MessageTranslator.TransMsg("木曜日");
                        _chkDayFlg = true;
                    }
                }
                else if ((TTextBox)sender == fridayText)
                {
                    if (((TTextBox)sender).Text != "0" && cBxFriday.Checked == false)
                    {
                        errMess = MessageTranslator.TransMsg("金曜日");
                        _chkDayFlg = true;
                    }
                }
                else if ((TTextBox)sender == saturdayText)
                {
                    if (((TTextBox)sender).Text != "0" && cBxSaturday.Checked == false)
                    {
                        errMess = MessageTranslator.TransMsg("土曜日");
                        _chkDayFlg = true;
                    }
                }

                // On failure the message names the day, the text is reset to "0", and validation
                // is cancelled so focus stays on the box.
                if (_chkDayFlg == true)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg("有効な曜日が未入力ではありません。") + "[" + errMess + "]"
                        + "\r\n\r\n"
                        + MessageTranslator.TransMsg("[有効な曜日]のチェックを入れて下さい。"));
                    ((TTextBox)sender).Text = "0";
                    // Because the text was reset to "0" just before, validating again passes
                    // unless the user types a non-zero value without checking the day.
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// チェックボックスチェンジ
        /// </summary>
        private void OnDayCheckedChanged(object sender, EventArgs e)
        {
            // Toggling a day's checkbox keeps its text box in step: checked copies the shared
            // value box, unchecked writes "0", which always satisfies ValidateDayText.
            if (sender is BindingCheckBox)
            {
                if ((BindingCheckBox)sender == cBxSunday)
                {
                    if (((BindingCheckBox)sender).Checked)
                    {
                        // Unlike ApplyValueOnEnter, this copy has no null or decimal check, so
                        // whatever is currently in valueInput is copied as is.
                        sundayText.Text = valueInput.Text;
                    }
                    else
                    {
                        sundayText.Text = "0";
                    }
                }
                else if ((BindingCheckBox)sender == cBxMonday)
                {
                    if (((BindingCheckBox)sender).Checked)
                    {
                        mondayText.Text = valueInput.Text;
                    }
                    else
                    {
                        mondayText.Text = "0";
                    }
                }
                else if ((BindingCheckBox)sender == cBxTuesday)
                {
                    if (((BindingCheckBox)sender).Checked)
                    {
                        tuesdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        tuesdayText.Text = "0";
                    }
                }
                else if ((BindingCheckBox)sender == cBxWednesday)
                {
                    if (((BindingCheckBox)sender).Checked)
                    {
                        wednesdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        wednesdayText.Text = "0";
                    }
                }
                else if ((BindingCheckBox)sender == cBxThursday)
                {
                    if (((BindingCheckBox)sender).Checked)
                    {
                        thursdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        thursdayText.Text = "0";
                    }
                }
                else if ((BindingCheckBox)sender == cBxFriday)
                {
                    if (((BindingCheckBox)sender).Checked)
                    {
                        fridayText.Text = valueInput.Text;
                    }
                    else
                    {
                        fridayText.Text = "0";
                    }
                }
                else if ((BindingCheckBox)sender == cBxSaturday)
                {
                    if (((BindingCheckBox)sender).Checked)
                    {
                        saturdayText.Text = valueInput.Text;
                    }
                    else
                    {
                        saturdayText.Text = "0";
                    }
                }
            }
        }

        /// <summary>
        /// アイテムコピー時
        /// </summary>
        public override void Dh_Copy_Click(object sender, EventArgs e)
        {
            // Adds nothing to the base copy behaviour; it only passes the call through.
            base.Dh_Copy_Click(sender, e);
        }

        /// <summary>
        /// 「削除」ボタンClick
        /// </summary>
        public override void Dh_Del_Click(object sender, EventArgs e)
        {
            // 日付の重複チェック
            CheckCaleRange(MainData.CaleName, "", MainData.CaleType == 3);
            base.Dh_Del_Click(sender, e);
        }

        /// <summary>
        /// 「登録」ボタンClick
        /// </summary>
        public override void Dh_Put_Click(object sender, EventArgs e)
        {
            // 日付の重複チェック
            CheckCaleRange(MainData.CaleName, "", MainData.CaleType == 3);
            base.Dh_Put_Click(sender, e);
        }

        /// <summary>
        /// 「LblNowNeedMCaleRange」のEnabledを設定
        /// </summary>
        public void SetEnabledLblNowNeedMCaleRange()
        {
            // The label is disabled when SystemSettings.IncludeHoliday is off, or when the
            // calendar table has at least one row with DAYN below 28. Example: IncludeHoliday on
            // and zero such rows enables it; a single row with DAYN 27 disables it.
            if (!SystemSettings.IncludeHoliday || 0 < SqlHelper.GetInt("select count(DAYN) from " + AppStartup.CaleTbl + " where DAYN<28"))
            {
                this.LblNowNeedMCaleRange.Enabled = false;
                return;
            }
            // Reached only when holidays are included and the count query returned zero.
            this.LblNowNeedMCaleRange.Enabled = true;
        }

        /// <summary>
        /// ビューコントロールが使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is released only on explicit disposal; the base
            // class then disposes the form itself in both cases.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
    }
}

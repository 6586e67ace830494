/*
 * Handles keyboard and edit-start behaviour of this control's OrderGrid, decides whether a DataRow
 * really changed before it is saved, and builds SQL where text from the search panel. For change
 * checks, ChkChanged compares each column with ChkChangedField, trims with RemoveValueSpace, and
 * may put protected key columns back to their original values. For filters, SiboriWhereBun passes
 * each ConditionRow through Enzansi and then MakeSQLAut. MakeSQLAut resolves a caption with
 * GetFieldFromGrid and an expression with SetBetumei, then appends to a shared where string. The
 * single search strip and the CallMakeFilter/LinkSQL filter are added last, and SiboriAri and
 * FilterAri are set on the way.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using AlneNix;

namespace OrderEntry
{
	public partial class DataHouseControl : System.Windows.Forms.UserControl
	{
		#region 外部関数
		
		public void On_g_KeyDown(object sender, KeyEventArgs e)
        {
			OrderGrid g = Grid;
			
			// Every branch below reads CurrentRow, so with no current row every key passes through
			// untouched.
			if (g.CurrentRow == null)
			{
				return;
			}

            if (e.KeyCode == Keys.End)
            {
                // The flag is raised only while the cell and scroll position change, and is
                // lowered again even when no visible cell is found.
                ScrollingByEndKey = true;

                // Scans from the rightmost column leftward and stops at the first visible cell.
                // For example, with 10 columns where 8 and 9 are hidden, column 7 becomes current
                // and is scrolled to.
                for (int i = g.ColumnCount - 1; i >= 0; i--)
                {
                    if (g.CurrentRow.Cells[i].Visible)
                    {
                        g.CurrentCell = g.CurrentRow.Cells[i];
                        g.FirstDisplayedScrollingColumnIndex = i;

                        e.Handled = true;
                        break;
                    }
                }

                ScrollingByEndKey = false;

                // Recalculates with CallCalcFields(false) after the jump, as the scroll and row
                // enter/leave handlers do.
                CallCalcFields(false);

            }
            else if (e.Control && e.KeyCode == Keys.Delete)
            {
                // Ctrl+Delete goes through the navigator's delete handler with null sender and
                // args, so that handler must not depend on them.
                On_nvDel_Click(null, null);
            }
            else if ((e.KeyCode == Keys.Left) && (g.CurrentRow.Cells[0].Value != null) && TextExtensions.isNull(g.CurrentRow.Cells[0].Value.ToString()) && TextExtensions.NotIn(OwnerFrm, new Form[] { TranReadForm.MainForm, TranWriteForm.Instance }))
            {//AutoIDセルの時は左移動しない
                // Left on a row whose first cell holds an empty, non-null value keeps the caret
                // pinned to column 0 unless the owner is one of the two listed forms.
                g.CurrentCell = g.CurrentRow.Cells[0];
            }
            else if (e.KeyCode == Keys.Home)
            {
                // Home skips the frozen block (FixCol + ExtraFrozenCount), and the "< ColumnCount
                // - 1" bound means the last column is never chosen. With FixCol 2 and
                // ExtraFrozenCount 1, the first candidate is column 3.
                for (int i = FixCol + ExtraFrozenCount; i < g.ColumnCount - 1; i++)
                {
                    if (g.CurrentRow.Cells[i].Visible)
                    {
                        g.CurrentCell = g.CurrentRow.Cells[i];
                        g.FirstDisplayedScrollingColumnIndex = i;

                        break;
                    }
                }

                // Home is always marked handled, even when no visible cell was found, so the
                // grid's own Home movement never runs.
                e.Handled = true;

            }
            else if (e.Alt)
            {
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                {
                    // Alt+Up/Down opens the header's filter list only when the column header is a
                    // FilterHeaderCell; otherwise the key is left to the grid.
                    if (g.CurrentCell.OwningColumn.HeaderCell is FilterHeaderCell)
                    {
                        (g.CurrentCell.OwningColumn.HeaderCell as FilterHeaderCell).ShowDropDownList();

                        e.Handled = true;
                    }
                }
            }
			else if ( (e.KeyCode == Keys.Down) && Navigator.Items.Contains(nvAdd) )
			{
				// Down adds a record only when the navigator still carries nvAdd and the caret is
				// on the last row or the table is empty. Removing nvAdd with DelNaviButton
				// therefore turns this off.
				if ( ( g.CurrentRow == null ) || ( Database.Table.Rows.Count == 0 ) || ( g.CurrentRow.Index == g.RowCount - 1 ) )
				{
                    // These two owner forms take the add through their own Dh_Add_Click instead of
                    // this control's navigator handler.
                    if (TextExtensions.In(OwnerFrm, CaleMakeForm.Instance, ProjectEditForm.Instance))
                    {
                        OwnerFrm.Dh_Add_Click(null, null);
                    }
                    else
                    {
                        On_nvAdd_Click(null, null);
                    }
                    // Set after the add so the following key-up is not treated as a new action.
                    SkipTEditDBKeyUp = true;
				}
			} 
		}
		
		/// <summary>
		/// Attached only while a text cell of the last row is being edited (see
		/// OnEditingControlShowing), so Down there appends a record.
		/// </summary>
		private void OnPreviewKeyDownEdit(object sender, PreviewKeyDownEventArgs e) 
		{
			if (e.KeyCode == Keys.Down)
			{
				// 下キーでレコード追加
				try
				{
					// For the listed input forms, when this control is the owner's HActDh, Down
					// never appends a record.
					if (TextExtensions.In(OwnerFrm, InputForm.Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance) && (this == (OwnerFrm as InputForm).HActDh))
					{
						return;
					}

					// Clearing and restoring CurrentCell ends the running edit before the add. If
					// ending the edit throws, the method returns without adding.
					DataGridViewCell cell = Grid.CurrentCell;
					Grid.CurrentCell = null;
					Grid.CurrentCell = cell;
				}
				catch (Exception)
				{
					return;
				}
				On_nvAdd_Click(null, null);
			}
		}
		
		private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                var dg = (DataGridView)sender;
                DataGridViewTextBoxEditingControl txt = (DataGridViewTextBoxEditingControl)e.Control;
                // Removing first keeps the handler from stacking when the grid reuses its editing
                // control. It is re-added only on the last row, so other rows never add on Down.
                txt.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnPreviewKeyDownEdit);

                if (Grid.CurrentRow.Index == Grid.RowCount - 1)
                {
                    txt.PreviewKeyDown += new PreviewKeyDownEventHandler(OnPreviewKeyDownEdit);
                }
            }
		}
		
		/// <summary>
		/// Runs on each edit start. A cell is read-only when its column is read-only, the control
		/// is in read-only mode, or the cell is drawn in the read-only fore colour.
		/// </summary>
		private void ApplyEditingControlState(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			OrderGrid dataGridView1 = (OrderGrid)sender;

			string fieldStr = dataGridView1.CurrentCell.OwningColumn.Name;

			bool ret = IsReadOnlyColumn(fieldStr) || CurrentReadOnly || TextExtensions.In(e.CellStyle.ForeColor, AppGlobals.ReadOnlyForeColor);
			
			
			if (!ret)
			{
				// With the Seiban option on the four slip-type tables that carry SEIBAN and BEDA,
				// a non-empty FDATE for the current seiban makes the cell read-only and shows a
				// message each time an edit starts.
				if (AppStartup.Opt.Seiban)
				{
					if (TextExtensions.In(Database.tName, AppStartup.SlipTbl, AppStartup.HikiTbl, AppStartup.SActTbl, AppStartup.HActTbl)
					&& Database.Table.Columns.Contains("SEIBAN") && Database.Table.Columns.Contains("BEDA"))
					{
						// The table name and the condition from Sql.MakeSeibEStr are concatenated
						// straight into the query text.
						ret = TextExtensions.isNotNull(Sql.GetStr("select FDATE from "+ AppStartup.SeibTbl +" where " + Sql.MakeSeibEStr(Database.Seiban, Database.BEda, "")));
						if (ret)
						{
							Messenger.MsgS(MessageTranslator.TransMsg(33280) + "\r\n" + MessageTranslator.TransMsg(33281));
						}
					}
				}

			}
			

            // Text editors get ReadOnly directly. A combo is locked through its grid cell instead,
            // and otherwise only gets IntegralHeight.
            if (e.Control is TextBoxBase)
            {
                (e.Control as TextBoxBase).ReadOnly = ret;
            }
			else if (e.Control is ComboBox)
			{
				if (ret)
				{
					(dataGridView1.CurrentCell as DataGridViewComboBoxCell).ReadOnly = true;

				}
				else
				{
					(e.Control as ComboBox).IntegralHeight = true;
				}
			}

		}
		#endregion
		
		#region 内部関数
		/// <summary>
		/// レコードの変更があるかどうかを取得
		/// </summary>
		/// <returns></returns>
		public bool ChkChangedField(DataTable dt, string FldName, object val_1, object val_2)
		{
			// The two null checks come first, so only non-null values reach the later branches.
			// Null with null counts as unchanged and null with anything else as changed, and
			// DBNull is handled the same way.
			if ( (val_1 == null) || (val_2 == null) )
			{
				if ( (val_1 == null) && (val_2 == null) )
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			if ( (val_1 == DBNull.Value) || (val_2 == DBNull.Value) )
			{
				if ( (val_1 == DBNull.Value) && (val_2 == DBNull.Value) )
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			// Numeric columns compare through Messenger.ConvD, and every other type compares by
			// ToString. For example, "01" against "1" differs on a string column. ftAutoInc is not
			// in this list, so auto-increment columns compare as text here.
			if ( TextExtensions.In( Sql.GetFieldType(dt.Columns[FldName]), AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat ) )
			{
                if (Messenger.ConvD(val_1) != Messenger.ConvD(val_2))
                {
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				if (val_1.ToString() != val_2.ToString())
				{
					return true;
				}
				else
				{
					return false;
				}
			}

		}

		/// <summary>
		/// 末尾の空白を削除する
		/// </summary>
		/// <param name="FieldName"></param>
		/// <param name="RowNum"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		public bool RemoveValueSpace(string FieldName, int RowNum, DataRow row)
		{
			// RowNum is used as a column index into row, not a row number. Only fields in
			// MojiChkFldList are touched, and the method always returns true.
			bool ret = true;
			//空白削除
			if ( TextExtensions.In( FieldName, AppGlobals.MojiChkFldList ) )
			{
				if (row[RowNum].ToString().EndsWith(" ") ||  row[RowNum].ToString().EndsWith("　"))
				{
					do
					{
						row[RowNum] = row[RowNum].ToString().Remove(row[RowNum].ToString().Length - 1);
					}
					while ((row[RowNum].ToString().EndsWith(" ") ||  row[RowNum].ToString().EndsWith("　")));
				}
                // Upper-casing writes back into the row even when nothing was trimmed.
                if (ConfigSettings.CodeStrLChgMode)
                {
                    row[RowNum] = row[RowNum].ToString().ToUpper();
                }
			}
			return ret;
		}

        /// <summary>
        /// Added rows are compared with each column's DefaultValue, and Modified rows with their
        /// Original version. Any other RowState returns false.
        /// </summary>
        public bool ChkChanged(DataRow row, bool ChkUserField = true)
		{
			bool Result = false;

			if (row.RowState == DataRowState.Added)
			{
				// 現在のデータと初期値を比較
				for (int n = 0; n < Database.Table.Columns.Count; n++)
				{
					//空白削除
					RemoveValueSpace(Database.Table.Columns[n].ColumnName, n, row);

					// Trimming runs before the compare. A MojiChkFldList field holding only spaces
					// becomes "", and that still counts as changed against a DBNull default.
					if (ChkChangedField(Database.Table, Database.Table.Columns[n].ColumnName, row[n, DataRowVersion.Current], Database.Table.Columns[n].DefaultValue))
					{
						Result = true;
					}
				}
				if (Result)
				{
                    return Result;
				}
			}
			else if (row.RowState == DataRowState.Modified)
			{
				bool reset = false;

				// 現在のデータと元のデータを比較する
				List<string> koumoku = AppStartup.Teigi.GetTable(Database.tName).PrimaryIndex.FieldStrs;
				string fld;
				bool IChgAr = false;

				for (int n = 0; n < Database.Table.Columns.Count; n++)
				{
					// With ChkUserField false, user-defined fields are left out of the comparison.
					if (ChkUserField || !AppStartup.Teigi.GetTable(Database.tName).GetField(Database.Table.Columns[n].ColumnName).isUserField)
					{
						if (ChkChangedField(Database.Table, Database.Table.Columns[n].ColumnName, row[n, DataRowVersion.Current], row[n, DataRowVersion.Original]))
						{
							fld = Database.Table.Columns[n].ColumnName;
							//ユーザ情報を自動入力しているので入力ユーザは対象外
							if (TextExtensions.In(fld, "INPUTUSER"))
							{

								// The continue also skips Result and trimming, so a row whose only
								// change is INPUTUSER reports unchanged.
								continue;
							}
							else if (koumoku.Contains(fld) || (((new string[] { AppStartup.HikiTbl, AppStartup.HActTbl }).Contains(Database.tName)) && fld == "CODE"))
							{

								// Each empty branch below is an exception where this key column
								// may change for this table, form or setting. Only the final
								// branch can put a key back.
								if ((fld == "KBAN")
								&& ConfigSettings.CanModifyKBan)
								{
								}
								else if ((fld == "CUST")
								&& (new string[] { AppStartup.PackTbl }).Contains(Database.tName))
								{
								}
								else if ((fld == "BUMO")
								&& (new string[] { AppStartup.ItemTbl, AppStartup.PrtsTbl }).Contains(Database.tName))
								{

								}
								else if ((fld == "PCODE")
								&& (new string[] { AppStartup.TeikTbl }).Contains(Database.tName))
								{

								}
								else if ((fld == "NEXTEDA")
								&& (new string[] { AppStartup.ProjTbl, AppStartup.TeikTbl }).Contains(Database.tName))
								{

								}
								else if ((new string[] { "KCODE", "KEDA" }).Contains(fld)
								&& (new string[] { AppStartup.PrtsTbl }).Contains(Database.tName))
								{

								}
								else if ((new string[] { "OYA"}).Contains(fld)
								&& (new string[] { AppStartup.SPrtTbl }).Contains(Database.tName))
								{
								}
								else if ((new string[] { "CARRIER" }).Contains(fld)
								&& (new string[] { AppStartup.VhclTbl }).Contains(Database.tName))
								{
								}
								else if ((new string[] { "SDATE", "EDATE" }).Contains(fld)
								&& (new string[] { AppStartup.DiviTbl,AppStartup.BunkTbl }).Contains(Database.tName))
								{

								}
								else if ((new string[] { "SORDER", "SEDA" }).Contains(fld) && TextExtensions.isNotNull(ReceOrderForm.Frm)
								&& (OwnerFrm == ReceOrderForm.Frm))
								{
								}
								else if(ConfigSettings.CanModifyKeyField && (fld == "CODE") && TextExtensions.In(Database.tName, AppStartup.HikiTbl) )
								{
								}
								else if ((fld == "CODE") && TextExtensions.In(Database.tName, AppStartup.HActTbl) && TextExtensions.In(OwnerFrm, InputForm.Current, ASingForm.Instance,InputMainForm.Instance,InputForm2.Instance))
								{

								}
								else if (!(new string[] { AppStartup.AActTbl, AppStartup.EPBMTbl, AppStartup.ZuCdTbl, AppStartup.TogoTbl ,AppStartup.TOrgTbl}).Contains(Database.tName)
								&& !(TextExtensions.Substr(row[n, DataRowVersion.Original].ToString(), 0, ConfigSettings.UDCode.Length) == ConfigSettings.UDCode)
								&& !(new string[] { AppGlobals.cDefBumo, AppGlobals.cProjBumo , "DEFHOKAN" , "DEFVENDOR" }).Contains(row[n, DataRowVersion.Original].ToString())
								)
								{
									// A key is put back when key edits are not allowed or the
									// table is in Sql.IDTbls. This reaches only tables outside the
									// excluded list, and only when the original value neither
									// starts with UDCode nor is one of the default codes.
									if (!(ConfigSettings.CanModifyKeyField || AppGlobals.TempModifyKeyField) || Sql.IDTbls.ContainsKey(Database.tName))
									{
										if ((TextExtensions.isNotNull(row[n, DataRowVersion.Current]) )
										&& (TextExtensions.Substr(row[n, DataRowVersion.Current].ToString(), 0, ConfigSettings.UDCode.Length) != ConfigSettings.UDCode))
										{
											// The current value is replaced with the original, and
											// the matching Dict entry's _StrVal is reset too, so
											// both show the original.
											row[n] = row[n, DataRowVersion.Original];

											if (Dict.ContainsKey(fld))
											{
												Dict[fld]._StrVal = row[n, DataRowVersion.Original].ToString();
											}

											reset = true;
										}

										if (!ConfigSettings.CanModifyKeyField && (fld == "CODE") && TextExtensions.In(Database.tName, AppStartup.HikiTbl))
										{
											Messenger.MsgS(MessageTranslator.TransMsg(46981));
                                        }
                                        else
                                        {
                                            // IChgAr records that a key change was refused; it
                                            // later selects the IDTbls message. The Hiki CODE case
                                            // shows its own message instead.
                                            IChgAr = true;
                                        }

									}
								}
							}

							// Any counted difference sets Result, including columns that were just
							// put back; the reset path below then forces false.
							Result = true;

							RemoveValueSpace(fld, n, row);

						}
					}
					
					
					
				}
				// After putting keys back, the owner form is redisplayed and one message is shown.
				// For IDTbls tables it is shown only when IChgAr is set, and for other tables it
				// names the CanModifyKeyField setting. The row then reports unchanged.
				if (reset)
				{
					OwnerFrm.Redisplay(0);

					if (Sql.IDTbls.ContainsKey(Database.tName))
					{
						if (IChgAr)
						{
							Messenger.MsgS(MessageTranslator.TransMsg(35729));
						}
						
					}
					else
					{
						Messenger.MsgS(Messenger.MakeSetteiMsg(MessageTranslator.TransMsg(31759), ConfigSettings.PP.CanModifyKeyField, true, true));
					}

					Result = false;
				}


                return Result;
			}

            return false;
		}

		/// <summary>
		/// 項目変更チェック
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		private bool IsRowModified(DataRow row)
		{
			// Reads the Original version of every column, so the row must have one; Added rows do
			// not. The result is true when any column differs according to ChkChangedField.
			bool t1 = false;
			bool t2 = false;

			for (int n = 0 ; n < Database.Table.Columns.Count ; n++)
			{
				if (row[n] != null)
				{
					t1 = true;
				}
				if (ChkChangedField(Database.Table, Database.Table.Columns[n].ColumnName, row[n], row[n, DataRowVersion.Original]))
				{
					t2 = true;
				}
			}

			if (t1 && t2)
			{
                return true;
			}

            return false;
		}

		/// <summary>
		/// グリッド上にない項目名かどうか確認し変換する。
		/// </summary>
		/// <param name="Ttl">「コード」とかフィールド名は「CODE」</param>
		/// <returns></returns>
		public string GetFieldFromGrid(string Ttl)
		{
			// Returns "" when there is no owner form or grid.
			if (OwnerFrm == null || this == null || Grid == null)
			{
				return "";
			}

			// 今開いているフォームで探す
			for (int i = 0; i < Grid.ColumnCount ; i++)
			{
				// Matches the caption against this grid's header texts and returns the bound
				// DataPropertyName. For example, the header of a column bound to CODE yields
				// "CODE".
				if (Grid.Columns[i].HeaderText == Ttl)
				{
					return Grid.Columns[i].DataPropertyName;
				}
			}

			// 他のタブで探す。
			foreach (DataHouseControl dh in OwnerFrm.DhList)
			{
				if (dh != this)
				{
					// Related tabs are those that are this control's AlterDh or share it, or, when
					// this control has no AlterDh, those whose AlterDh is this control.
					if ((AlterDh != null && (dh == AlterDh || dh.AlterDh == AlterDh)) || (AlterDh == null && dh.AlterDh == this))
					{
						for (int i = 0; i < dh.Grid.ColumnCount ; i++)
						{
							if (dh.Grid.Columns[i].HeaderText == Ttl)
							{
								// 見つかったらそっちのSelect文のデータを取り出すためにデータフィールド名を出力
								return dh.Grid.Columns[i].DataPropertyName;
							}
						}
					}
				}
			}

			// A caption found nowhere is returned unchanged, so field names pass straight through.
			return Ttl;
		}

		/// <summary>
		/// 式を最後の文として組み立てる
		/// </summary>
		/// <param name="Org"></param>
		/// <param name="_and"></param>
		/// <returns></returns>
		public string MakeWhere(string Org, bool _and, string sibori)
		{
			string ret = "";
			Org = Org.Trim();
			sibori = sibori.Trim();

            string _and_ = " or ";
            if (_and)
            {
                _and_ = " and ";
            }

            // For example, Org "A=1", sibori "B=2" and _and true give "(A=1 and B=2)". If either
            // side is empty the other comes back without brackets, and if both are empty the
            // result is "".
            if (sibori != "" && Org != "")
			{
				ret = "(" + Org + _and_ + sibori + ")";

			}
			else
			{
				ret = Org + sibori;
			}
			

			return ret;
		}
		#endregion

		#region イベント関数
		public void On_spBtnDoKaijyo_Click(object sender, EventArgs e)
        {
			// Any failure while refreshing shows an error and restores the owner's button check
			// states.
			try
			{
				OwnerFrm.MentBtnsChecked(SearchPanel.BtnDo, SearchPanel.BtnDo.Checked, true, null);
				GetSiboriData(true, null);

				if (OwnerFrm == DispForm.Frm)
				{
					DispForm.Frm.DispData();
				}
			}
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30029), ex, 0);
				OwnerFrm.ReSetBtnsChecked();
			}
		}
		
		
		/// <summary>
		/// Copies the current column's header text into the ConditionRow that owns the clicked
		/// button. The sender must be a MacroButton owned by a ConditionRow.
		/// </summary>
		public void On_BtnTorikomi_Click(object sender, EventArgs e)
		{
			MacroButton BtnTorikomi = (MacroButton)sender;

			if (NowFloating)
			{
				(BtnTorikomi.Owner as ConditionRow)._FieldText = Grid.Columns[Grid.CurrentCell.ColumnIndex].HeaderText;
			}
			else
			{
				// When docked, the active control's grid is read. If it has no current cell, the
				// caption of the focused edit control is used instead.
				if (OwnerFrm.ActiveDh.Grid.CurrentCell != null)
				{
					(BtnTorikomi.Owner as ConditionRow)._FieldText = OwnerFrm.ActiveDh.Grid.Columns[OwnerFrm.ActiveDh.Grid.CurrentCell.ColumnIndex].HeaderText;
				}
				else
				{
					EditDbControl ctl = GetFocusedEditTorikomi();

					if (TextExtensions.isNotNull(ctl))
					{
						(BtnTorikomi.Owner as ConditionRow)._FieldText = ctl._Caption;
					}
				}
			}
		}
		
		
		
		public void On_spClear_Click(object sender, EventArgs e)
		{
			ColumnHelper.ClearSiboriPnl(SearchPanel, false);
			//AND OR の設定を AND に直す
			SearchPanel.BtnAnd.Checked = true;
			// After clearing, the join mode always returns to AND.
			SearchPanel.BtnOr.Checked = false;
		}
		#endregion
		#region 関数 名前変更不可

		public string MakeOpeStr(string str)
		{
			string ret = "";
            // Maps display texts and symbols to SQL operator fragments. Unknown text gives "", and
            // MakeSQLAut treats that as a missing operator.
            if (str == AppGlobals.cEQStr || str == "="  || str == AppGlobals.cEQ)
			{
				ret = " = ";
            }
			else if (str == AppGlobals.cPEQStr || str == AppGlobals.cPEQ)
			{
				ret = " Like ";
            }
            else if (str == AppGlobals.cIncStr || str == AppGlobals.cInc)
            {
                ret = " Like %";
            }
            else if (str == AppGlobals.cSMLStr || str == AppGlobals.cSML)
            {
                ret = " <= ";
            }
            else if (str == AppGlobals.cLGStr || str == AppGlobals.cLG)
            {
                ret = " >= ";
			}
			return ret;
		}

		public string Enzansi(ConditionRow slct, out string NotStr, bool isMojiRetu)
		{
			string r = slct._OpeStr;

			NotStr = slct._NotStr;

			return r;
		}

		public string GetBetumei(string fld)
		{
            // Returns the prefix up to and including the first dot of the field's expression. For
            // example, "m.CODE" gives "m.", and text without a dot, such as "<ERR>", gives "".
            string Betu = SetBetumei(fld, true, false)[0];

			int p;

			p = Betu.IndexOf(".");
			if (p != -1)
			{
				return TextExtensions.Substr(Betu, 0, p + 1);
			}

			return "";
		}

		/// <summary>
		/// Finds the expression for fld in SelectOrgStr. The result list is ctx.caseBranches with
		/// the final expression appended last, and MakeSQLAut builds one condition per entry. With
		/// no select text, the list holds only fld.
		/// </summary>
		public List<string> SetBetumei(string fld, bool delAs = true, bool UseSort = false)
        {
			BetumeiContext ctx = new BetumeiContext();
			ctx.owner = this;
			ctx.fieldName = fld;
			ctx.distinctFound = false;
			ctx.caseBranches = new List<string>();

			if (TextExtensions.isNull(SelectOrgStr))
			{
				ctx.caseBranches.Add(ctx.fieldName);

				return ctx.caseBranches;
			}

			// SelectOrgStr must contain "select"; a negative position would make Remove throw.
			int fromPos = TextExtensions.Pos(SelectOrgStr.ToLower(), "select", false);

			ctx.selectText = SelectOrgStr.Remove(fromPos, "select".Length);
			ctx.selectText = ctx.selectText.Trim();

			Func<string, int> keisanritu = ctx.FindColumnStart;

			Func<int, bool, string> moji = ctx.ExtractColumnExpr;

			Func<string, string> mnf = ctx.CheckLeadingLiteral;

			// 戻し値
			string Betu = "";

			if (LstMainTblField.Contains(fld))
			{
				// Main-table fields default to Betumei plus the name, with a fixed "du." prefix
				// for TXTVAL on the dictionary form. This default is replaced when the field is
				// found in the select list.
				Betu = Betumei + fld;

				if (OwnerFrm == DictionaryForm.Frm && fld == "TXTVAL")
				{
					Betu = "du." + fld;
				}

				int p0 = keisanritu(fld);
				if	(p0 >= 0)
				{
					Betu = moji(p0, false) + fld;
					Betu = Betu.Trim();

					if (delAs)
					{
						// Inside a cast, the " as " of cast(x as type) must survive. The part
						// CutStr takes off before the first " as " is rejoined with a literal " as
						// ", and only a later " as ", the alias, is cut at "#as#".
						if (TextExtensions.Pos(Betu.ToLower(), "cast", false) >= 0)
						{
							var head = Messenger.CutStr(" as ", ref Betu, false);
							Betu = Betu.Replace(" as ", "#as#");
							Betu = head + " as " + Betu;

							int asPos = TextExtensions.Pos(Betu.ToLower(), "#as#", false);
							if (asPos >= 0)
							{
								Betu = TextExtensions.Substr(Betu, 0, asPos);
							}
						}
						else
						{
							// Without cast, everything from the first " as " on is dropped. For
							// example, "a.X as Y" becomes "a.X".
							Betu = Betu.Replace(" as ", "#as#");
							int asPos = TextExtensions.Pos(Betu.ToLower(), "#as#", false);
							if (asPos >= 0)
							{
								Betu = TextExtensions.Substr(Betu, 0, asPos);
							}
						}
					}
					// CheckLeadingLiteral is applied only when the expression holds no "case".
					if (TextExtensions.Pos(Betu.ToLower(), "case", false) < 0)
                    {
                        Betu = mnf(Betu);
                    }
				}
			}
			else
			{
				int p0 = keisanritu(fld);
				// A non-main field missing from the select list yields "<ERR>" and shows a
				// message, whose wording depends on whether the sort panel is showing. MakeSQLAut
				// checks for this marker.
				if (p0 < 0)
				{
					string str0 = MessageTranslator.TransMsg(35991);
					if (OwnerFrm.DPnlSort.Visible)
					{
						str0 = MessageTranslator.TransMsg(38556);
					}

					Betu = "<ERR>";
					Messenger.MsgS(MessageTranslator.TransMsg(35990) + "\r\n" + str0 + "\r\n" + MessageTranslator.TransMsg(7847) + "=" + fld);
				}
				else
				{
					Betu = moji(p0, true) + fld;
					Betu = Betu.Trim();

					if (delAs)
					{
						if (TextExtensions.Pos(Betu.ToLower(), "cast", false) >= 0)
						{
							var head = Messenger.CutStr(" as ", ref Betu, false);
							Betu = Betu.Replace(" as ", "#as#");
							Betu = head + " as " + Betu;

							int asPos = TextExtensions.Pos(Betu.ToLower(), "#as#", false);
							if (asPos >= 0)
							{
								Betu = TextExtensions.Substr(Betu, 0, asPos);
							}
						}
						else
						{
							Betu = Betu.Replace(" as ", "#as#");

							int asPos = TextExtensions.Pos(Betu.ToLower(), "#as#", false);

							if (asPos >= 0)
							{
								Betu = TextExtensions.Substr(Betu, 0, asPos);
							}
						}
					}

					if (TextExtensions.Pos(Betu.ToLower(), "case", false) < 0)
					{
						Betu = mnf(Betu);
					}
				}
			}
			ctx.caseBranches.Add(Betu);

			return ctx.caseBranches;
		}

		public void MakeSQLAut(StatefulToolStrip bar, ref string WhereStr, bool _and, string Betu, string FLD, string Val, string OpeStr, string NotStr, ref bool ok, bool SW)
		{

            // 絞込みの抽出項目が指定されていない場合、絞込みを行なわない。
            if (FLD == "")
            {
				ok = true;
				return;
			}

            ToolStripTextBox EditField = null;
			ToolStripComboBox ComboOpe = null;
			
			// EditField and ComboOpe are located by item name only to colour them for errors; a
			// null bar skips all colouring.
			if (bar != null)
			{
				foreach (ToolStripItem item in bar.Items)
				{
					if (item.Name == "EditField")
					{
						EditField = (ToolStripTextBox)item;
					}
					else if (item.Name == "ComboOpe")
					{
						ComboOpe = (ToolStripComboBox)item;
					}
				}
			}

			string FldName = GetFieldFromGrid(FLD);
			
			int RetuNum = 0;

			int listPos;

			List<string> koumokuMei;

			// A given Betu prefix bypasses SetBetumei, so no "<ERR>" check runs for that path.
			if (Betu == "")
			{
				koumokuMei = SetBetumei(FldName, true, false);
				
				if (koumokuMei[0] == "<ERR>")
				{
					// テーブルに項目名がない場合
					ok = false;

					if (EditField != null)
					{
						EditField.BackColor = AppGlobals.ErrColor;
					}

					return;
				}
				else
				{
					//正常な場合
					if (EditField != null)
					{
						EditField.BackColor = SystemColors.Window;
					}
				}

			}
			else
			{
				koumokuMei = new List<string>();

				koumokuMei.Add(Betu + FldName);
			}

			if (!Database.Opened)
			{
				// Loads an empty result when the table is not open, so column types are available
				// for the type check below.
				GetNoRecord();
			}
			
			var fTp = Sql.GetFieldType(Database.Table.Columns[FldName]);

			if (fTp == AppGlobals.TFieldType.ftUnknown)
			{
				ok = false;

				if (EditField != null)
				{
					EditField.BackColor = AppGlobals.ErrColor;
				}

				return;
			}

			if (EditField != null && !EditField.ReadOnly)
			{
				EditField.BackColor = SystemColors.Window;
			}

			// A missing operator colours the combo and returns without changing ok. The message
			// appears only when SW is true, and SiboriWhereBun always passes false.
			if (TextExtensions.isNull(OpeStr))
			{
				//演算子がない場合
				if (ComboOpe != null)
				{
					ComboOpe.BackColor = AppGlobals.ErrColor;
				}

				if (SW)
				{
					Messenger.MsgS(MessageTranslator.TransMsg(30031));
				}

				return;
			}
			else
			{
				if (ComboOpe != null)
				{
					ComboOpe.BackColor = SystemColors.Window;
				}
			}
			
			var tmpWhere = "";

			var tp = AppStartup.Teigi.GetField(Database.tName, FldName).Tp;
			
			tp = SetTpFromList(FldName, out listPos, tp);

			if (tp == TFieldTp.tpNon)
			{
				if (!AppStartup.Teigi.GetField(Database.tName, FldName).isUserField)
				{
					AppStartup.Transactions.ReSetTpWhenCalcField(Database, ref tp, FldName);
				}
			}

			// Date-type values are normalised with SetDateFormat. For Like operators this happens
			// only when DispDateSL is on and the value has at least two separators.
			if (TextExtensions.In(tp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate))
			{
				if (TextExtensions.In(OpeStr, " Like %", " Like "))
				{
					if (ConfigSettings.DispDateSL)
					{
						if (ConfigSettings.DateSeparator.Length > 0)
						{
							// Counts separators by length difference. With separator "/" and Val
							// "x/y/z", (5 - 3) / 1 = 2, so the value is normalised.
							if ((Val.Length - Val.Replace(ConfigSettings.DateSeparator, "").Length) / ConfigSettings.DateSeparator.Length >= 2)
							{
								Val = Messenger.SetDateFormat(Val);
							}
						}
					}
				}
				else if (OwnerFrm != NoteEditorForm.Instance)
				{
					Val = Messenger.SetDateFormat(Val);
				}
			}
			
			// Only string-like and numeric column types produce a condition; every other type
			// leaves tmpWhere empty, so nothing is appended.
			switch (fTp)
			{
				case AppGlobals.TFieldType.ftString:
				case AppGlobals.TFieldType.ftMemo:
				case AppGlobals.TFieldType.ftBlob:
					foreach (string k in koumokuMei)
					{
						ColumnHelper.MakeSQL(ref tmpWhere, k, false, Val, OpeStr, NotStr, RetuNum);
					}
					break;

				case AppGlobals.TFieldType.ftDecimal:
				case AppGlobals.TFieldType.ftInteger:
				case AppGlobals.TFieldType.ftAutoInc:
				case AppGlobals.TFieldType.ftDouble:
					foreach (string k in koumokuMei)
					{
						ColumnHelper.MakeSQLNum(ref tmpWhere, k, false, Val, OpeStr, NotStr, RetuNum, fTp);
						
						decimal tes;

						// The numeric condition is already appended before the value is checked. A
						// value that does not parse as decimal goes to AppStartup.Err.Exit.
						if(!decimal.TryParse(Val, out tes))
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(30032));
						}
					}
					break;
			}

			if (TextExtensions.isNotNull(tmpWhere))
			{
				tmpWhere = "(" + tmpWhere + ")";
			}
			
			if (TextExtensions.isNotNull(WhereStr))
			{
				string _and_;

				if (_and)
				{
					_and_ = " and ";
				}
				else
				{
					_and_ = " or ";
				}

				// The new condition is joined to what is already in WhereStr with " and " or " or
				// ", taken from _and.
				WhereStr = WhereStr + Messenger.AddStrBefore(_and_, tmpWhere);
			}
			else
			{
				WhereStr = tmpWhere;
			}

		}

		public string SiboriWhereBun(Panel sp, bool _Do, bool _And, string Betu = "")
		{
			string WhereStr = "";
			string OpeStr;
			string NotStr = "";
			bool ok = true;
			string WhereStr2 = "";

			// 絞込みパネルにあるデータ
			if (sp.Visible)
			{
				// Panel rows are used only when the panel is visible and _Do is set, and the
				// combined panel text is wrapped in one pair of brackets.
				if (_Do)
				{
					// 登録してある絞込みパネルコントロール分繰り返す
					foreach (Control temp in sp.Controls)
					{
						if (temp is ConditionRow)
						{
							
							OpeStr = Enzansi((ConditionRow)temp, out NotStr, true);																							

							// Each ConditionRow is cast to StatefulToolStrip, which MakeSQLAut
							// searches for its EditField and ComboOpe items. ok is shared across
							// rows, and with SW false no operator message appears.
							MakeSQLAut((StatefulToolStrip)temp, ref WhereStr, _And, Betu, ((ConditionRow)temp).EditField.Text, ((ConditionRow)temp).EditVal._Text, OpeStr, NotStr, ref ok, false);
						}
					}
				}
				else
				{
					// 抽出ボタン非選択の場合
					WhereStr = "";
				}

				if (WhereStr != "")
				{
					WhereStr = "(" + WhereStr + ")";
				}
			}
			else
			{
				WhereStr = "";
			}

			if (BtnDo.Checked)
			{
				OpeStr = MakeOpeStr(ComboOpe.Text);

				if (BtnNot.Checked)
				{
					NotStr = " not ";
				}
				else
				{
					NotStr = "";
				}

				// The single search strip builds into its own WhereStr2. It is then always joined
				// to the panel text with " and ", whatever the AND/OR buttons say.
				MakeSQLAut(SearchStrip, ref WhereStr2, SearchPanel.BtnAnd.Checked, "", EditField.Text, EditVal._Text, OpeStr, NotStr, ref ok, false);

				if (WhereStr2 != "")
				{
					if (WhereStr == "")
					{
						WhereStr = WhereStr2;
                    }
                    else
                    {
                        WhereStr = "(" + WhereStr + " and (" + WhereStr2 + "))";
                    }
				}
			}
			
			// SiboriAri also counts the having strings, so a having-only filter still marks
			// filtering as active.
			SiboriAri = (TextExtensions.isNotNull(WhereStr) || TextExtensions.isNotNull(HavingOrgStr) || TextExtensions.isNotNull(HavingWorkStr)) || TextExtensions.isNotNull(WhereStr2);
			//↑プログラム上のsqlの組み立て有無
			
			FilterAriJogaiStr = "";
			// The filter from CallMakeFilter and LinkSQL is combined with Sql.BetweenAnd and then
			// and-joined to the rest.
			var tmpLinkSQLBetween = Sql.BetweenAnd(CallMakeFilter(this), LinkSQL);
			// Because FilterAriJogaiStr was just cleared, FilterAri is true exactly when the
			// combined filter is non-empty.
			FilterAri = (TextExtensions.isNotNull(tmpLinkSQLBetween) && tmpLinkSQLBetween != FilterAriJogaiStr) ? true : false;
			
			if (tmpLinkSQLBetween != "")
			{
				if (WhereStr == "")
				{
					WhereStr = tmpLinkSQLBetween;
				}
				else
				{
					WhereStr = "(" + WhereStr + " and (" + tmpLinkSQLBetween + "))";
				}
			}
			// The "[Betumei]" placeholder is replaced after every part is combined, so the link
			// filter can use it too.
			WhereStr = WhereStr.Replace("[Betumei]", Betumei);

			return WhereStr;
		}

		private void OnGridScrolled(object sender, ScrollEventArgs e)
		{
			// Only vertical scrolling recalculates, and SkipMeisaiHyoujiFlg suppresses even that.
			if (e.ScrollOrientation == ScrollOrientation.VerticalScroll && !SkipMeisaiHyoujiFlg)
			{
				CallCalcFields(false);
			}
		}

        private void OnRowEntered(object sender, EventArgs e)
        {
			CallCalcFields(false);
		}

		private void OnRowLeft(object sender, EventArgs e)
		{
			CallCalcFields(false);
		}
		#endregion
		
		/// <summary>
		/// Removing nvAdd here also stops the Down key from appending records in On_g_KeyDown.
		/// </summary>
		public void DelNaviButton(params MacroButton[] btns)
		{
			foreach (MacroButton btn in btns)
			{
				Navigator.Items.Remove(btn);
			}
		}

	}


}

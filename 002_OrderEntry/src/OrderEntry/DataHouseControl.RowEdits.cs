/*
 * Row-level editing for a control that pairs a grid with a detail panel: focusing a detail field,
 * deleting, inserting, copying, saving and cancelling rows. The navigator button handlers first
 * check the read-only state and the current row. They then confirm with the user, showing the
 * row's key values from BuildKeyText, and call DeleteRecord, CopyRow or DataKoushin. DeleteRecord
 * runs inside a named transaction that is committed only when neither the delete-check hook nor
 * the after-delete hook sets its cancel flag. Programmatic focus, selection and row insertion are
 * wrapped by setting SkipValidateFlg to true and back to false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace OrderEntry
{
	public partial class DataHouseControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Upper-cases fld and compares it with the _DataField of each visible EditDbControl in
        /// MeisaiPanel, so "code" matches a control bound to "CODE". Only the first match in
        /// Controls order gets focus, and nothing happens when none matches. fld must be non-null
        /// because ToUpper is called on it.
        /// </summary>
        public void MeisaiFocus(string fld)
		{
			if (MeisaiPanel == null) {
				return;
			}
			fld = fld.ToUpper();
			foreach (System.Windows.Forms.Control c in MeisaiPanel.Controls) {
				if (c.Visible && c is EditDbControl) {
					if ((c as EditDbControl)._DataField == fld) {
                        SkipValidateFlg = true;
                        c.Focus();
                        SkipValidateFlg = false;
                        return;
                    }
				}
			}
		}
		/// <summary>
		/// Returns silently when the control is read-only, when nvDel is missing from the navigator
		/// or disabled, or when there is no current row. Otherwise up to two Yes/No prompts run,
		/// and a No on either one stops the delete.
		/// </summary>
		public void On_nvDel_Click(System.Object sender, System.EventArgs e)
		{
			if (ReadOnly || !Navigator.Items.Contains(nvDel) || !nvDel.Enabled) {
				return;
			}
            if (Grid.CurrentRow == null || this.Database.Table.Rows.Count == 0) {
                return;
            }

			// The first prompt appears only when the owner form's name is listed in
			// AppGlobals.InptFrm and the owner form is none of the forms in this array.
			if (AlneNix.AppGlobals.InptFrm.Contains(OwnerFrm.Name) && AlneNix.TextExtensions.NotIn(OwnerFrm, new System.Windows.Forms.Form[] { OrderEntry.AllocationPanel.Current
				, OrderEntry.PurchaseEntryForm.Current
				, OrderEntry.InputForm.Current
				, OrderEntry.InputForm2.Instance
				, OrderEntry.InputMainForm.Instance
				, OrderEntry.ASingForm.Instance
				, OrderEntry.PickActForm.Instance
				, OrderEntry.ReceOrderForm.Frm
				, OrderEntry.AllocationTreeForm.Instance
				, OrderEntry.PaymentEntryForm.Instance
				, OrderEntry.DeliveryForm2.Frm
				})) {
				string str = AlneNix.MessageTranslator.TransMsg(2912) + "\r\n" + AlneNix.MessageTranslator.TransMsg(2913) + "\r\n" + AlneNix.MessageTranslator.TransMsg(1308);
                if (Messenger.MsgDlgNo(str, System.Drawing.SystemIcons.Information) == false) {
                    return;
                }
             }
            

            // The second prompt is skipped for OrderEntryForm. When the row has key text, the row
            // is highlighted and its keys are shown under the message; otherwise a fixed message
            // is used.
            if (!AlneNix.TextExtensions.In(OwnerFrm, new System.Windows.Forms.Form[] { 
           OrderEntry.OrderEntryForm.Instance
            })) {
                string s = BuildKeyText();
                if (AlneNix.TextExtensions.isNull(s)) {
                    s = AlneNix.MessageTranslator.TransMsg(35098);
                } else {
                    Grid.CurrentRow.Selected = true;
                    s = AlneNix.MessageTranslator.TransMsg(10823) + "\r\n" + s;
                }
                if (Messenger.MsgDlgNo(s, System.Drawing.SystemIcons.Information) == false) {
                    return;
                }
            }

			DeleteRecord();
        }

        /// <summary>
        /// Keeps the read-only check on, so a read-only control deletes nothing unless the button
        /// exception below applies.
        /// </summary>
        public void DeleteRecord()
		{
			DeleteRecord(true);
		}
		/// <summary>
		/// The outcome is left in this.result: Succeed, Warn when a hook cancels, or Failed when an
		/// exception is caught. Passing false skips the read-only check. With true, a read-only
		/// control still deletes when NeedTourokuBtn and FromBtn are both set.
		/// </summary>
		public void DeleteRecord(bool DoReadOnlyChk)
		{
			string whereState;
			string sql;
			int tmpCrnt;
			
			if (DoReadOnlyChk && this.ReadOnly) {
				if (!(this.NeedTourokuBtn && this.FromBtn)) {
					return;
				};
			};

			// Pending grid and detail edits are committed into the table before the RowState test
			// below reads the row.
			this.EndEditAll();
			
			tmpCrnt = this.Database.CurrentIndex;
			// A row still in the Added state was never stored in the database, so it is only
			// removed locally, with no transaction or SQL.
			if (this.Database.Table.Rows[tmpCrnt].RowState == DataRowState.Added) {
				this.Database.Table.Rows[tmpCrnt].Delete();
				this.MeisaiHyouji(tmpCrnt);
				this.result = AlneNix.AppGlobals.KoushinResult.Succeed;
				return;
			};

			bool BU_Chk = false;

			// Cleared before the check hook runs, so only CallDeleteCheck during this call can
			// turn it on.
			this.SkipDeleteFlgForEachCheckDeleteRecord = false;

			try {
				this.Database.DbControl.BeginTrans(AlneNix.AppGlobals.cDhDelTransName, true);
                
                // The hook can veto by setting BU_Chk, which rolls back and gives Warn. It can
                // also set SkipDeleteFlgForEachCheckDeleteRecord, which ends the transaction
                // without running the SQL delete and still reports Succeed.
                CallDeleteCheck(this, ref BU_Chk);
				if (BU_Chk) {
					this.Database.CancelEdit(true);
					// When text read/write is off and no lock holder is recorded, UnderLockWith is
					// set to "NoCheck" before the transaction is closed.
					if (!AlneNix.AppGlobals.TextReadWrite && AlneNix.TextExtensions.isNull(this.Database.DbControl.UnderLockWith)) {
						this.Database.DbControl.UnderLockWith = "NoCheck";
					}
					// Rolls back with the cancel exception, redraws the detail for the current
					// index and clears the error state before returning Warn.
					this.Database.DbControl.RBTrans(AlneNix.AppGlobals.cDhDelTransName, AlneNix.ErrorHandler.CancelException);
					this.MeisaiHyouji(this.Database.CurrentIndex);
					AlneNix.AppStartup.Err.Clear();
					this.result = AlneNix.AppGlobals.KoushinResult.Warn;
					return;
				};

				if (this.SkipDeleteFlgForEachCheckDeleteRecord) {
					this.Database.CancelEdit(true);
					if (!AlneNix.AppGlobals.TextReadWrite && AlneNix.TextExtensions.isNull(this.Database.DbControl.UnderLockWith)) {
						this.Database.DbControl.UnderLockWith = "NoCheck";
					}
					this.Database.DbControl.EndTrans(AlneNix.AppGlobals.cDhDelTransName);
					this.MeisaiHyouji(this.Database.CurrentIndex);
					AlneNix.AppStartup.Err.Clear();
					this.result = AlneNix.AppGlobals.KoushinResult.Succeed;
					return;
				}

				// Locking applies only when text read/write is off and nothing holds a lock yet.
				// Tables whose main field list contains CODE are locked by the current
				// Database.Code; other tables are marked "NoCheck".
				if (!AlneNix.AppGlobals.TextReadWrite && AlneNix.TextExtensions.isNull(this.Database.DbControl.UnderLockWith)) {
					if (this.LstMainTblField.Contains("CODE")) {
						this.Sql.LockWithCode(this.Database.Code, false);
					} else {
						this.Database.DbControl.UnderLockWith = "NoCheck";
					}
				};

				_ = AlneNix.AppStartup.Teigi.GetTable(this.Database.tName).PrimaryIndex.FieldStrs;

				if (this.Database.Table.Rows.Count == 0) {
					this.Messenger.MsgS(AlneNix.MessageTranslator.TransMsg(35099));
					return;
				};

				// The WHERE clause comes from the current row's primary key. If it is blank, the
				// transaction is rolled back and Err.Exit is called with the same message.
				whereState = this.Database.MakeWhereByPrimaryKey(true);
				if (AlneNix.TextExtensions.isNull(whereState.Trim())) {
					this.Database.DbControl.RBTrans(AlneNix.AppGlobals.cDhDelTransName, AlneNix.MessageTranslator.TransMsg(30025));
					AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(30025));
				};
				// When MainTblStr is set, the current row is copied into DelDb before the delete,
				// so CallAfterDelete below receives the deleted values.
				if (AlneNix.TextExtensions.isNotNull(MainTblStr)) {
					this.Database.DbControl.CopyDt2Dt(this.Database, this.DelDb, null, false, null, true, true);
				}
				sql = "delete from " + Database.tName + whereState;

				// The statement must report exactly one affected row. Zero or more than one rolls
				// back and calls Err.Exit, with the SQL text appended to the message.
				if (Database.DbControl.ExeSQL(sql) == 1) {
					// The detail panel is cleared when the row being deleted is the only one in
					// the table.
					if (this.Database.Table.Rows.Count == 1) {
						this.MeisaiClear();
					}
					// A history row is written only for tables that HoldLogTbl reports as logged,
					// and never for HActTbl. SeibTbl also gets a WriteATrn delete entry.
					if (AlneNix.TextExtensions.NotIn(Database.tName, new string[] { AlneNix.AppStartup.HActTbl}) && Database.DbControl.HoldLogTbl(Database.tName)) {
						Database.DbControl.WriteRirekiTbl(this.Database, Database.tName, AlneNix.TDMode.Del);
					}
					if (this.Database.tName == AlneNix.AppStartup.SeibTbl) {
						this.Database.WriteATrn(this.Database.tName, AlneNix.TDMode.Del);
					}

					SkipValidateFlg = true;

					// CurrentIndex is saved before the local Delete and written back afterwards,
					// so the index still names the same position.
					tmpCrnt = Database.CurrentIndex;
					Database.Table.Rows[Database.CurrentIndex].Delete();
					Database.CurrentIndex = tmpCrnt;

					SkipValidateFlg = false;

					// Under DataTable rules, AcceptChanges on a row in the Deleted state removes
					// it from Rows. If deleted rows are still pending afterwards, the row at the
					// next index is accepted as well.
					this.Database.Table.Rows[this.Database.CurrentIndex].AcceptChanges();
					if (this.Database.Table.GetChanges(DataRowState.Deleted) != null && this.Database.Table.GetChanges(DataRowState.Deleted).Rows.Count > 0) {
						this.Database.Table.Rows[this.Database.CurrentIndex+1].AcceptChanges();
					}
                    this.Database.Ment_Eof();

				} else {
					this.Database.DbControl.RBTrans(AlneNix.AppGlobals.cDhDelTransName, AlneNix.MessageTranslator.TransMsg(28243));
					AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(28243) + "\r\n" + sql);
				};

				this.Grid.Focus();

				// Succeed is set before the after-delete hook. If the hook sets BU_Chk, the whole
				// transaction, including the SQL delete and history rows, is rolled back and the
				// result becomes Warn.
				this.result = AlneNix.AppGlobals.KoushinResult.Succeed;

                CallAfterDelete(DelDb, ref BU_Chk);
				if (BU_Chk) {
					if (!AlneNix.AppGlobals.TextReadWrite && AlneNix.TextExtensions.isNull(this.Database.DbControl.UnderLockWith)) {
						this.Database.DbControl.UnderLockWith = "NoCheck";
					}
					this.Database.DbControl.RBTrans(AlneNix.AppGlobals.cDhDelTransName, AlneNix.ErrorHandler.CancelException);
					this.MeisaiHyouji(this.Database.CurrentIndex);
					AlneNix.AppStartup.Err.Clear();
					this.result = AlneNix.AppGlobals.KoushinResult.Warn;
					return;
				};


				// The transaction is committed only on this path, after both hooks have passed.
				this.Database.DbControl.EndTrans(AlneNix.AppGlobals.cDhDelTransName);
			}
			catch (System.Exception ex) {
				// Any exception inside the transaction rolls it back, shows the error, redraws the
				// detail and sets Failed.
				this.Database.DbControl.RBTrans(AlneNix.AppGlobals.cDhDelTransName, AlneNix.MessageTranslator.TransMsg(28243));
				AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(29504), ex, 0);
				this.MeisaiHyouji(this.Database.CurrentIndex);
				this.result = AlneNix.AppGlobals.KoushinResult.Failed;
				return;
			};
            
            // After a successful delete, the cell in the first column visible in row 0 is selected
            // at bSrc.Position. On_g_RowEnter is then raised by hand for the current cell, and
            // focus returns to the detail panel when the owner's active control is an edit field.
            if (this.Grid.CurrentRow != null && this.Database.Table.Rows.Count > 0) {
                SkipValidateFlg = true;
                int col = 0;
                for (col = 0; col < this.Grid.Columns.Count; col++) {
                    if (this.Grid[col, 0].Visible) {
                        break;
                    }
                }
                this.Grid[col, this.bSrc.Position].Selected = true;
                SkipValidateFlg = false;
            }
            if (this.Grid.CurrentCell != null) {
                DataGridViewCellEventArgs ed = new DataGridViewCellEventArgs(this.Grid.CurrentCell.ColumnIndex, this.Grid.CurrentCell.RowIndex);
                On_g_RowEnter(null, ed);
            }
            MeisaiHyouji(this.Database.CurrentIndex);
            if (OwnerFrm != null) {
                if (OwnerFrm.ActiveControlIsTEditDB()) {
                    SkipValidateFlg = true;
                    MeisaiFocus();
                    SkipValidateFlg = false;
                }
            }
		}

        /// <summary>
        /// Inserts a blank row at the current index, which pushes the current row down by one.
        /// </summary>
        public void Insert() {
            int i = this.Database.CurrentIndex;
            this.InsertAt(i);
        }

		/// <summary>
		/// The row comes from NewRow and is placed at RowID, and the binding source then moves to
		/// it. RowID must be between 0 and the row count inclusive, as DataRowCollection.InsertAt
		/// requires.
		/// </summary>
		public void InsertAt(int RowID)
		{
			SkipValidateFlg = true;
			Database.Table.Rows.InsertAt(Database.Table.NewRow(), RowID);
			bSrc.Position = RowID;
			SkipValidateFlg = false;
		}

		/// <summary>
		/// Starting at the first record, deletes whatever record is current until ExistRecord turns
		/// false. It stops at the first delete that does not return Succeed and shows a message.
		/// Each record is deleted in its own transaction, so records already deleted stay deleted.
		/// </summary>
		public void RowAllDelete()
		{
			EndEditAll();
			Database.First();
			while(true) {
				if (!Database.ExistRecord) {
					break;
				};
				this.DeleteRecord();
				if (this.result != AlneNix.AppGlobals.KoushinResult.Succeed) {
                    Messenger.MsgDlg(AlneNix.MessageTranslator.TransMsg(30026));
                    return;
				}
			};
		}

		/// <summary>
		/// Writes colData into colname for each index below bSrc.Count and saves that row with
		/// DataKoushin straight away. The first failed save stops the loop, and earlier rows keep
		/// the saved value.
		/// </summary>
		public void ColumnDataChange(string colname, string colData)
		{
			EndEditAll();
            for (int ff = 0; ff < bSrc.Count; ff++)
            {
                Database.Table.Rows[ff][colname] = colData;
                if (DataKoushin(ff) != AlneNix.AppGlobals.KoushinResult.Succeed)
                {
                    Messenger.MsgDlg(AlneNix.MessageTranslator.TransMsg(30027));
                    return;
                }
            }
        }

		/// <summary>
		/// Builds a new row in MotoDT from MotoRow and inserts it at RowIndex. The field list
		/// starts as the table definition's field names plus any MotoDT column whose name contains
		/// NAME. Fields are then removed or added per table. The remaining fields are copied, and
		/// numbering fields get fresh values per table. The ctx delegates read MotoRow and work on
		/// ctx.selectedItems.
		/// </summary>
		public void CopyRow(System.Data.DataTable MotoDT, System.Data.DataRow MotoRow, int RowIndex, string IDStr)
		{
            CopyContext ctx = new CopyContext();
            ctx.row = MotoRow;
            ctx.owner = this;
            ctx.getStringValue = ctx.GetText;
            ctx.getIntValue = ctx.GetInt;
            ctx.getNewKBan = ctx.FindFreeKBan;
            Action<string> removeField = ctx.RemoveFromList;
            Action<string> addField = ctx.AddToList;

			System.Data.DataRow dr = MotoDT.NewRow();

			ctx.selectedItems = AlneNix.AppStartup.Teigi.GetTable(Database.tName).GetFieldNameList;

            foreach (DataColumn dc in MotoDT.Columns)
            {
                if ((dc.ColumnName.Contains("NAME") && !ctx.selectedItems.Contains(dc.ColumnName)))
                {
                    ctx.selectedItems.Add(dc.ColumnName);
                }
            }
			// Primary key fields are never copied directly; the table-specific branches below
			// assign new key values.
			foreach (string pKey in AlneNix.AppStartup.Teigi.GetTable(Database.tName).PrimaryIndex.FieldStrs) {
				removeField(pKey);
			};
			removeField("KVOL");
			removeField("CVOL");
			removeField("HVOL");
			removeField("WVOL");
			removeField("PSUMI");
			removeField("GSUMI");
			removeField("PICKVOL");
			removeField("OYAK");
			removeField("NEED");
			removeField("DDATE");
			removeField("SIKAVOL");
			removeField("BDATE");
			removeField("BTIME");
			removeField("FSTDDATE");

			// For SlipTbl, EMA is always dropped, while SEIBAN and BEDA are dropped only when the
			// source KBAN is 0.
			if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.SlipTbl})) {
				removeField("EMA");
				if (ctx.getIntValue("KBAN") == 0) {
					removeField("SEIBAN");
					removeField("BEDA");
				}
			}

			if (AlneNix.TextExtensions.NotIn(MainTblStr, new string[] { AlneNix.AppStartup.EPBMTbl})) {
				removeField("KONAME");
			}

			if (AlneNix.TextExtensions.NotIn(MainTblStr, new string[] { AlneNix.AppStartup.ProjTbl, AlneNix.AppStartup.SlipTbl, AlneNix.AppStartup.SeibTbl, AlneNix.AppStartup.TeikTbl, AlneNix.AppStartup.TrmlTbl, AlneNix.AppStartup.AActTbl, AlneNix.AppStartup.ATrnTbl, AlneNix.AppStartup.EPBMTbl})) {
				removeField("BUMONAME");
			}

			removeField("TJITU");
			removeField("TJITUM");
			removeField("ASTATUS");
			removeField("ERESULT");
			removeField("APPROVEKEY");
			removeField("APPROVER");
			removeField("APPROVEDATE");

			// SeikTbl and ZaikTbl clear the list and rebuild it from a fixed set, so the earlier
			// removals do not affect them. The later removals still apply.
			if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.SeikTbl})) {
				ctx.selectedItems.Clear();
				addField(("CODE"));
				addField(("NAME"));
				addField(("BUMO"));
				addField(("BUMONAME"));
				addField(("BUNR"));
				addField(("NEXTBUMO"));
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.HikiTbl})) {
				removeField("CODE");
				removeField("NAME");
				removeField("BUMO");
				removeField("HOKAN");
				removeField("SEIBAN");
				removeField("BEDA");
				removeField("HOKANNAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.ItemTbl, AlneNix.AppStartup.JikaTbl, AlneNix.AppStartup.TankTbl})) {
				addField(("CODE"));
				addField(("NAME"));
				addField(("BUNR"));
				if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.ItemTbl })) {
					removeField("STDCOUNT");
					removeField("EMACOUNT");
					removeField("ZAIKMIN");
					removeField("TEMPZAIKMIN");
				} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.JikaTbl })) {
					removeField("DTSUM");
					removeField("DANSUU");
					removeField("ADTIME");
					removeField("SOUTIME");
					removeField("SOUSUUIN");
					removeField("ATIME");
					removeField("WNAME");
					removeField("VENDORNAME");
				} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.TankTbl })) {
					removeField("SOUKINGAKU");
					removeField("SOUSUUIN");
					removeField("APRICE");
					removeField("HOKAN");
					removeField("HOKANNAME");
				}
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.ZaikTbl})) {
				ctx.selectedItems.Clear();
				addField(("CODE"));
				addField(("NAME"));
				addField(("GENKA"));
				addField(("GENKANAME"));
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.PickTbl})) {
				removeField("PACTVOL");
				removeField("KARIVOL");
				removeField("OYAORDER");
				removeField("OYAEDA");
				removeField("NAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.WManTbl})) {
				addField(("VENDOR"));
				removeField("WNAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.PrtsTbl})) {
				addField(("CODE"));
				addField(("OYANAME"));
				addField(("BUNR"));
			}

			// This second chain is independent of the first one, so a table can be matched in
			// both.
			if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.HActTbl})) {
				removeField("JITU");
				removeField("JITU0");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.ChngTbl})) {
				removeField("NEXTBUMONAME");
				removeField("NAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.BunkTbl})) {
				removeField("NAME");
				removeField("VENDORNAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.ZOldTbl})) {
				removeField("NAME");
				removeField("HOKANNAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.TActTbl})) {
				removeField("MNAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.DiviTbl, AlneNix.AppStartup.SPrtTbl})) {
				removeField("NAME");
				removeField("OYANAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.PackTbl})) {
				removeField("NAME");
				removeField("CUSTNAME");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.SrvcTbl})) {
				addField(("BUSHO"));
				addField(("HITO"));
				addField(("TEL"));
				addField(("MAIL"));
				removeField("JITU");
				removeField("JITU0");
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.SeibTbl})) {
				removeField("SORDER");
				removeField("SEDA");
				removeField("CUST");
				removeField("HDATE");
				removeField("NOUBA");
				removeField("ZAN");
				removeField("SGAKU");
				removeField("MGAKU");
				removeField("AGAKU");
				removeField("MYSGAKU");
				removeField("MYMGAKU");
				removeField("MYAGAKU");
				removeField("TAX");
				removeField("RDATE");
				removeField("SDATE");
				removeField("PDATE");
				removeField("FDATE");
			} else {
				removeField("FDATE");
				removeField("IDATE");
			}

			removeField("IPORDER");
			removeField("IEDA");
			removeField("IBUN");
			removeField("FROMPS");

			// Each remaining name is read from MotoRow, so that column must exist in both rows.
			// INPUTDATE and INPUTUSER are replaced with today's input date and the current user.
			if (ctx.selectedItems.Count > 0) {
                foreach (string txt in ctx.selectedItems) {
					dr[txt] = MotoRow[txt];
                    if (txt == "INPUTDATE") {
                        dr[txt] = Sql.TodayInputDate(false, false);
                    }
                    if (txt == "INPUTUSER") {
                        dr[txt] = AlneNix.AppGlobals.MyUserID;
                    }
				};
			};

            // IDStr names the column that receives a new ID from IdGenerator.GetMaxID. It is
            // skipped when IDStr is empty, and for AActTbl and ATrnTbl.
            if (AlneNix.TextExtensions.isNotNull(IDStr) && AlneNix.TextExtensions.NotIn(MainTblStr, new string[] { AlneNix.AppStartup.AActTbl, AlneNix.AppStartup.ATrnTbl})) {
                dr[IDStr] = IdGenerator.GetMaxID(MainTblStr);
            }

            if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.AActTbl})) {
                dr["DKubu"] = "";
            } else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.KoutTbl})) {
				dr["JCODE"] = (MotoRow["JCODE"]);
				// KBAN becomes the largest KBAN stored for the same JCODE plus KBanSkipNum. For
				// example, a maximum of 30 with a skip of 10 gives 40.
				dr["KBAN"] = Sql.GetInt("select max(KBAN) from " + AlneNix.AppStartup.KoutTbl + " where JCODE=" + Sql.MojiIns(MotoRow["JCODE"].ToString())) + ConfigSettings.KBanSkipNum;
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.SlipTbl})) {
				dr["PORDER"] = MotoRow["PORDER"];
				// When the source KBAN is 0, the copy gets a new PEDA under the same PORDER.
				// Otherwise it keeps PEDA and takes KBAN from FindPrevKBan, falling back to 0 when
				// that is not positive.
				if (ctx.getIntValue("KBAN") == 0) {
					dr["PEDA"] = ctx.NextPEda();
				} else {
					dr["PEDA"] = MotoRow["PEDA"];
					int num = ctx.FindPrevKBan();
					if (num > 0) {
						dr["KBAN"] = num;
					} else {
						dr["KBAN"] = 0;
					};
				};
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.ReceTbl})) {
                // With UseNewSorder, a fresh order number comes from GetSetLastOrder. Otherwise
                // the copy keeps SORDER and gets the next SEDA.
                if (ConfigSettings.UseNewSorder)
                {
                    dr["SORDER"] = Messenger.GetSetLastOrder(10, ConfigSettings.MultiSetSOrder);
                }
                else {
					dr["SORDER"] = MotoRow["SORDER"];
					dr["SEDA"] = ctx.NextSEda();
				};
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.SeibTbl})) {
				dr["SEIBAN"] = (MotoRow["SEIBAN"]);
				dr["BEDA"] = (ctx.NextBEda());
				// A source row with HLEVEL 1 is copied with HLEVEL 0.
				if (ctx.getIntValue("HLEVEL") == 1) {
					dr["HLEVEL"] = (0);
				}
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.TeikTbl})) {
				dr["PCODE"] = (MotoRow["PCODE"]);
				dr["JEDA"] = (ctx.NextTeikJEda());
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.ProjTbl})) {
				dr["SEIBAN"] = (MotoRow["SEIBAN"]);
				dr["JEDA"] = (ctx.NextJEda());
				dr["CODE"] = ("");
				dr["PSTATUS"] = (0);
				dr["PORDER"] = ("");
				dr["PEDA"] = (0);
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.NyukTbl})) {
				dr["NNUM"] = (MotoRow["NNUM"]);
				dr["NEDA"] = (ctx.NextNEda());
				dr["AMOUNT"] = (0);
			} else if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.IraiTbl})) {
				dr["PORDER"] = (MotoRow["PORDER"]);
				dr["PEDA"] = (MotoRow["PEDA"]);
				dr["IBAN"] = (ctx.GetMaxIBan1());
				dr["FROMPS"] = (MotoRow["FROMPS"]);
				dr["KVOL"] = (MotoRow["KVOL"]);
				dr["VENDOR"] = (ConfigSettings.UDCode);
			};
			// FocusNewRow and IsAfterCopy are set once the row is in the table. On_nvCancel_Click
			// clears IsAfterCopy.
			this.FocusNewRow = true;

            SkipValidateFlg = true;
            MotoDT.Rows.InsertAt(dr, RowIndex);
            SkipValidateFlg = false;

            IsAfterCopy = true;
		
		}

		/// <summary>
		/// Builds "Header:value / Header:value" for the current row. For example, PORDER and PEDA
		/// with headers Order and Branch give "Order:A1 / Branch:2" once the trailing
		/// three-character " / " is cut. An empty string is returned when tName is empty or the
		/// chosen index list is null.
		/// </summary>
		private string BuildKeyText()
		{
			string idxstr = "";
            if (AlneNix.TextExtensions.isNull(Database.tName))
            {
                return "";
            }
            var tbl = AlneNix.AppStartup.Teigi.GetTable(Database.tName);
            List<string> idxs = new List<string>();

			if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.AActTbl, AlneNix.AppStartup.ATrnTbl}))
            {
                idxs = new List<string>();
                idxs.Add("PORDER");
                idxs.Add("PEDA");
                idxs.Add("KBAN");
                idxs.Add("CODE");
            } else {
                // Tables in Sql.IDTbls show Index2 when they are HikiTbl or HActTbl, and Index1
                // otherwise. If Index1 is null, the list stays empty and the result is "". Other
                // tables use the primary index.
                if (Sql.IDTbls.ContainsKey(MainTblStr)) {
                    if (AlneNix.TextExtensions.In(MainTblStr, new string[] { AlneNix.AppStartup.HikiTbl, AlneNix.AppStartup.HActTbl })) {
                        idxs = tbl.Index2.FieldStrs;
                    } else if (tbl.Index1 != null) {
                        idxs = tbl.Index1.FieldStrs;
                    }
                } else {
                    idxs = tbl.PrimaryIndex.FieldStrs;
                }
            }
			if (idxs == null) {
				return "";
			}

			foreach (string f in idxs)
            {
				// Each field must be a column of the table. The grid's header text replaces the
				// field name when the grid has a column of that name.
				AlneNix.AppGlobals.TFieldType ft = Sql.GetFieldType(Database.Table.Columns[f]);
                string fn = f;
                if (Grid.Columns[f] != null)
                {
                    fn = Grid.Columns[f].HeaderText;
                }
                idxstr += fn + ":" + Database.ToDisplayString(Database.Table.Rows[Database.CurrentIndex][f], ft) + " / ";
			}
			if (idxstr != "") {
				idxstr = idxstr.Substring(0, idxstr.Length - 3);
			};
			return idxstr;
		}
		/// <summary>
		/// Returns a value only for tables in Sql.IDTbls, and "" otherwise, so CopyRow then assigns
		/// no new ID. The primary index field string has USERID and all commas stripped. For
		/// example, "ID,USERID" becomes "ID".
		/// </summary>
		private string GetPrimaryKeyFields()
		{
			string idxstr = "";
            if (Sql.IDTbls.ContainsKey(MainTblStr))
            {
				idxstr = AlneNix.AppStartup.Teigi.GetTable(Database.tName).PrimaryIndex.FieldsStr;
				idxstr = AlneNix.TextExtensions.ReplaceUpLw(idxstr, "USERID", "");
				idxstr = idxstr.Replace(",", "");
			}
			return idxstr;
		}

		/// <summary>
		/// Grid multi-select is switched off for the duration and restored in finally, together
		/// with Reset_nvBtnClick. The copy runs only after confirmation, owner form validation and
		/// a successful save of the current row.
		/// </summary>
		public void On_nvCopy_Click(System.Object sender, System.EventArgs e)
		{
			bool orgSelMode;

			orgSelMode = Grid.MultiSelect;
			
			try {
				
				this.Set_nvBtnClick();

				this.Grid.MultiSelect = false;

				if (this.ReadOnly) {
					return;
				}

                if (Grid.CurrentRow == null || this.Database.Table.Rows.Count == 0) {
                    return;
                }
                
				string str = BuildKeyText();
				if (AlneNix.TextExtensions.isNull(str)) {
					str = AlneNix.MessageTranslator.TransMsg(35100);
				} else {
					str = AlneNix.MessageTranslator.TransMsg(376) + "\r\n" + str;
				};
				if (Messenger.MsgDlg(str, System.Drawing.SystemIcons.Information) == false)
				{
					return;
				}

				if (!this.OwnerFrm.Validate()) {
					return;
				}

				if (this.DataKoushin(Database.CurrentIndex) != AlneNix.AppGlobals.KoushinResult.Succeed) {
					return;
				};

				// The copy's position depends on the grid sort. Ascending puts the copy of the
				// CurrentIndex row at 0, and descending puts it at bSrc.Count - 1. Unsorted copies
				// the row at bSrc.Position into that same position, which pushes the original down
				// by one.
				if (this.Grid.SortOrder == System.Windows.Forms.SortOrder.Ascending) {
					this.CopyRow(Database.Table, Database.Table.Rows[Database.CurrentIndex], 0, GetPrimaryKeyFields());
				} else if (this.Grid.SortOrder == System.Windows.Forms.SortOrder.Descending) {
                    this.CopyRow(Database.Table, Database.Table.Rows[Database.CurrentIndex], bSrc.Count - 1, GetPrimaryKeyFields());
                } else if (this.Grid.SortOrder == System.Windows.Forms.SortOrder.None) {
                    this.CopyRow(Database.Table, Database.Table.Rows[bSrc.Position], bSrc.Position, GetPrimaryKeyFields());
				}

                SkipValidateFlg = true;
                int col = 0;
                for (col = 0; col < this.Grid.Columns.Count; col++) {
                    if (this.Grid[col, 0].Visible) {
                        break;
                    }
                }
                // Selects the first column visible in row 0, in the row NewRowNum points to, and
                // then moves focus to the detail panel.
                this.Grid[col, this.NewRowNum].Selected = true;
                SkipValidateFlg = false;
                
                SkipValidateFlg = true;
                MeisaiFocus();
                SkipValidateFlg = false;
            }
			finally {
				Grid.MultiSelect = orgSelMode;
				this.Reset_nvBtnClick();
			}
		}

		/// <summary>
		/// Validates the owner form and saves the current row. Only after a successful save are
		/// pending grid and binding-source edits cancelled.
		/// </summary>
		public void On_nvPut_Click(System.Object sender, System.EventArgs e)
		{
			if (this.ReadOnly) {
				return;
			}

            if (Grid.CurrentRow == null || this.Database.Table.Rows.Count == 0) {
                return;
            }

            try {
				
				this.Set_nvBtnClick();
				

				if (!this.OwnerFrm.Validate()) {
					return;
				}

				if (this.DataKoushin(Database.CurrentIndex) != AlneNix.AppGlobals.KoushinResult.Succeed) {
					return;
				}

				this.Grid.CancelEdit();
				this.bSrc.CancelEdit();
			}
			finally {
				this.Reset_nvBtnClick();
			}
		}

		/// <summary>
		/// Under DataTable rules, RejectChanges reverts every unsaved change in the table: edited
		/// values return, added rows disappear and deleted rows come back. Error and log state are
		/// cleared first.
		/// </summary>
		public void On_nvCancel_Click(System.Object sender, System.EventArgs e)
		{
            bool orgSelMode;

            orgSelMode = Grid.MultiSelect;
            try {
                IsAfterCopy = false;
                Grid.MultiSelect = false;

                if (this.ReadOnly) {
					return;
				}

                this.Grid.CancelEdit();
                this.bSrc.CancelEdit();

                AlneNix.AppStartup.Err.Clear();
                AlneNix.AppStartup.Log.Clear();

                Database.Err_Have = false;

                if (Database.Table.Rows.Count > 0) {
                    Database.Table.Rows[Database.CurrentIndex].RejectChanges();
                }

                Database.Table.RejectChanges();

                ClearMasterCheck();
                this.MeisaiHyouji(bSrc.Position);

                if (this.Grid.CurrentRow == null || this.Database.Table.Rows.Count == 0) {
                    return;
                }
                // Afterwards, focus goes to the detail panel if the owner's active control is an
                // edit field. Otherwise the first column visible in row 0 is selected at
                // bSrc.Position.
                if (OwnerFrm.ActiveControlIsTEditDB()) {
                    SkipValidateFlg = true;
                    MeisaiFocus();
                    SkipValidateFlg = false;
                } else {
                    SkipValidateFlg = true;
                    int col = 0;
                    for (col = 0; col < this.Grid.Columns.Count; col++) {
                        if (this.Grid[col, 0].Visible) {
                            break;
                        }
                    }
                    this.Grid[col, this.bSrc.Position].Selected = true;
                    SkipValidateFlg = false;
                }
            } finally {
                Grid.MultiSelect = orgSelMode;
            }

           
        }

        /// <summary>
        /// Any grid cell value change sets Modified; nothing in these handlers resets it.
        /// </summary>
        private void OnCellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            Modified = true;
        }
	}
}

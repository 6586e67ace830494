/*
 * Event handlers and helpers behind the plan editor's two grids (VendorGrid and BumoGrid). They
 * move a plan to a date picked on the calendar and save it, show or hide groups of rows, keep
 * column widths and row heights in step, paint and walk a plan's Mae/Ato chain, and step through
 * cells whose ratio passes a threshold. Rows are told apart by their Tag: "S", "P", or any other
 * value for detail rows. Many handlers first close DPnlCale when it is open. The flags
 * isSettingWidth and isResizing stop width and height handlers from reacting to changes the code
 * makes itself. RebuildFukaList fills DispPlanFukaList and NowFukaDisp, and GoPreviousFuka and
 * GoNextFuka then step through them.
 */
namespace OrderEntry {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using global::AlneNix;

    public partial class PlanEditorForm : BaseDockForm2 {
        /// <summary>
        /// Moves the plan stored in calendar.Tag to the picked date. Its spread values are taken
        /// off the grid, the date is changed and saved, the spread is recalculated and added back,
        /// and the plan's row is placed again. The picked date is kept as a "yyyyMMdd" string with
        /// "1" added, which is the form it is compared and stored in.
        /// </summary>
        private void CalendarDateChanged( object csf, EventArgs csg ) {
            var DateStr = this.calendar.SelectionStart.ToString( "yyyyMMdd" )+"1";
            var PSO = (PlanItem)this.calendar.Tag;
            var CurrCell = this.GetCell( this.CurrentGrid, PSO );
            var PCnt=0;
            // A picked date that sorts after the plan's NDate is refused. For example, if NDate
            // were "202403151" and the user picked 16 March, DateStr is "202403161", CompareTo
            // returns a negative value, and the date is rejected.
            if ( PSO.NDate.CompareTo( DateStr ) < 0 ) {
                this.Dialogs.MsgS( MessageTranslator.TransMsg(41766) ); //納期より計画日が後ろにはできません。

                // The selection is moved back one day from the picked date, and nothing is saved.
                this.calendar.SetDate( this.calendar.SelectionStart.AddDays( -1 ) );
                return;
            }
            // Finds the first row at or below the current cell that is tagged "P". Both
            // AddSpreadValues calls use it as their target row. If no such row is found, PCnt
            // stays 0.
            for ( var ii = CurrCell.RowIndex; ii < activeGrid.RowCount; ii++ ) {
                if ( this.Dialogs.ConvS( this.activeGrid.Rows[ii].Tag ) == "P" ) {
                    PCnt = ii;
                    break;
                }

            }
            // The -1 call takes the plan's values off at its old date. It must run before PDate
            // changes, because it works from the position the plan had before the move.
            this.AddSpreadValues( PSO, -1, this.CurrentGrid, CurrCell.ColumnIndex, PCnt );
            if ( this.allowTimeSpread ) {
                this.ClearCell( this.CurrentGrid, PSO, false );
            }

            PSO.PDate = DateStr;

            // Saves the new PDATE to the HikiTbl table, for the row that matches the plan's POrder
            // and PBranch.
            this.Database.ExeSQL( " update   " + AppStartup.HikiTbl + " set PDATE = " +
                this.Database.MojiIns( PSO.PDate ) + " where " +
                this.Database.MakePOrderEStr( PSO.POrder, PSO.PBranch, "" ) );

            // The spread (VMKouki) depends on the new date, so it is recalculated before the +1
            // call adds the values back.
            PSO.CalcVMKouki(false);
            this.AddSpreadValues( PSO, 1, this.CurrentGrid, CurrCell.ColumnIndex, PCnt);

            this.InsertPlanRow( this.CurrentGrid, PSO, false, false, -1 );
            PSO.Changed = true;
            this.PlanChanged = true;
            // The tooltip is rebuilt so it shows the new date.
            CurrCell.ToolTipText = this.FormatToolTip( PSO, true );
            // The plan keeps one cell in each grid (bCell for BumoGrid, vCell for VendorGrid), so
            // the cell matching the current grid is picked.
            if ( this.CurrentGrid == BumoGrid ) {
                this.CurrentGrid.Cell = this.CurrentGrid[PSO.bCell.ColumnIndex, PSO.bCell.RowIndex];
            } else {
                this.CurrentGrid.Cell = this.CurrentGrid[PSO.vCell.ColumnIndex, PSO.vCell.RowIndex];
            }

            // Clearing CurrentCell first makes the next line a real change, even when the target
            // cell was already current.
            this.CurrentGrid.CurrentCell = null;
            this.CurrentGrid.CurrentCell = this.CurrentGrid.Cell;
      }
        /// <summary>
        /// Turns a mouse position into a cell. If that cell's row is tagged "S", the row just below
        /// it and the rows above it, back to the nearest "P" row, are all shown or all hidden. The
        /// new state is the opposite of the row below's current visibility.
        /// </summary>
        private void ToggleGroupRows( EnhancedGrid csh, int csi, int csj ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            csh.Cell = csh.GetCellFromMose( csi, csj );
            if ( csh.Cell != null ) {
                var ii = csh.Cell.RowIndex;

                if ( TextExtensions.isNotNull( csh.Rows[ii].Tag ) && csh.Rows[ii].Tag.ToString() == "S" ) {
                    // The row below the "S" row decides the new state. If it is visible now, every
                    // row in the group is hidden.
                    var jj = !csh.Rows[ii + 1].Visible;
                    // Walks upward and stops at a "P" row. Because kk stays below ii, row 0 is
                    // never changed. For example, with tags [P, d, d, S, d] and a click on row 3,
                    // rows 2 and 1 are toggled by this loop and row 4 after it.
                    for ( var kk = 1; kk < ii; kk++ ) {
                        if ( this.Dialogs.ConvS( csh.Rows[ii-kk].Tag ) == "P" ) {
                            break;
                        }
                        csh.Rows[ii - kk].Visible = jj;
                    }
                    csh.Rows[ii + 1].Visible = jj;
                }
            }
        }
        /// <summary>
        /// Both mouse-down handlers pass their grid and the click position on to ToggleGroupRows.
        /// </summary>
        private void BottomGridMouseDown( object csk, MouseEventArgs csl ) => this.ToggleGroupRows( this.BumoGrid, csl.X, csl.Y );
        private void TopGridMouseDown( object csm, MouseEventArgs csn ) => this.ToggleGroupRows( this.VendorGrid, csn.X, csn.Y );

        /// <summary>
        /// Sets detail rows (Tag not null and not "S" or "P") to csp, but only in groups whose "P"
        /// row is visible. A group whose "P" row is hidden stays as it is.
        /// </summary>
        private void SetPlanRowsVisible( EnhancedGrid cso, bool csp ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
                // Pending edits are committed before the rows are changed.
                cso.EndEdit();
                cso.CommitEdit(DataGridViewDataErrorContexts.Commit);
                // Mkashi holds the index of the "P" row for the current group. It is looked up
                // once per group, and an "S", "P" or untagged row sets it back to 0 so that the
                // next group searches again.
                var Mkashi = 0;
                for (var ii = 0; ii < cso.RowCount; ii++) {
                    if (cso.Rows[ii].Tag != null && TextExtensions.NotIn(cso.Rows[ii].Tag.ToString(), "S", "P")) {
                        if (Mkashi == 0) {
                            for (var jj = ii + 1; jj < cso.RowCount; jj++) {
                                if (cso.Rows[jj].Tag != null && cso.Rows[jj].Tag.ToString() == "P") {
                                    Mkashi = jj;
                                    break;
                                }
                            }
                    }
                    // A detail row changes only when its group's "P" row is in range, tagged "P"
                    // and visible.
                    if (Mkashi < cso.RowCount && cso.Rows[Mkashi].Tag != null && cso.Rows[Mkashi].Tag.ToString() == "P" && cso.Rows[Mkashi].Visible) {
                        cso.Rows[ii].Visible = csp;
                    }
                    } else {
                        Mkashi = 0;
                    }
                }

        }
        /// <summary>
        /// The detail checkbox shows or hides the detail rows of the current grid.
        /// </summary>
        private void DetailCheckChanged( object csq, EventArgs csr ) => this.SetPlanRowsVisible( this.CurrentGrid, this.BtnMeisai.Checked );



        /// <summary>
        /// Shows how many entries PlanItem.Plans.CNList holds, between two translated texts.
        /// </summary>
        private void ShowPlanCountMessage( object css, EventArgs cst ) {
            this.Dialogs.MsgS( MessageTranslator.TransMsg(30736) + "\r\n"+PlanItem.Plans.CNList.Count.ToString() + MessageTranslator.TransMsg(385));     //"メモリリソース上での管理数:"
        }

        /// <summary>
        /// Runs after the user resizes a column. Only columns at index csu or above (the date
        /// columns) are handled. The user is asked to confirm. If they agree, the new width goes
        /// into one of three width fields, which are then saved as a setting and applied.
        /// </summary>
        private void SaveColumnWidth(int csu, DataGridViewColumnEventArgs csv) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            if (csv.Column.Index< csu) {
                return;
            }
            var f1 = csv.Column.DataGridView;
            // A red header marks a highlighted column, which has its own width and its own
            // confirmation text.
            var c=csv.Column.HeaderCell.Style.BackColor;
            string cols;
            if ( c == Color.Red ) {
                cols = MessageTranslator.TransMsg(42168);
            } else {
                cols = MessageTranslator.TransMsg(42169);
            }
            if ( this.Dialogs.MsgDlg(  cols  ) ) {
                if ( c == Color.Red ) {
                    this.highlightColumnWidth = csv.Column.Width;
                } else {
                    // For other columns, the width goes into columnWidth if any "S" row has a
                    // value other than zero in this column. If every "S" value is zero, it goes
                    // into normalColumnWidth.
                    var hasValue = false;
                    for (var ii = 0; ii < f1.RowCount; ii++) {
                        if (f1.Rows[ii].Tag != null && f1.Rows[ii].Tag.ToString() == "S" && this.Dialogs.ConvD( f1[csv.Column.Index, ii].Value)!=0.0m) {

                            hasValue = true;
                            break;
                        }
                    }

                    if ( hasValue ) {
                        this.columnWidth = csv.Column.Width;
                    } else {
                        this.normalColumnWidth = csv.Column.Width;
                    }
                }

                // Saved as "columnWidth,highlightColumnWidth,normalColumnWidth". For example, with
                // widths 60, 80 and 40 the setting is "60,80,40".
                this.AppConfig.PBumoColumnWidth = this.columnWidth+","+ this.highlightColumnWidth + "," + this.normalColumnWidth;


                if ( c == Color.Red ) {
                    // Applies the new width to every red-header column from csu onward.
                    // isSettingWidth is set so that OnColumnWidthChanged ignores the width events
                    // these changes raise. It is cleared again once SaveColumnWidth returns.
                    foreach ( DataGridViewColumn dgvCol in f1.Columns ) {
                        this.isSettingWidth = true;
                        if ( dgvCol.HeaderCell.Style.BackColor == c && dgvCol.Index >= csu ) {
                            dgvCol.Width = csv.Column.Width;

                        }
                    }
                } else {
                    // Other columns get their widths by rebuilding the grids rather than being set
                    // here.
                    RefreshGrids( false, false );
                }
            }
        }

        /// <summary>
        /// Skips events raised while widths are set in code. Otherwise it works out the first date
        /// column for the grid that changed and passes the event to SaveColumnWidth.
        /// </summary>
        private void OnColumnWidthChanged( object csw, DataGridViewColumnEventArgs csx ) {
            if ( this.isSettingWidth ) {
                return;
            }

            var startCol = (csx.Column.DataGridView==VendorGrid?VendorStartColumn:BumoStartColumn);
            this.SaveColumnWidth(startCol, csx);
            this.isSettingWidth = false;

        }

        /// <summary>
        /// The grid is refreshed here only when autoRefreshButton is not checked.
        /// </summary>
        private void RefreshOnCheck( object csy, EventArgs csz ) {
            if ( !this.autoRefreshButton.Checked ) {
                this.CurrentGrid.Refresh();
            }
        }

        private void DrawChainAllClick( object cta, EventArgs ctb ) {
            this.DrawChainAll( this.CurrentGrid );
        }

        private void RefreshGrid( object ctc, EventArgs ctd ) {
            this.CurrentGrid.Refresh();
        }

        /// <summary>
        /// Returns dCaleN when it does not exceed the network's CaleCnt. Otherwise it returns 1 and
        /// warns once, while TimeFlag is still false. For example, with CaleCnt 5: 7 gives a
        /// message (the first time) and returns 1, while 3 returns 3. Values of 0 or below are
        /// returned unchanged.
        /// </summary>
        public int CheckCaleN( string dBumo, int dCaleN ) {
            if ( dCaleN > AppStartup.Network.CaleCnt ) {
                if ( !this.TimeFlag ) {
                    AppStartup.Ui.MsgS( MessageTranslator.TransMsg(44122) + "\r\n\r\n    " + MessageTranslator.TransMsg(1916) + "=" + dBumo + ",  " + MessageTranslator.TransMsg(44019) + "=" + dCaleN.ToString() + ",  " + MessageTranslator.TransMsg(27998) + "=" + AppStartup.Network.CaleCnt.ToString() );
                    this.TimeFlag = true;
                }

                return 1;
            } else {
                return dCaleN;
            }
        }

        /// <summary>
        /// Works like CheckCaleN, but uses CalePowerCnt, and calePowerWarned decides whether the
        /// warning is shown.
        /// </summary>
        public int CheckCalePowerN( string dBumo, int dCalePowerN ) {
            if ( dCalePowerN > AppStartup.Network.CalePowerCnt ) {
                if ( !this.calePowerWarned ) {
                    AppStartup.Ui.MsgS( MessageTranslator.TransMsg(44123) + "\r\n\r\n    " + MessageTranslator.TransMsg(1916) + "=" + dBumo + ",  " + MessageTranslator.TransMsg(44124) + "=" + dCalePowerN.ToString() + ",  " + MessageTranslator.TransMsg(44125) + "=" + AppStartup.Network.CalePowerCnt.ToString() );
                    this.calePowerWarned = true;
                }
                return 1;
            } else {
                return dCalePowerN;
            }
        }

        /// <summary>
        /// Colors a plan's cell in the given grid, then does the same for every plan in its
        /// MaePlanList, one level after another. When ctg is true the plan's own BkColor is used;
        /// when it is false the excluded colors are used. With allowTimeSpread set, the VMKouki
        /// cells to the left of the plan cell are colored as well.
        /// </summary>
        private void PaintPlanChain( PlanItem cte, EnhancedGrid ctf, bool ctg ) {
            DataGridViewCell get;
            if ( ctf == VendorGrid ) {
                get = cte.vCell;
            } else {
                get = cte.bCell;
            }

            if ( get != null ) {
                if ( ctg ) {
                    get.Style.BackColor = cte.BkColor;
                    get.Style.ForeColor = SystemColors.ControlText;
                } else {
                    get.Style.BackColor = this.excludedColorA;
                    get.Style.ForeColor = this.normalForeColor;
                }

                if ( this.allowTimeSpread && cte.VMKouki > 0 ) {
                    var col = -1;
                    if ( ctf == BumoGrid ) {
                        col = cte.ColB;
                    } else {
                        col = cte.ColV;
                    }
                    // Spread cells are painted only when the plan's column is inside the grid, the
                    // cell has a real row, and the column is at or after the grid's first date
                    // column.
                    if ( col < ctf.ColumnCount && get.RowIndex >= 0 ) {
                        if ( ((ctf == BumoGrid) && (col >= BumoStartColumn)) || ((ctf == VendorGrid) && (col >= VendorStartColumn)) ) {
                        var CC = cte.VMKouki;
                        int ii=1,jj=1,kk = col;
                            var xx = 0.0m;
                            // Walks left from PVPos. Only days where GetCDays is not zero count
                            // toward VMKouki, and each counted day's column is painted. For
                            // example, with VMKouki 2 where PVPos-1 is a zero day and PVPos-2 and
                            // PVPos-3 are not, jj=1 is skipped, and columns col-2 and col-3 are
                            // painted.
                            while(ii <= CC) {
                                xx = this.Dialogs.GetCDays( cte.CaleN, cte.PVPos - jj );
                                if(xx!=0) {
                                    // Columns before the first date column are not painted, but
                                    // they still count as covered days.
                                    if ( ((ctf == VendorGrid) && (kk - jj >= VendorStartColumn)) || ( (ctf == BumoGrid) && (kk - jj >= BumoStartColumn) ) ) {
                                        var KC = ctf[kk - jj, get.RowIndex];
                                        if ( ctg ) {
                                            KC.Style.BackColor = cte.BkColor;
                                            KC.Style.ForeColor = SystemColors.ControlText;
                                        } else {
                                            KC.Style.BackColor = this.excludedColorA;
                                            KC.Style.ForeColor = this.normalForeColor;
                                        }
                                    }
                                    ii += 1 ;
                                }
                                jj += 1;
                            }
                        }
                    }
                }
            }
            // Recursing into the predecessors paints the plan's whole Mae chain in the same state.
            foreach ( PlanItem cth in cte.MaePlanList ) {
                this.PaintPlanChain( cth, ctf, ctg );
            }

        }

        /// <summary>
        /// Finds and highlights the plan for the Seiban and branch typed by the user. If
        /// referenceEntry already matches them and has a cell, its chain is flashed again.
        /// Otherwise the plan is looked up, kept in referenceEntry, selected, painted and its chain
        /// drawn.
        /// </summary>
        private void SelectSeibanPlan( object cti, EventArgs ctj ) {
            if ( this.referenceEntry != null && this.GetTargetCell( ref this.referenceEntry) != null && this.referenceEntry.Seiban == this.CmbSeiban.Text && this.referenceEntry.BranchStart == this.Dialogs.ConvI( this.EditEda.Text ) ) {
                this.CurrentGrid.CurrentCell = null;
                this.CurrentGrid.CurrentCell = GetTargetCell( ref this.referenceEntry );
                // Painting the excluded colors and then the plan colors, with DoEvents between
                // them, makes the chain flash on screen.
                this.PaintPlanChain( this.referenceEntry, this.CurrentGrid, false );
                Application.DoEvents();
                this.PaintPlanChain( this.referenceEntry, this.CurrentGrid, true );
                Application.DoEvents();
                this.DrawChain( this.referenceEntry, this.CurrentGrid, 0 );
            } else {
                // A reference that no longer matches is dropped. If the Seiban box is empty, the
                // grids are rebuilt and nothing more is done.
                if ( this.referenceEntry != null ) {
                    this.referenceEntry = null;
                    if ( TextExtensions.isNull( this.CmbSeiban.Text ) ) {
                        this.RefreshGrids( false, false );
                    }
                }
                if ( TextExtensions.isNull( this.CmbSeiban.Text ) ) {
                    return;
                }

                var SO = PlanItem.Plans.FindSeiban( this.CmbSeiban.Text, this.Dialogs.ConvI( this.EditEda.Text ) );
                if ( SO != null ) {
                    this.referenceEntry = SO;
                    this.RefreshGrids( false, false );
                    this.PaintPlanChain( SO, this.CurrentGrid, true );
                    this.CurrentGrid.CurrentCell = null;
                    // GetTargetCell takes SO by ref, so it works on the same reference that is
                    // later passed to DrawChain.
                    this.CurrentGrid.CurrentCell = this.GetTargetCell( ref SO );
                    Application.DoEvents();
                    if ( this.AppConfig.SetMouseSeiban ) {
                        this.CurrentGrid.SetMouseCurrentCell();
                    }
                }
                // The Seiban pick list is updated only when this call did not come from the Seiban
                // box itself.
                if ( cti != this.CmbSeiban ) {
                    this.FormEnvironment.MentPickList( this.CmbSeiban, true );
                }
                if ( SO != null ) {
                    this.DrawChain( SO, this.CurrentGrid, 0 );
                }
            }
        }

        private void SeibanKeyDown( object ctk, KeyEventArgs ctl ) {
            // Pressing Enter in the Seiban box clicks searchButton2.
            if ( ctl.KeyCode == Keys.Return ) {
                this.FormEnvironment.Click( this.searchButton2, true );
            }
        }

        private void SeibanChanged( object cto, EventArgs ctp ) {
            this.SelectSeibanPlan( cto, ctp );
        }

        /// <summary>
        /// Zooms the detail rows of the current grid. zoomInButton multiplies the row height by 0.7
        /// and the font size by 0.9; any other sender divides by them. For example, a 20 px row
        /// becomes 14, and pressing the other button turns 14 back into 20.
        /// </summary>
        private void ZoomRows( object ctq, EventArgs ctr ) {
            var shrinkRatio = 0.7f;
            var fontRatio = 0.9f;
            // Grids with two rows or fewer are left alone.
            if ( this.CurrentGrid.Rows.Count <= 2 ) {
                return;
            }

            if ( ctq == this.zoomInButton ) {
                this.rowHeight *= shrinkRatio;
                this.fontSize *= fontRatio;
            } else {
                this.rowHeight /= shrinkRatio;
                this.fontSize /= fontRatio;
            }
            // Within 2 px of the configured height, the height and font size snap back to the
            // configured values. This stops repeated float multiplying and dividing from drifting
            // away from the default.
            if ( Math.Abs( this.rowHeight - this.AppConfig.PBumoDataRowHeight ) <= 2f ) {
                this.rowHeight = this.AppConfig.PBumoDataRowHeight;
                this.fontSize = this.AppConfig.PBumoDataFontSize;
            }
            this.gridFont = new Font( this.gridFont.FontFamily, this.fontSize );
            var height = (int)this.rowHeight;
            // isResizing stops RowHeightChanged from reacting to the heights set here. The finally
            // block puts the cursor and the flag back even if the loop throws, and it also runs
            // after the return.
            try {
                this.FormEnvironment.MouseHG( this.CurrentGrid );
                this.isResizing = true;
                foreach ( DataGridViewRow row in this.CurrentGrid.Rows ) {
                    if ( row.Tag == null || TextExtensions.NotIn( row.Tag.ToString(), "S", "P" ) ) {
                        row.Height = height;
                        row.DefaultCellStyle.Font = this.gridFont;
                    }
                }
                return;
            } finally {
                this.FormEnvironment.MouseDef( this.CurrentGrid );
                this.isResizing = false;
            }
        }

        /// <summary>
        /// When the user resizes one detail row, the same height and a scaled font are applied to
        /// every row between the nearest "S" or "P" row above and the nearest one below. Events
        /// raised by this code while isResizing is set are ignored.
        /// </summary>
        private void RowHeightChanged( object ctp, DataGridViewRowEventArgs ctq ) {
            if ( this.isResizing ) {
                return;
            }

            if ( ctq.Row.Tag == null || TextExtensions.NotIn( ctq.Row.Tag.ToString(), "S", "P" ) ) {
                var get = ctq.Row.Height;
                // A row dragged down to 0 height is treated as 3.
                if ( get == 0 ) {
                    get = 3;
                }
                this.isResizing = true;
                var xx = this.CurrentGrid;
                var ratio = get / this.LastRowHeight;
                var fontRatio = 0.8f;

                // The flag must be cleared on this early return too, or every later height change
                // would be ignored.
                if ( this.CurrentGrid.Rows.Count <= 2 ) {
                    this.isResizing = false;
                    return;
                }

                var st = 0;
                var End = xx.Rows.Count;

                var rowIndex = ctq.Row.Index;

                // st becomes the nearest "S" or "P" row at or above the resized row, and End the
                // nearest one at or below it. If none is found, they keep their defaults: 0 and
                // the row count.
                for ( var ii = rowIndex; ii >= 0; ii-- ) {
                    if ( xx.Rows[ii].Tag != null && TextExtensions.In( xx.Rows[ii].Tag.ToString(), "S", "P" ) ) {
                        st = ii;
                        break;
                    }
                }
                for ( var ii = rowIndex; ii < xx.Rows.Count; ii++ ) {
                    if ( xx.Rows[ii].Tag != null && TextExtensions.In( xx.Rows[ii].Tag.ToString(), "S", "P" ) ) {
                        End = ii;
                        break;
                    }
                }

                // The font starts from the marker row's own font, or from the grid's default when
                // the row has none. It shrinks by 0.8 when the row got smaller than LastRowHeight
                // and grows otherwise, so a 10 pt font becomes 8 or 12.5.
                var font = xx.Rows[st].DefaultCellStyle.Font;
                if ( font == null ) {
                    font = xx.DefaultCellStyle.Font;
                }
                var size = font.Size;
                var height = xx.Rows[st].Height * ratio;
                if ( this.LastRowHeight > get ) {
                    size *= fontRatio;
                } else {
                    size /= fontRatio;
                }
                // Near the configured height, the height and font snap back to the configured
                // values, as in ZoomRows.
                if ( Math.Abs( get - this.AppConfig.PBumoDataRowHeight ) <= 2f ) {
                    height = this.AppConfig.PBumoDataRowHeight;
                    size = this.AppConfig.PBumoDataFontSize;
                }
                font = new Font( font.FontFamily, size );
                var intHeight = (int)height;

                // Only the rows strictly between the two markers are changed, so the marker rows
                // keep their own height and font.
                for ( var ii = st + 1; ii < End; ii++ ) {
                    xx.Rows[ii].Height = intHeight;
                    xx.Rows[ii].DefaultCellStyle.Font = font;
                }

                this.isResizing = false;
            }

        }



        /// <summary>
        /// Repaints the spread cells of two plans: ctr (which may be null) and cts. It walks left
        /// from each plan's PVPos over the same counted days that PaintPlanChain colors, and calls
        /// InvalidateCell on each cell in range.
        /// </summary>
        private void InvalidateKoukiCells( PlanItem ctr, PlanItem cts, EnhancedGrid ctt ) {

            DataGridViewCell Bar;
            if ( this.allowTimeSpread && TextExtensions.isNotNull( ctr ) && ctr.VMKouki > 0 ) {
                Bar = this.GetCell( ctt, ctr );
                int col;
                if ( ctt == this.BumoGrid ) {
                    col = ctr.ColB;
                } else {
                    col = ctr.ColV;
                }
                // If the first plan's column or row is out of range, the method returns, so the
                // second plan is not repainted either.
                if ( col >= ctt.ColumnCount || Bar.RowIndex < 0 ) {
                    return;
                }
                var count= ctr.VMKouki;
                var done = 1;
                var offset = 1;
                var baseCol = col ;
                var days = 0.0m;

                while (done <= count) {
                    days = this.Dialogs.GetCDays( ctr.CaleN, ctr.PVPos - offset );
                    if ( days != 0 ) {
                        if ( ( ( ctt == this.VendorGrid ) && ( (baseCol - offset >= VendorStartColumn ) ) ) || ( ctt == this.BumoGrid ) && ( baseCol - offset >= BumoStartColumn )) {
                            var cell = ctt[baseCol - offset, Bar.RowIndex];
                            ctt.InvalidateCell( cell );
                        }
                        done += 1;
                    }

                    offset += 1;
                }
            }
            if ( this.allowTimeSpread && cts.VMKouki > 0 ) {
                Bar = this.GetCell( ctt, cts );
                int col;
                if ( ctt == this.BumoGrid ) {
                    col = cts.ColB;
                } else {
                    col = cts.ColV;
                }
                if ( col >= ctt.ColumnCount || Bar.RowIndex < 0 ) {
                    return;
                }

                var count = cts.VMKouki;
                var done = 1;
                var offset = 1;
                var baseCol = col ;
                var days= 0.0m;

                while ( done <= count ) {
                    days = this.Dialogs.GetCDays( cts.CaleN, cts.PVPos - offset );
                    if ( days != 0 ) {
                        if ( ((ctt == this.VendorGrid) && (baseCol - offset >= VendorStartColumn)) || (ctt == this.BumoGrid && baseCol - offset >= BumoStartColumn) ) {
                            var cell = ctt[baseCol - offset, Bar.RowIndex];
                            ctt.InvalidateCell( cell );
                        }
                        done += 1;
                    }
                    offset += 1;
                }
            }
        }

        /// <summary>
        /// Selects the cell of the first plan in the current plan's MaePlanList. It does nothing if
        /// that plan has a negative RowY or no valid cell, or if its cell is hidden. Otherwise both
        /// plans' spread cells are repainted.
        /// </summary>
        private void SelectPreviousMaePlan( object cty, EventArgs ctz ) {
            // The current cell's Tag must hold a PlanItem. This handler reads it without checking
            // for null.
            if(((PlanItem)this.CurrentGrid.CurrentCell.Tag).MaePlanList.Count > 0) {
                this.currentPlan = (PlanItem)this.CurrentGrid.CurrentCell.Tag;
                this.currentSubPlan = ((PlanItem)this.CurrentGrid.CurrentCell.Tag).MaePlanList[0];
                if ( currentSubPlan.RowY < 0 ) {
                    return;
                }
                if ( this.CurrentGrid == VendorGrid ) {
                    if ( this.currentSubPlan.vCell.ColumnIndex < 0 || this.currentSubPlan.vCell.RowIndex < 0 ) {
                        return;
                    }
                    if ( !this.CurrentGrid[this.currentSubPlan.vCell.ColumnIndex, this.currentSubPlan.vCell.RowIndex].Visible ) {
                        return;
                    }
                    this.CurrentGrid[this.currentSubPlan.vCell.ColumnIndex, this.currentSubPlan.vCell.RowIndex].Selected = true;
                } else {
                    if ( this.currentSubPlan.bCell.ColumnIndex < 0 || this.currentSubPlan.bCell.RowIndex < 0 ) {
                        return;
                    }
                    if ( !this.CurrentGrid[this.currentSubPlan.bCell.ColumnIndex, this.currentSubPlan.bCell.RowIndex].Visible ) {
                        return;
                    }

                    this.CurrentGrid[this.currentSubPlan.bCell.ColumnIndex, this.currentSubPlan.bCell.RowIndex].Selected = true;
                }
                InvalidateKoukiCells( this.currentPlan, this.currentSubPlan, this.CurrentGrid );
            }

        }

        /// <summary>
        /// Works like SelectPreviousMaePlan, but uses the first plan in AtoPlanList, and this path
        /// has no RowY check.
        /// </summary>
        private void SelectNextAtoPlan( object ctw, EventArgs ctx ) {
            if ( ((PlanItem)this.CurrentGrid.CurrentCell.Tag).AtoPlanList.Count > 0 ) {
                this.currentPlan = (PlanItem)this.CurrentGrid.CurrentCell.Tag;
                this.currentSubPlan = ((PlanItem)this.CurrentGrid.CurrentCell.Tag).AtoPlanList[0];
                if ( this.CurrentGrid == VendorGrid ) {
                    if ( this.currentSubPlan.vCell.ColumnIndex < 0 || this.currentSubPlan.vCell.RowIndex < 0 ) {
                        return;
                    }
                    if ( !this.CurrentGrid[this.currentSubPlan.vCell.ColumnIndex, this.currentSubPlan.vCell.RowIndex].Visible ) {
                        return;
                    }

                    this.CurrentGrid[this.currentSubPlan.vCell.ColumnIndex, this.currentSubPlan.vCell.RowIndex].Selected = true;
                } else {
                    if ( this.currentSubPlan.bCell.ColumnIndex < 0 || this.currentSubPlan.bCell.RowIndex < 0 ) {
                        return;
                    }
                    if ( !this.CurrentGrid[this.currentSubPlan.bCell.ColumnIndex, this.currentSubPlan.bCell.RowIndex].Visible ) {
                        return;
                    }

                    this.CurrentGrid[this.currentSubPlan.bCell.ColumnIndex, this.currentSubPlan.bCell.RowIndex].Selected = true;
                }
                InvalidateKoukiCells( this.currentPlan, this.currentSubPlan, this.CurrentGrid );

            }

        }

        /// <summary>
        /// Lists every cell in the date columns of an "S" row whose value is at least
        /// fukaRatioThreshold percent of the value in the row below. It then selects the first
        /// listed cell that is visible and scrolls it nearer the middle of the view when it sits at
        /// an edge.
        /// </summary>
        private void RebuildFukaList( object cua, EventArgs cub ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            // There is nothing to scan when no grid is active or the active grid has no rows.
            if ( TextExtensions.isNull( this.activeGrid ) || ( this.activeGrid == VendorGrid && ( this.VendorGrid.Rows.Count <= 0 ) ) || ( this.activeGrid == BumoGrid && ( this.BumoGrid.Rows.Count <= 0 ) ) ) {
                return;
            }

            var fukaCount = 0;
            this.DispFukaList.Clear();
            this.NowFukaDisp = 0;

            this.activeGrid.EndEdit();
            this.activeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Scanning starts at column 3 in VendorGrid and at column 4 in BumoGrid.
            int startCol;
            if ( this.activeGrid == VendorGrid ) {
                startCol = 3;
            } else {
                startCol = 4;
            }
            this.DispPlanFukaList.Clear();
            for ( var ii = 0; ii < this.activeGrid.RowCount; ii++ ) {
                if ( this.activeGrid.Rows[ii].Tag != null && this.activeGrid.Rows[ii].Tag.ToString() == "S" ) {
                    for ( var jj = startCol; jj < this.activeGrid.ColumnCount; jj++ ) {

                        // Both values must parse as decimals, and the base must be positive so the
                        // division is valid. For example, value 90 with base 100 gives 90, which
                        // is listed when the threshold is 80 or less. The stored position is the
                        // row below, as {column, row}.
                        if ( decimal.TryParse( this.Dialogs.ConvS( this.activeGrid[jj, ii].Value ), out var value ) && decimal.TryParse( this.Dialogs.ConvS( this.activeGrid[jj, ii + 1].Value ), out var baseValue ) && baseValue > 0m && ((value / baseValue) * 100.0m >= this.fukaRatioThreshold)) {
                            if ( this.activeGrid == BumoGrid ) {
                                // Keys count up from 0, so NowFukaDisp can be used as an index
                                // into the list.
                                this.DispPlanFukaList.Add( fukaCount, new int[] { jj, ii+1 } );
                            } else {
                                this.DispPlanFukaList.Add( fukaCount, new int[] { jj, ii+1 } );
                            }
                            fukaCount += 1;
                        }
                    }
                }
            }

            if ( this.DispPlanFukaList.Count > 0) {
                int firstRow=this.activeGrid.FirstDisplayedScrollingRowIndex;
                // Picks the first listed cell whose cell is visible. If none is visible,
                // NowFukaDisp is left at the last index.
                for (var ii = 0; ii < this.DispPlanFukaList.Count; ii++) {
                    this.NowFukaDisp = ii;

                    if (this.activeGrid[this.DispPlanFukaList[this.NowFukaDisp][0], this.DispPlanFukaList[this.NowFukaDisp][1]].Visible ) {


                        this.activeGrid[this.DispPlanFukaList[this.NowFukaDisp][0], this.DispPlanFukaList[this.NowFukaDisp][1]].Selected = true;
                        break;

                    }

                }

                var lastRow = this.activeGrid.Rows.GetLastRow( DataGridViewElementStates.Displayed );
                // firstRow is the top row before the selection. A smaller top row now means the
                // grid scrolled up. In that case, when the current row sits at the top or next to
                // the bottom, the view is moved up by half its height. For example, rows 40 to 60
                // on screen give a new top near row 30, moved down to the first visible row.
                if ( firstRow > this.activeGrid.FirstDisplayedScrollingRowIndex ) {
                    if ( ( this.activeGrid.FirstDisplayedScrollingRowIndex == this.activeGrid.CurrentRow.Index ) || ( lastRow == this.activeGrid.CurrentRow.Index + 1 ) ) {
                        var rowIndex = this.Dialogs.Large( 0, this.activeGrid.FirstDisplayedScrollingRowIndex - ( ( lastRow - this.activeGrid.FirstDisplayedScrollingRowIndex ) / 2 ) );
                        while ( !this.activeGrid.Rows[rowIndex].Visible && this.activeGrid.RowCount - 1 > rowIndex ) {
                            rowIndex++;
                        }
                        if ( this.activeGrid.Rows[rowIndex].Visible ) {
                            this.activeGrid.FirstDisplayedScrollingRowIndex = rowIndex;
                            return;
                        }
                    }

                } else {
                    // When the grid did not scroll up and the current row sits at or next to the
                    // bottom, the top is moved down by half the view, then back up to a visible
                    // row.
                    if ( ( lastRow == this.activeGrid.CurrentRow.Index ) || ( lastRow == this.activeGrid.CurrentRow.Index + 1 ) ) {
                        var rowIndex = this.activeGrid.FirstDisplayedScrollingRowIndex + ( ( lastRow - this.activeGrid.FirstDisplayedScrollingRowIndex ) / 2 );
                        while ( !this.activeGrid.Rows[rowIndex].Visible && 0 < rowIndex ) {
                            rowIndex--;
                        }
                        if ( this.activeGrid.Rows[rowIndex].Visible ) {
                            this.activeGrid.FirstDisplayedScrollingRowIndex = rowIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps back to the nearest earlier listed cell that is visible, selects it, and scrolls
        /// it away from an edge the same way RebuildFukaList does. If no earlier cell is visible,
        /// NowFukaDisp goes back to where it was.
        /// </summary>
        private void GoPreviousFuka( object cuc, EventArgs cud ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }

            if ( this.DispPlanFukaList.Count > 0 && this.NowFukaDisp > 0) {
                bool found = false;
                var savedIndex = this.NowFukaDisp;

                for ( var ii = this.NowFukaDisp - 1; ii >= 0; ii-- ) {
                    this.NowFukaDisp = ii;

                    if (this.activeGrid[this.DispPlanFukaList[this.NowFukaDisp][0], this.DispPlanFukaList[this.NowFukaDisp][1]].Visible ) {
                        this.activeGrid[this.DispPlanFukaList[this.NowFukaDisp][0], this.DispPlanFukaList[this.NowFukaDisp][1]].Selected = true;
                        found = true;

                        var lastRow = this.activeGrid.Rows.GetLastRow( DataGridViewElementStates.Displayed );
                        // Scrolling is needed only when the current row is the top row on screen
                        // or the row just above the last row shown.
                        if ( this.activeGrid.FirstDisplayedScrollingRowIndex != this.activeGrid.CurrentRow.Index && lastRow != this.activeGrid.CurrentRow.Index + 1 ) {
                            break;
                        }

                        var rowIndex = this.Dialogs.Large( 0, this.activeGrid.FirstDisplayedScrollingRowIndex - ( ( lastRow - this.activeGrid.FirstDisplayedScrollingRowIndex ) / 2 ) );
                        while ( !this.activeGrid.Rows[rowIndex].Visible && this.activeGrid.RowCount - 1 > rowIndex ) {
                            rowIndex++;
                        }
                        if ( !this.activeGrid.Rows[rowIndex].Visible ) {
                            break;
                        }
                        this.activeGrid.FirstDisplayedScrollingRowIndex = rowIndex;

                        break;
                    }

                }

                if ( !found ) {
                    this.NowFukaDisp = savedIndex;
                }

            }
        }

        /// <summary>
        /// Steps forward to the next listed cell that is visible and selects it. If the current row
        /// is at the bottom edge, the nearest visible row at or above the middle of the view
        /// becomes the new top row. If no later cell is visible, NowFukaDisp goes back to where it
        /// was.
        /// </summary>
        private void GoNextFuka( object cue, EventArgs cuf ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }

            if ( this.DispPlanFukaList.Count > 0 && this.DispPlanFukaList.Count > this.NowFukaDisp + 1) {
                bool found = false;
                var savedIndex = this.NowFukaDisp;
                int topRow = 0;

                for ( var ii = this.NowFukaDisp + 1; ii < this.DispPlanFukaList.Count; ii++ ) {
                    this.NowFukaDisp = ii;

                    if (this.activeGrid[this.DispPlanFukaList[this.NowFukaDisp][0], this.DispPlanFukaList[this.NowFukaDisp][1]].Visible ) {
                        this.activeGrid[this.DispPlanFukaList[this.NowFukaDisp][0], this.DispPlanFukaList[this.NowFukaDisp][1]].Selected = true;
                        found = true;

                        var lastRow = this.activeGrid.Rows.GetLastRow( DataGridViewElementStates.Displayed );
                        if ( lastRow != this.activeGrid.CurrentRow.Index && lastRow != this.activeGrid.CurrentRow.Index + 1 ) {
                            break;
                        }
                        // topRow stays 0 if no visible row is found at or above the middle.
                        for ( var jj = this.activeGrid.FirstDisplayedScrollingRowIndex + ( ( lastRow - this.activeGrid.FirstDisplayedScrollingRowIndex ) / 2 ); jj >= 0; jj-- ) {
                            if ( this.activeGrid.Rows[jj].Visible ) {
                                topRow = jj;
                                break;
                            }
                        }
                        this.activeGrid.FirstDisplayedScrollingRowIndex = topRow;
                        break;
                    }
                }

                if ( !found ) {
                    this.NowFukaDisp = savedIndex;
                }

            }

        }

        private void OpenPlanPanel( object cug, EventArgs cuh ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            this.planPanel.Switch( true );
        }

        /// <summary>
        /// The threshold read by RebuildFukaList changes as soon as the text changes. The list is
        /// not rebuilt here.
        /// </summary>
        private void CostChanged( object dba, EventArgs dbb ) {
            this.fukaRatioThreshold = this.Dialogs.ConvD( this.costTextBox.Text );
        }

        private void OpenRangePanel( object dbc, EventArgs dbd ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            // The range box is filled from the saved PBumoKikan setting before the panel opens,
            // and RangeChanged writes any edit back to that setting.
            this.rangeTextBox.Text = this.Dialogs.ConvS( this.AppConfig.PBumoKikan );
            this.rangePanel.Switch( true );
        }

        private void RangeChanged( object dbe, EventArgs dbf ) {
            this.AppConfig.PBumoKikan = this.Dialogs.ConvI( this.rangeTextBox.Text );
        }

        /// <summary>
        /// An "S" row is shown or hidden to match BtnDispFukaLine, but only when the row directly
        /// below it is a visible "P" row.
        /// </summary>
        private void ToggleFukaLines( object dbg, EventArgs dbh ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            var showLines = this.BtnDispFukaLine.Checked;

            this.activeGrid.EndEdit();
            this.activeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            for ( var ii = 0; ii < this.activeGrid.RowCount; ii++ ) {
                if ( this.activeGrid.Rows[ii].Tag != null && this.activeGrid.Rows[ii].Tag.ToString() == "S" && ii + 1 < this.activeGrid.RowCount && this.activeGrid.Rows[ii + 1].Tag != null && this.activeGrid.Rows[ii + 1].Tag.ToString() == "P" && this.activeGrid.Rows[ii + 1].Visible ) {
                    this.activeGrid.Rows[ii].Visible = showLines;
                }
            }
        }

        /// <summary>
        /// Finds detail rows with no values at all and sets them, and the two rows after them,
        /// according to BtnDispNotPlan. When the rows are shown, each still follows its own toggle:
        /// the detail row follows BtnMeisai and the next row follows BtnDispFukaLine.
        /// </summary>
        private void ToggleNoPlanRows( object dbj, EventArgs dbk ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            var show = !this.BtnDispNotPlan.Checked;
            var isEmpty = true;

            this.activeGrid.EndEdit();
            this.activeGrid.CommitEdit( DataGridViewDataErrorContexts.Commit );
            for ( var ii = 0; ii < this.activeGrid.RowCount; ii++ ) {
                isEmpty = true;
                if ( this.activeGrid.Rows[ii].Tag != null && TextExtensions.NotIn( this.Dialogs.ConvS( this.activeGrid.Rows[ii].Tag ), "S", "P" ) ) {
                    for ( var jj = 0; jj < this.activeGrid.ColumnCount; jj++ ) {
                        if ( this.activeGrid[jj, ii].Value != null ) {
                            isEmpty = false;
                            break;
                        }
                    }
                    // Only the last detail row of a run is used: its Tag must differ from the next
                    // row's Tag, and every one of its cells must be null.
                    if ( isEmpty && this.activeGrid.RowCount > ii + 1 && this.Dialogs.ConvS( this.activeGrid.Rows[ii].Tag ) != this.Dialogs.ConvS( this.activeGrid.Rows[ii + 1].Tag ) ) {
                        this.activeGrid.Rows[ii].Visible = show && this.BtnMeisai.Checked;
                        this.activeGrid.Rows[ii + 1].Visible = show && this.BtnDispFukaLine.Checked;
                        this.activeGrid.Rows[ii + 2].Visible = show;
                    }
                }
            }
        }

        private void ReloadGrid( object dbn, EventArgs dbo ) {
            this.RefreshGrids( false, false );
        }

        /// <summary>
        /// Keeps the plan under the current cell, switches time spreading to match BtnDispKouki,
        /// and rebuilds the grids. It then puts the current cell back on that plan's cell in the
        /// current grid (bCell or vCell).
        /// </summary>
        private void ToggleKouki( object dbp, EventArgs dbq ) {
            if ( this.DPnlCale.Visible ) {
                this.DPnlCale.Switch( -1 );
            }
            PlanItem selectedPlan = null;
            if ( TextExtensions.isNotNull( this.CurrentGrid ) && TextExtensions.isNotNull( this.CurrentGrid.CurrentCell ) && TextExtensions.isNotNull( this.CurrentGrid.CurrentCell.Tag ) ) {
                selectedPlan = (PlanItem)this.CurrentGrid.CurrentCell.Tag;
            }
            this.allowTimeSpread = this.BtnDispKouki.Checked;
            this.RefreshGrids( false, false );
            if ( TextExtensions.isNotNull( selectedPlan ) ) {
                if ( this.CurrentGrid == BumoGrid ) {
                    this.CurrentGrid.CurrentCell = selectedPlan.bCell;
                } else {
                    this.CurrentGrid.CurrentCell = selectedPlan.vCell;
                }
            }

        }
    }
}

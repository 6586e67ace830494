/*
 * Handles the edit buttons of a bill-of-materials form that has a parent record
 * (MainData/ActiveData behind MainDh) and a child grid of process rows (SubDh). Saving or deleting
 * a child row copies every remaining child row, sorted by KOUTKBAN, into the parent's numbered
 * slot fields (KOUTKBAN1, KOUTWCODE1 and so on, up to AppGlobals.KouteiSuu) and clears the unused
 * slots. Adding a parent record derives its tree label, LVLnn code and SAIKILVL path from the
 * record that was current before the add. The child add and put handlers run SaveKouteiRows with
 * SkipDataKoushinFlg raised before handing over to SubDh, and the top-level buttons forward to
 * MainDh's navigator buttons.
 */
using System;
using System.Windows.Forms;
using System.Data;
using AlneNix;
using System.Linq;

namespace OrderEntry
{
    public partial class BomDetailForm : DataEntryForm
    {
        /// <summary>
        /// Copies the child grid into the parent's slot fields. For example, with KouteiSuu 10 and
        /// three child rows, slots 1 to 3 get the rows in KOUTKBAN order and slots 4 to 10 are
        /// reset. It returns early with the parent untouched when SubDh reports no change, or when
        /// the current child row has no KOUTKBAN. After copying, it accepts the current child row
        /// and refreshes the display.
        /// </summary>
        private void SaveKouteiRows(object sender, DataGridViewCellCancelEventArgs e)
        {
            SubDh.EndEditAll();
            // Unchanged means there is nothing new to push into the parent slots.
            if (SubDh.Database.DbState == DataRowState.Unchanged)
            {
                return;
            }
            // Only the Added, Modified and Deleted states do any work; any other state falls
            // through and the method does nothing.
            if (TextExtensions.In(SubDh.Database.DbState, new DataRowState[] { DataRowState.Added, DataRowState.Modified, DataRowState.Deleted }))
            {
                // A current row without its sort key is not copied, so the parent keeps its
                // previous slot values.
                if (TextExtensions.isNull(SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex]["KOUTKBAN"]))
                {
                    return;
                }
                try
                {
                    int ctrCtr = 0;
                    // Select with an empty filter and the sort "KOUTKBAN" returns the current rows
                    // in ascending KOUTKBAN order and excludes rows marked Deleted. Slot numbers
                    // therefore follow KOUTKBAN, not the grid order.
                    foreach (DataRow dr in SubDh.Database.Table.Select("", "KOUTKBAN"))
                    {
                        ctrCtr++;
                        // The parent only has KouteiSuu slots, so any rows beyond that are
                        // dropped.
                        if (ctrCtr > AlneNix.AppGlobals.KouteiSuu)
                        {
                            break;
                        }
                        // Numeric columns go through Nchk with 0 as the fallback, while code, name
                        // and date columns are copied as they are.
                        MainData.SetVal("KOUTKBAN" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTKBAN"], 0));
                        MainData.SetVal("KOUTWCODE" + ctrCtr.ToString(), dr["KOUTWCODE"]);
                        MainData.SetVal("KOUTWNAME" + ctrCtr.ToString(), dr["KOUTWNAME"]);
                        MainData.SetVal("KOUTVENDOR" + ctrCtr.ToString(), dr["KOUTVENDOR"]);
                        MainData.SetVal("KOUTLEAD" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTLEAD"], 0));
                        MainData.SetVal("KOUTKOUKI" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTKOUKI"], 0));
                        MainData.SetVal("KOUTTANIKOUKI" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTTANIKOUKI"], 0));
                        MainData.SetVal("KOUTFURYOU" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTFURYOU"], 0));
                        MainData.SetVal("KOUTDTIME" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTDTIME"], 0));
                        MainData.SetVal("KOUTSTIME" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTSTIME"], 0));
                        MainData.SetVal("KOUTTID" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTTID"], 0));
                        MainData.SetVal("KOUTVCODE" + ctrCtr.ToString(), dr["KOUTVCODE"]);
                        MainData.SetVal("KOUTTDATE" + ctrCtr.ToString(), dr["KOUTTDATE"]);
                        MainData.SetVal("KOUTEDATE" + ctrCtr.ToString(), dr["KOUTEDATE"]);
                        MainData.SetVal("KOUTTVOL" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTTVOL"], 0));
                        MainData.SetVal("KOUTSPRICE" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTSPRICE"], 0));
                        MainData.SetVal("KOUTPRICE" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTPRICE"], 0));
                        MainData.SetVal("KOUTTAXRATE" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTTAXRATE"], 0));
                        MainData.SetVal("KOUTTAXKUBU" + ctrCtr.ToString(), ClickInvoker.Nchk(dr["KOUTTAXKUBU"], 0));


                    }
                    //行数が足りない場合は残りの行を初期化
                    ctrCtr++;
                    // After the loop copies n rows, ctrCtr is n+1, and the reset starts there. If
                    // the loop stopped at the limit, ctrCtr is KouteiSuu+2 and nothing is reset.
                    // With zero rows, every slot from 1 upward is reset.
                    if (ctrCtr <= AlneNix.AppGlobals.KouteiSuu)
                        {
                        for (; ctrCtr <= AlneNix.AppGlobals.KouteiSuu; ctrCtr++)
                        {
                            // In a cleared slot, numeric fields become 0 and text and date fields
                            // become "".
                            MainData.SetVal("KOUTKBAN" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTWCODE" + ctrCtr.ToString(), "");
                            MainData.SetVal("KOUTWNAME" + ctrCtr.ToString(), "");
                            MainData.SetVal("KOUTVENDOR" + ctrCtr.ToString(), "");
                            MainData.SetVal("KOUTLEAD" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTKOUKI" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTTANIKOUKI" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTFURYOU" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTDTIME" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTSTIME" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTTID" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTVCODE" + ctrCtr.ToString(), "");
                            MainData.SetVal("KOUTTDATE" + ctrCtr.ToString(), "");
                            MainData.SetVal("KOUTEDATE" + ctrCtr.ToString(), "");
                            MainData.SetVal("KOUTTVOL" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTSPRICE" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTPRICE" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTTAXRATE" + ctrCtr.ToString(), 0);
                            MainData.SetVal("KOUTTAXKUBU" + ctrCtr.ToString(), 0);
                        }
                    }
                    //デフォの消費税区分が未設定だった場合
                    if (MainData.TransferStatus == 0) { MainData.TransferStatus = 2; }//内税
                    //カレントレコードを更新済みに
                    SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].AcceptChanges();
                    //その他の再表示
                    this.Redisplay(0);
                    // Runs last, after all slots and TransferStatus are set and the current child
                    // row has been accepted, so the display shows the final parent values.
                    MainDh.MeisaiHyouji();
                }
                catch (Exception)
                {
                    // Rethrows the original exception. Slots written before the failure keep their
                    // new values, and the child row is not accepted.
                    throw;
                }
            }
        }

        /// <summary>
        /// Pushes the current child row into the parent slots before SubDh adds a new row, so the
        /// edits in the row being left are not lost. It does nothing unless IsDetail accepts the
        /// sender.
        /// </summary>
        public void SubDh_Add_Click(object sender, EventArgs e)
        {
            if (IsDetail(sender))
            {
                // サブDBではまず、カレントレコードの入力内容が反映されるように、編集をする
                SubDh.SkipDataKoushinFlg = true;
                // Without a current cell there is nothing to save, but the add still goes ahead.
                if (SubDh.Grid.CurrentCell != null)
                {
                    DataGridViewCellCancelEventArgs er = new DataGridViewCellCancelEventArgs(SubDh.Grid.CurrentCell.ColumnIndex, SubDh.Grid.CurrentCell.RowIndex);
                    this.SaveKouteiRows(sender, er);
                }

                SubDh.On_nvAdd_Click(sender, e, true);

                // The flag is lowered only after the add, so both the save and the add run with it
                // raised.
                SubDh.SkipDataKoushinFlg = false;
                //グリッドビューにカーソルを戻す
                SubDh.Grid.Focus();
            }
        }

        /// <summary>
        /// 新規登録
        /// </summary>
        /// <remarks>
        /// 通常の新規登録では親コードは設定されないので
        /// Dhクラス上書き Tree、OyaCodeを設定する
        /// </remarks>
        public override void Dh_Add_Click(object sender, EventArgs e)
        {
            // The condition 1=2 never matches, so the child grid is loaded empty for the new
            // parent record.
            SubDh.GetSiboriData(" 1=2", "", true);

            //カレントレコードの内容を一時避難
            TogoTable oya_test = new TogoTable();
            // The current record is copied before base.Dh_Add_Click replaces ActiveData's
            // contents. The copy is the only source for the parent values used below.
            if (ActiveData.RecordCount > 0)
            {
                SqlHelper.CopyDt2Dt(ActiveData, oya_test);
            }
            //親コード類引継ぎ
            base.Dh_Add_Click(sender, e);
            // If a record was current, the new record becomes its child. Otherwise the else branch
            // creates a new top-level record.
            if (oya_test.RecordCount > 0)
            {
                ActiveData.OyaCode = oya_test.Code;
                // The child's tree label is built from the parent's by trimming its end and
                // appending an indented branch marker, so each level's label is derived from its
                // parent's.
                ActiveData.Tree = TextExtensions.RemoveLast(TextExtensions.RemoveLast(oya_test.Tree, " "), 1) + "   ┗ ";
                ActiveData.EndItem = oya_test.EndItem;
                string Hikikae = oya_test.GetStr("SAIKILVL");
                // The level equals the count of ":" in the parent's SAIKILVL plus 2. A top-level
                // parent "00005" has no colon, which gives 2 (LVL02). A parent "00005:001" gives 3
                // (LVL03).
                int KaiLvl = (Hikikae.Length - Hikikae.Replace(":", "").Length) + 2;
                string KaiLvl2 = "";
                // Pads the level to two digits to match the column names: 2 becomes "02", 12 stays
                // "12".
                if (KaiLvl < 10)
                    KaiLvl2 = "0" + KaiLvl.ConvS();
                else
                    KaiLvl2 = KaiLvl.ConvS();

                // Records deeper than KaisouSuu get no LVLnn code, but they still receive a
                // SAIKILVL below.
                if (!(KaiLvl > AlneNix.AppGlobals.KaisouSuu))
                {
                    // Takes the highest LVLnn among records whose SAIKILVL starts with the
                    // parent's first five characters, which is its top-level code, and adds 1.
                    int IdCCode = SqlHelper.GetInt("select MAX(CAST(LVL" + KaiLvl2 + " as int)) from " + AppStartup.TogoTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(TextExtensions.Substr(Hikikae, 0, 5) + "%")) + 1;
                    ActiveData.SetVal("LVL" + KaiLvl2, IdCCode);
                }
                // Finds the highest direct-child path: it must start with the parent's path and be
                // exactly 4 characters longer (":" plus 3 digits). For parent "00005", that covers
                // "00005:001", "00005:002" and so on.
                string MaxSaikiLvl = SqlHelper.GetStr("select MAX(SAIKILVL) from " + AppStartup.TogoTbl + " where SAIKILVL LIKE " + SqlHelper.MojiIns(Hikikae + "%") + " and " + SqlHelper.SQL.Len("SAIKILVL") + "=" + (Hikikae.Length + 4).ToString());
                // Increments the last three digits and left-pads them to three. "00005:002"
                // becomes 2+1 = 3, "0003" minus its first character is "003", giving "00005:003".
                // When the parent has no child yet, the path is the parent's path plus ":001".
                if (TextExtensions.isNotNull(MaxSaikiLvl))
                {
                    int iWk = MaxSaikiLvl.LastStr(3).ConvI() + 1;
                    MaxSaikiLvl = MaxSaikiLvl.RemoveLast(3) + TextExtensions.RemoveStart("000" + iWk.ConvS(), iWk.ConvS().Length);
                }
                else
                    MaxSaikiLvl = Hikikae + ":" + "001";
                ActiveData.SetVal("SAIKILVL", MaxSaikiLvl);

                // A parent flagged "C" passes that flag on to the new child.
                if (oya_test.Flag == "C")
                {
                    ActiveData.Flag = "C";
                }
            }
            else
            {
                // A new top-level record takes the highest LVL01 plus 1. Its SAIKILVL is that code
                // padded to five digits: 42 gives "00000"+"42" minus two leading characters, which
                // is "00042".
                int newCode = SqlHelper.GetInt("select MAX(CAST(LVL01 as int)) from " + AppStartup.TogoTbl) + 1;
                ActiveData.SetVal("LVL01", newCode);
                ActiveData.Tree = "━";

                ActiveData.SetVal("SAIKILVL", TextExtensions.RemoveStart("00000" + newCode.ConvS(), newCode.ConvS().Length));
                ActiveData.UsageAmount = 0;
                ActiveData.UsageAmountF = 0;
            }
            // Puts the cursor on the CODE field of the new record.
            MainDh.FindEditDb("CODE", true).SetFocus();

        }

        /// <summary>
        /// The form is redisplayed after the base cancel so it shows the restored record.
        /// </summary>
        public override void Dh_Cancel_Click(object sender, EventArgs e)
        {
            base.Dh_Cancel_Click(sender, e);
            Redisplay(0);
        }

        /// <summary>
        /// Each top-level button clicks the matching MainDh navigator button, so it runs the same
        /// handlers as the navigator.
        /// </summary>
        public override void On_BtnAdd_Click(object sender, EventArgs e)
        {
            ClickInvoker.Click(MainDh.nvAdd, true);
        }

        public override void On_BtnTouroku_Click(object sender, EventArgs e)
        {
            ClickInvoker.Click(MainDh.nvPut, true);
        }

        public override void On_BtnCancel_Click(object sender, EventArgs e)
        {
            ClickInvoker.Click(MainDh.nvCancel, true);
        }

        /// <summary>
        /// Reports whether the current row differs from its original version. User fields from the
        /// TogoTbl definition, SAIKILVL and NOTE are ignored, so an edit to NOTE alone returns
        /// false. A row without an original version counts as changed.
        /// </summary>
        private bool IsRecordChanged(DataRowEditor Db)
        {
            bool ret = false;
            TxTable tw1;
            //ユーザーフィールド、SAIKILVL、NOTEをのぞいて編集されてるかどうか
            tw1 = AppStartup.Teigi.GetTable(AppStartup.TogoTbl);
            if (Db.HaveOrgRow)
            {
                for (int iCol = 0; iCol < Db.Table.Columns.Count; iCol++)
                {
                    if (!tw1.GetField(Db.Table.Columns[iCol].ColumnName).isUserField && !TextExtensions.In(Db.Table.Columns[iCol].ColumnName, "SAIKILVL", "NOTE"))
                    {
                        // Values are compared as strings, and DBNull becomes "", so a null and an
                        // empty string count as equal. Once ret is true, the || skips the
                        // remaining comparisons.
                        ret = ret || Db.Table.Rows[Db.CurrentIndex][iCol].ToString() != Db.Table.Rows[Db.CurrentIndex][iCol, System.Data.DataRowVersion.Original].ToString();
                    }
                }
            }
            else
            {
                ret = true;
            }
            return ret;

        }

        /// <summary>
        /// Deletes the current child row, then rewrites the parent slots from the rows that remain.
        /// A row that was never saved is only removed from the table. A saved row is deleted inside
        /// a transaction named cDhDelTransName.
        /// </summary>
        public void SubDh_Del_Click(object sender, EventArgs e)
        {
            //子DBで編集中のものをすべて反映する
            SubDh.EndEditAll();

            // An empty grid shows message 35099 and stops.
            if (SubDh.Database.Table.Rows.Count == 0)
            {
                UiMessages.MsgS(MessageTranslator.TransMsg(35099), null);
                return;
            }
            int nowrow = SubDh.Database.CurrentIndex;
            // Calling Delete on an Added row removes it from the table outright, so there is
            // nothing to roll back and no transaction is opened.
            if (SubDh.Database.Table.Rows[nowrow].RowState == DataRowState.Added)
            {

                SubDh.Database.Table.Rows[nowrow].Delete();
                SubDh.result = AlneNix.AppGlobals.KoushinResult.Succeed;
                return;
            }

            try
            {
                SubDh.Database.DbControl.BeginTrans(AlneNix.AppGlobals.cDhDelTransName, true);
                //ユーザーが未設定の場合はプログラムから行ロックをかけない
                if (!AlneNix.AppGlobals.TextReadWrite && TextExtensions.isNull(SubDh.Database.DbControl.UnderLockWith))
                {
                    // Only set when the program is not in TextReadWrite mode and no lock holder is
                    // recorded yet.
                    SubDh.Database.DbControl.UnderLockWith = "NoCheck";
                }
                var PriFld = AppStartup.Teigi.GetTable(SubDh.Database.tName).PrimaryIndex.FieldStrs;
                if (SubDh.Database.Table.Rows.Count == 0)
                {

                    UiMessages.MsgS(MessageTranslator.TransMsg(35099), null);
                    return;
                }

                //主キーが取れない場合は削除しない
                if (TextExtensions.isNull(SubDh.Database.MakeWhereByPrimaryKey(true, null, "", false).Trim()))
                {
                    // Without a primary-key condition the delete is abandoned: the transaction is
                    // rolled back and the result is set to Warn.
                    SubDh.Database.DbControl.RBTrans(AlneNix.AppGlobals.cDhDelTransName, MessageTranslator.TransMsg(30025));
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(30025));
                    SubDh.result = AlneNix.AppGlobals.KoushinResult.Warn;//ロールバックしてる
                    return;
                }
                //削除された項目を退避用データベースにコピー
                if (TextExtensions.isNotNull(SubDh.MainTblStr))
                {
                    // Copies the row into DelDb before Delete, because a Deleted row's current
                    // values can no longer be read.
                    SubDh.Database.DbControl.CopyDt2Dt(SubDh.Database, SubDh.DelDb);
                }
                // Validation stays suppressed only for the delete and the repositioning.
                SubDh.SkipValidateFlg = true;
                //削除した後はデータを1行位置を移動させたくないので
                int nposz = SubDh.Database.CurrentIndex;

                // The index is saved before Delete and restored after it, so the selection stays
                // at the same position.
                SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].Delete();
                SubDh.Database.CurrentIndex = nposz;

                SubDh.SkipValidateFlg = false;
                //確定すると削除マークが消えないので追加
                SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].AcceptChanges();
                // AcceptChanges on a Deleted row removes it from the table. If GetChanges still
                // reports deleted rows, the row after the current index is accepted as well.
                if (SubDh.Database.Table.GetChanges(DataRowState.Deleted) != null && SubDh.Database.Table.GetChanges(DataRowState.Deleted).Rows.Count > 0)
                    SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex + 1].AcceptChanges();

                SubDh.Database.Ment_Eof();
                SubDh.Grid.Focus();
                SubDh.result = AlneNix.AppGlobals.KoushinResult.Succeed;
                // The transaction is committed only after the table update, and after result has
                // been set to Succeed.
                SubDh.Database.DbControl.EndTrans(AlneNix.AppGlobals.cDhDelTransName);
            }
            catch (Exception ex2)
            {
                // On any failure the delete is rolled back, error 29504 is shown, and the method
                // returns before the reselection and the slot rewrite.
                SubDh.Database.DbControl.RBTrans(AlneNix.AppGlobals.cDhDelTransName, MessageTranslator.TransMsg(28243));
                AppStartup.Err.Show(MessageTranslator.TransMsg(29504), ex2, 0);
                SubDh.result = AlneNix.AppGlobals.KoushinResult.Failed;
                return;
            }
            // Selects the first cell at the binding source's position with validation suppressed,
            // so the grid highlights the row now current.
            if (SubDh.Grid.CurrentRow != null && SubDh.Database.Table.Rows.Count > 0)
            {
                SubDh.SkipValidateFlg = true;
                SubDh.Grid[0, SubDh.bSrc.Position].Selected = true;
                SubDh.SkipValidateFlg = false;
            }
            // Runs the row-enter handling for the row that is now current, as if the user had
            // entered it.
            if (SubDh.Grid.CurrentCell != null)
            {
                DataGridViewCellEventArgs er = new DataGridViewCellEventArgs(SubDh.Grid.CurrentCell.ColumnIndex, SubDh.Grid.CurrentCell.RowIndex);
                this.On_g_RowEnter(null, er);
            }




            // Unlike SaveKouteiRows, which uses Nchk with 0, this path writes numeric slot values
            // as strings through ConvS.
            Func<object, string> FStr = (object p_pVal) => { return p_pVal.ConvS(); };
            try
            {
                int ctrCtr = 0;
                // Because the deleted row is gone, the remaining rows move down. Deleting the
                // second of four rows puts rows 1, 3 and 4 into slots 1 to 3, and the reset below
                // clears slot 4.
                foreach (DataRow dr in SubDh.Database.Table.Select("","KOUTKBAN"))
                {
                    ctrCtr++;
                    if (ctrCtr > AppGlobals.KouteiSuu)
                    {
                        break;
                    }
                    MainData.SetVal("KOUTKBAN" + ctrCtr.ToString(), FStr(dr["KOUTKBAN"]));
                    MainData.SetVal("KOUTWCODE" + ctrCtr.ToString(), dr["KOUTWCODE"]);
                    MainData.SetVal("KOUTWNAME" + ctrCtr.ToString(), dr["KOUTWNAME"]);
                    MainData.SetVal("KOUTVENDOR" + ctrCtr.ToString(), dr["KOUTVENDOR"]);
                    MainData.SetVal("KOUTLEAD" + ctrCtr.ToString(), FStr(dr["KOUTLEAD"]));
                    MainData.SetVal("KOUTKOUKI" + ctrCtr.ToString(), FStr(dr["KOUTKOUKI"]));
                    MainData.SetVal("KOUTTANIKOUKI" + ctrCtr.ToString(), FStr(dr["KOUTTANIKOUKI"]));
                    MainData.SetVal("KOUTFURYOU" + ctrCtr.ToString(), FStr(dr["KOUTFURYOU"]));
                    MainData.SetVal("KOUTDTIME" + ctrCtr.ToString(), FStr(dr["KOUTDTIME"]));
                    MainData.SetVal("KOUTSTIME" + ctrCtr.ToString(), FStr(dr["KOUTSTIME"]));
                    MainData.SetVal("KOUTTID" + ctrCtr.ToString(), FStr(dr["KOUTTID"]));
                    MainData.SetVal("KOUTVCODE" + ctrCtr.ToString(), dr["KOUTVCODE"]);
                    MainData.SetVal("KOUTTDATE" + ctrCtr.ToString(), dr["KOUTTDATE"]);
                    MainData.SetVal("KOUTEDATE" + ctrCtr.ToString(), dr["KOUTEDATE"]);
                    MainData.SetVal("KOUTTVOL" + ctrCtr.ToString(), FStr(dr["KOUTTVOL"]));
                    MainData.SetVal("KOUTSPRICE" + ctrCtr.ToString(), FStr(dr["KOUTSPRICE"]));
                    MainData.SetVal("KOUTPRICE" + ctrCtr.ToString(), FStr(dr["KOUTPRICE"]));
                    MainData.SetVal("KOUTTAXRATE" + ctrCtr.ToString(), FStr(dr["KOUTTAXRATE"]));
                    MainData.SetVal("KOUTTAXKUBU" + ctrCtr.ToString(), FStr(dr["KOUTTAXKUBU"]));


                }
                //行数が足りない場合は残りの行を初期化
                ctrCtr++;
                if (ctrCtr <= AlneNix.AppGlobals.KouteiSuu)
                {
                    for (; ctrCtr <= AlneNix.AppGlobals.KouteiSuu; ctrCtr++)
                    {
                        MainData.SetVal("KOUTKBAN" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTWCODE" + ctrCtr.ToString(), "");
                        MainData.SetVal("KOUTWNAME" + ctrCtr.ToString(), "");
                        MainData.SetVal("KOUTVENDOR" + ctrCtr.ToString(), "");
                        MainData.SetVal("KOUTLEAD" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTKOUKI" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTTANIKOUKI" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTFURYOU" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTDTIME" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTSTIME" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTTID" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTVCODE" + ctrCtr.ToString(), "");
                        MainData.SetVal("KOUTTDATE" + ctrCtr.ToString(), "");
                        MainData.SetVal("KOUTEDATE" + ctrCtr.ToString(), "");
                        MainData.SetVal("KOUTTVOL" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTSPRICE" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTPRICE" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTTAXRATE" + ctrCtr.ToString(), 0);
                        MainData.SetVal("KOUTTAXKUBU" + ctrCtr.ToString(), 0);
                    }
                }
                //デフォの消費税区分が未設定だった場合
                if (MainData.TransferStatus == 0) { MainData.TransferStatus = 2; }//内税
                //その他の再表示
                this.Redisplay(0);
                // The current child row is not accepted here; the deleted row was already removed
                // above.
                MainDh.MeisaiHyouji();
            }
            catch (Exception)
            {
                // Rethrows the original exception. Slots written before the failure keep their new
                // values.
                throw;
            }
        }
        /// <summary>
        /// 論理削除チェック
        /// </summary>       
        public override void EachCheckDeleteRecord(DataHouseControl Dh)
        {
        }

        /// <summary>
        ///  登録
        /// </summary>
        public void SubDh_Put_Click(object sender, EventArgs e)
        {
            // Saves the current row into the parent slots, stops if SubDh reports an error, and
            // otherwise writes to the database and marks the current row as unchanged.
            if (IsDetail(sender))
            {
                // サブDBではまず、カレントレコードの入力内容が反映されるように、編集をする
                SubDh.SkipDataKoushinFlg = true;
                if (SubDh.Grid.CurrentCell != null)
                {
                    DataGridViewCellCancelEventArgs er = new DataGridViewCellCancelEventArgs(SubDh.Grid.CurrentCell.ColumnIndex, SubDh.Grid.CurrentCell.RowIndex);
                    this.SaveKouteiRows(sender, er);
                }
                // The error text shown is message 30017 followed by Err_Naiyou. The flag is
                // lowered on this early exit too.
                if (SubDh.Database.Err_Have)
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30017) + SubDh.Database.Err_Naiyou, null);
                    SubDh.SkipDataKoushinFlg = false;
                    return;
                }
                //データベースへの反映
                SubDh.On_nvPut_Click(sender, e);
                // 状態を未更新にする
                SubDh.Database.Table.Rows[SubDh.Database.CurrentIndex].AcceptChanges();

                SubDh.SkipDataKoushinFlg = false;
                //グリッドビューにカーソルを戻す
                SubDh.Grid.Focus();
            }
        }
        /// <summary>
        /// Clearing Err after the cancel keeps an old error from stopping the next put.
        /// </summary>
        public void SubDh_Cancel_Click(object sender, EventArgs e)
        {
            if (IsDetail(sender))
            {
                SubDh.On_nvCancel_Click(sender, e);
                //エラー内容をクリア
                SubDh.Database.Err_Clear();
                //グリッドビューにカーソルを戻す
                SubDh.Grid.Focus();
            }
        }
        /// <summary>
        /// Switch is called only while headerGrid is hidden, so a visible header grid is left
        /// alone. The code input and the filter check box are then cleared.
        /// </summary>
        private void ResetSearchPanel(object sender, EventArgs e)
        {
            if (!headerGrid.Visible)
            {
                headerGrid.Switch();
            }
            codeInput.SetStrVal("");
            filterCheckBox.Checked = false;
        }
    }


}

/*
 * Builds and runs the SQL for a data house control, then binds the resulting table to its grid.
 * GetSiboriData collects filter text from the search panel, the header and other sources, and
 * passes it to the string-building GetData. That method picks one SetFamily* helper from the owner
 * form's toggle buttons, applies the one-shot *WorkStr overrides, and lets the owner form adjust
 * the parts through PrepareSQL. It then adds tree-level columns and a row limit, and passes the
 * joined text to the GetData overload that executes it. FamilyStr1..3 and the *WorkStr fields are
 * shared state that is cleared during each build. ResetDhComp makes this control reuse another
 * control's data and toolbars.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.AppStartup;

namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        /// <summary>
        /// Gives false without running anything when the select or from part is empty. Each
        /// SetFamily* helper fills FamilyStr1..3. FamilyStr1 is placed before the select,
        /// FamilyStr2 is appended to the from part, and FamilyStr3 is ANDed onto the where part.
        /// The text "where 1=2" is used to produce an empty result.
        /// </summary>
        public bool GetData(string SelectStr, string FromStr, string WhereStr, string OrderByStr, bool SetDef = true, bool? isLocal = null, bool FromMItemRenkei = false)
        {
            var ret = false;
            if (TextExtensions.isNull(SelectStr) || TextExtensions.isNull(FromStr)) return ret;
            // The family strings are cleared first so a value left over from an earlier call
            // cannot leak into this query.
            MemoSQL!.Clear();
            FamilyStr1 = "";
            FamilyStr2 = "";
            FamilyStr3 = "";
            // Family filtering runs only while the owner form is visible, unless FromMItemRenkei
            // asks for it anyway.
            if (OwnerFrm != null && (OwnerFrm.Visible | FromMItemRenkei))
            {
                if (this == OwnerFrm.ActiveDh || TextExtensions.In(OwnerFrm, new Form[] { ItemMasterForm2.Instance }))
                {
                    // EditTree00が空欄なら諦める
                    var treeCleared = false;
                    // If the tree code box is enabled but empty while one of the four tree toggles
                    // is on, the toggles are switched off and the query is forced empty.
                    // treeCleared then stops the seiban check below from acting on the same call.
                    if (OwnerFrm.EditTree00.Enabled)
                    {
                        if (TextExtensions.isNull(OwnerFrm.EditTree00.Text))
                        {
                            if (OwnerFrm.BtnKousei00.Checked || OwnerFrm.ReverseButton.Checked || OwnerFrm.BtnKos00.Checked || OwnerFrm.BtnOyas00.Checked)
                            {
                                OwnerFrm.BtnKousei00.Checked = false;
                                OwnerFrm.ReverseButton.Checked = false;
                                OwnerFrm.BtnKos00.Checked = false;
                                OwnerFrm.BtnOyas00.Checked = false;
                                Init();
                                WhereStr = "where 1=2";
                                treeCleared = true;
                            }
                        }
                    }

                    if (!treeCleared && OwnerFrm.CmbSeiban00.Enabled)
                    {
                        if (TextExtensions.isNull(OwnerFrm.CmbSeiban00.Text))
                        {
                            if (OwnerFrm.BtnSeiban00.Checked || OwnerFrm.BtnPOrder00.Checked || OwnerFrm.BtnSOrder00.Checked)
                            {
                                OwnerFrm.BtnSeiban00.Checked = false;
                                OwnerFrm.BtnPOrder00.Checked = false;
                                OwnerFrm.BtnSOrder00.Checked = false;
                                // On DispForm an empty seiban falls back to the all button rather
                                // than to an empty result.
                                if (OwnerFrm == DispForm.Frm)
                                {
                                    BtnAll!.Checked = true;
                                }
                                else
                                {
                                    Init();
                                    WhereStr = "where 1=2";
                                }
                            }
                        }
                    }

                    // Only the first matching branch of this chain runs, so order matters. For
                    // example, on DispForm with BtnAll checked and BtnSeiban00 off,
                    // SetFamilySeibAll wins even when BtnSOrder00 is also checked.
                    if (OwnerFrm == DispForm.Frm && !OwnerFrm.BtnSeiban00.Checked && (BtnAll!.Checked || SiboriAri || FilterAri))
                    {
                        SetFamilySeibAll();
                        MargeWhere();
                    }
                    else if (OwnerFrm == ProjectEditForm.Instance && ProjectEditForm.Instance.BtnSeiban00.Checked && TextExtensions.In(this, ProjectEditForm.Instance.MainDh, ProjectEditForm.Instance.Proj2Dh, ProjectEditForm.Instance.Proj3Dh, ProjectEditForm.Instance.Proj4Dh) && TextExtensions.NotIn(OwnerFrm.ActiveDh.MainTblStr, TeikTbl))
                    {
                        // ProjectEditForm passes its EditJEda text as the third argument.
                        // TeikiTreeForm, in the next branch, passes "0" as the branch and
                        // EditEda00 as the third argument instead.
                        SetFamilyProje(OwnerFrm.CmbSeiban00.Text, OwnerFrm.EditEda00.Text, ProjectEditForm.Instance.EditJEda.Text);
                    }
                    else if (OwnerFrm == TeikiTreeForm.Current && TeikiTreeForm.Current.BtnSeiban00.Checked)
                    {
                        SetFamilyProje(OwnerFrm.CmbSeiban00.Text, "0", OwnerFrm.EditEda00.Text);
                    }
                    else if (OwnerFrm == TraceTreeForm.Instance && (TraceTreeForm.Instance.BtnKousei00.Checked || TraceTreeForm.Instance.ReverseButton.Checked))
                    {
                        // The trace form passes its reverse state as the first argument, while the
                        // purchase-order branch below always passes true.
                        SetFamilyPOrder(TraceTreeForm.Instance.ReverseButton.Checked, TraceTreeForm.Instance.EditTree00.Text, TraceTreeForm.Instance.EditEda.Text,
                            Messenger.ConvI(TraceTreeForm.Instance.EditBun.Text), TraceTreeForm.Instance.EditOyaCode.Text, 0);
                    }
                    else if (OwnerFrm.EditTree00.Enabled && (OwnerFrm.BtnKousei00.Checked || OwnerFrm.ReverseButton.Checked || OwnerFrm.BtnKos00.Checked || OwnerFrm.BtnOyas00.Checked))
                    {
                        SetFamily(OwnerFrm.EditTree00.Text, OwnerFrm.EditTreeBumo00.Text);
                    }
                    else if (OwnerFrm == AllocationTreeForm.Instance && this == AllocationTreeForm.Instance.SubDh && TextExtensions.isNotNull(OwnerFrm.CmbSeiban00.Text) ||
                        OwnerFrm.BtnSeiban00.Checked && TextExtensions.NotIn(OwnerFrm.ActiveDh.MainTblStr, TeikTbl) &&
                        !(OwnerFrm == ProjectEditForm.Instance && TextExtensions.In(this, ProjectEditForm.Instance.ProjNaviDh, ProjectEditForm.Instance.SubDh)))
                    {
                        // 入力システムの番号・位置ボタンが押されてた場合
                        if (OwnerFrm == SeibanTotalForm.Instance)
                        {
                            // SeibanTotalForm uses SetFamilySiyou; every other form matching this
                            // branch uses SetFamilySeib with an empty third argument.
                            SetFamilySiyou(OwnerFrm.CmbSeiban00.Text, OwnerFrm.EditEda00.Text);
                        }
                        else
                        {
                            SetFamilySeib(OwnerFrm.CmbSeiban00.Text, OwnerFrm.EditEda00.Text, "");
                        }
                    }
                    else if (OwnerFrm == DispForm.Frm && DispForm.Frm.PnlSeibanFukusuuSibori.Visible && DispForm.Frm.PnlSeibanFukusuuSibori.BtnDo.Checked && TextExtensions.isNotNull(WhereAddStr))
                    {
                        // WhereAddStr is handed to SetFamilySeib and then cleared, so it is not
                        // ANDed a second time by the where step further down.
                        SetFamilySeib("", "", WhereAddStr);
                        WhereAddStr = "";
                    }
                    else if (OwnerFrm.BtnSOrder00.Checked)
                    {
                        // 受注用
                        SetFamilySOrder(OwnerFrm.CmbSeiban00.Text, OwnerFrm.EditEda00.Text);
                    }
                    else if (OwnerFrm.BtnPOrder00.Checked)
                    {
                        // 発注用
                        int? bun = null;
                        // A branch number is passed only on CostLedgerForm, and only when its box
                        // has text; otherwise null is passed.
                        if (OwnerFrm == CostLedgerForm.Current && TextExtensions.isNotNull(OwnerFrm.EditBun00.Text))
                        {
                            bun = Messenger.ConvI(OwnerFrm.EditBun00.Text);
                        }

                        SetFamilyPOrder(true, OwnerFrm.CmbSeiban00.Text, OwnerFrm.EditEda00.Text, bun, "", 0);
                    }

                    if (OwnerFrm == AllocationTreeForm.Instance && this == AllocationTreeForm.Instance.SubDh && TextExtensions.isNotNull(OwnerFrm.CmbSeiban00.Text) ||
                        OwnerFrm.BtnKousei00.Checked || OwnerFrm.BtnSeiban00.Checked || OwnerFrm.BtnSOrder00.Checked || OwnerFrm.BtnPOrder00.Checked ||
                        OwnerFrm == TraceTreeForm.Instance && TraceTreeForm.Instance.ReverseButton.Checked)
                    {
                        // MargeWhere is called only when some family string was actually produced.
                        // If none of the listed conditions hold, Init runs instead.
                        if (TextExtensions.isNotNull(FamilyStr1) || TextExtensions.isNotNull(FamilyStr2) || TextExtensions.isNotNull(FamilyStr3))
                        {
                            MargeWhere();
                        }
                    }
                    else
                    {
                        Init();
                    }
                }
            }

            // 選択文を選び直したか
            if (TextExtensions.isNotNull(SelectWorkStr))
            {
                // The *WorkStr fields are one-shot overrides: each replaces its part for this call
                // only and is emptied once used.
                SelectStr = SelectWorkStr;
                SelectWorkStr = "";
            }

            // 逆展開だと必ず distinct を付ける
            if (OwnerFrm.ReverseButton.Checked && OwnerFrm != TraceTreeForm.Instance)
            {
                // The second replace undoes a doubled keyword. For example, "select distinct a"
                // first becomes "select distinct distinct a" and then returns to "select distinct
                // a".
                SelectStr = TextExtensions.ReplaceOnce(SelectStr, "select ", "select distinct ", true);
                SelectStr = TextExtensions.ReplaceOnce(SelectStr, "distinct distinct ", "distinct ", true);
            }

            // 検索 Where文を選び直したか
            if (TextExtensions.isNotNull(WhereWorkStr))
            {
                // A pending WhereWorkStr replaces the whole where part, and WhereAddStr is then
                // not applied in this call. AddWhereAnd returns only the text to append, which is
                // why it is used with +=.
                WhereStr = WhereWorkStr;
                WhereWorkStr = "";
            }
            else if (TextExtensions.isNotNull(WhereAddStr.Trim()))
            {
                WhereStr += AddWhereAnd(WhereStr, WhereAddStr);
            }
            
            // From文を選び直したか
            if (TextExtensions.isNotNull(FromWorkStr))
            {
                FromStr = FromWorkStr;
                FromWorkStr = "";
            }
            
            // 並べ替え文を選び直したか
            if (TextExtensions.isNotNull(OrderByWorkStr))
            {
                OrderByStr = OrderByWorkStr;
                OrderByWorkStr = "";
            }

            // グループ文を選び直したか
            string gb = GroupByOrgStr;
            if (TextExtensions.isNotNull(GroupByWorkStr))
            {
                gb = GroupByWorkStr;
                GroupByWorkStr = "";
            }

            // UnionActStr is reset from UnionOrgStr on every call, so changes PrepareSQL makes
            // through ref do not carry over to the next query.
            UnionActStr = UnionOrgStr;
            // The owner form can rewrite any of the five parts here, after the work overrides but
            // before the where memo and the family strings are added.
            OwnerFrm.PrepareSQL(this, ref SelectStr, ref FromStr, ref WhereStr, ref UnionActStr, ref OrderByStr);

            // A where memo with text, placed in another visible parent and taller than 3 pixels,
            // replaces the where part entirely, including whatever PrepareSQL produced.
            if (OwnerFrm is { Visible: true } && MemoWhere.Parent != this && MemoWhere.Parent.Visible && MemoWhere.Height > 3 && TextExtensions.isNotNull(MemoWhere.Text))
            {
                WhereStr = MemoWhere.Text;
            }
            // The keyword test is case-insensitive after trimming, so "A=1" becomes " where A=1"
            // while "WHERE A=1" is left as it is.
            if (TextExtensions.isNotNull(WhereStr.Trim()) && !WhereStr.Trim().ToUpper().StartsWith("WHERE"))
            {
                WhereStr = " where " + WhereStr;
            }

            // The *ActStr fields hold the statement that is actually executed; the plain
            // parameters are kept for the display text built later.
            WithActStr = FamilyStr1;
            FromActStr = FromStr + FamilyStr2;
            WhereActStr = WhereStr + AddWhereAnd(WhereStr, FamilyStr3);
            if ((OwnerFrm == AllocationTreeForm.Instance && this == AllocationTreeForm.Instance.SubDh && TextExtensions.isNotNull(OwnerFrm.CmbSeiban00.Text)) ||
                                            (TextExtensions.isNotNull(OwnerFrm.ActiveDh) && (this == OwnerFrm.ActiveDh || TextExtensions.In(OwnerFrm, ItemMasterForm2.Instance)) &&
                                             TextExtensions.NotIn(OwnerFrm.ActiveDh.MainTblStr, GnkLTbl, TimeTbl) &&
                                             !(OwnerFrm == ProjectEditForm.Instance && TextExtensions.In(this, ProjectEditForm.Instance.ProjNaviDh, ProjectEditForm.Instance.SubDh))))
            {
                // Tree-level columns are inserted into the select, group-by and order-by parts.
                // This happens for the allocation sub-control, or for the active control (or any
                // control on ItemMasterForm2) except when the main table is GnkLTbl or TimeTbl, or
                // on the project navigator and sub controls.
                SelectActStr = InsTree(SelectStr);
                GroupByActStr = InslvlGb(gb);
                OrderByActStr = Inslvl(OrderByStr);
            }
            else
            {
                SelectActStr = SelectStr;
                GroupByActStr = gb;
                OrderByActStr = OrderByStr;
            }

            // The row limit is skipped only when the where part, trimmed and lowercased, is
            // exactly "where 1=2"; any other text triggers it.
            if (WhereActStr.Trim().ToLower() != "where 1=2")
            {
                // The chart forms' "Data0" control uses BarNumOnChart; every other control uses
                // MaxDataCount. TableViewForm is exempt from both.
                if (ConfigSettings.MaxDataCount > 0 || OwnerFrm != null && TextExtensions.In(OwnerFrm, DailyStockForm.Instance, InventoryChartForm.Instance) && ConfigSettings.BarNumOnChart > 0 && Name == "Data0")
                {
                    if (TextExtensions.NotIn(OwnerFrm, TableViewForm.Frm))
                    {
                        string EveryDgtStr = "";
                        string WhereTrueずStr = "";
                        // Both lambdas capture EveryDgtStr and WhereTrueずStr by reference. They
                        // therefore use the values MakeTopStr writes below, as long as they are
                        // invoked after it. An empty string is returned unchanged.
                        Func<string, string> eirer = (s)
                            => s switch
                            {
                                "" => s,
                                _ => s.ReplaceOnce("select", "select" + EveryDgtStr, RegexOptions.IgnoreCase),
                            };
                        // Text starting with "where 1=2" has its first nine characters replaced by
                        // "where " plus the limit text. Otherwise the limit text is inserted right
                        // after the first "where", ignoring case.
                        Func<string, string> tTrueずRer = (s) =>
                        {
                            if (s == "") return s;
                            var ret = s switch
                            {
                                _ when s.ToLower().Trim().StartsWith("where 1=2") => "where " + WhereTrueずStr + s.Substring(9),
                                _ => s.ReplaceOnce("where", "where " + WhereTrueずStr, RegexOptions.IgnoreCase),
                            };
                            return ret;
                        };
                        //件数制限
                        if (OwnerFrm != null && TextExtensions.In(OwnerFrm, DailyStockForm.Instance, InventoryChartForm.Instance) && Name == "Data0")
                            Sql.SQL.MakeTopStr(ConfigSettings.BarNumOnChart, out EveryDgtStr, "", out WhereTrueずStr);
                        else
                            Sql.SQL.MakeTopStr(ConfigSettings.MaxDataCount, out EveryDgtStr, "", out WhereTrueずStr);
                        // The limit is applied to both the main select and the union part, so each
                        // half of a union is limited.
                        SelectActStr = eirer(SelectActStr);
                        UnionActStr = eirer(UnionActStr);
                        WhereActStr = tTrueずRer(WhereActStr);
                        UnionActStr = tTrueずRer(UnionActStr);
                    }
                }
            }

            // FamilyStr1 is placed before the select text, so it opens the executed statement.
            SelectActStr = FamilyStr1 + SelectActStr;
           
                // Parts are joined with blank lines; empty parts leave runs of blank lines that
                // are collapsed later.
                string a2 = SelectActStr + "\r\n\r\n" + FromActStr + "\r\n\r\n" + WhereActStr + "\r\n\r\n" + UnionActStr + "\r\n\r\n" + GroupByActStr + "\r\n\r\n"
                            + HavingOrgStr + "\r\n\r\n" + HavingWorkStr + "\r\n\r\n" + OrderByActStr;
               
                MemoSQL!.Text = a2;

            // Runs exactly the text placed in MemoSQL.
            ret = GetData(MemoSQL.Text, SetDef, isLocal);
            
            // Reaching MaxDataCount rows means the result may have been cut off by the limit, so
            // the user is warned along with the table and control names.
            if (ret && ConfigSettings.DoMsgMaxDataCount && ConfigSettings.MaxDataCount > 0 && Database.RecordCount >= ConfigSettings.MaxDataCount
                && TextExtensions.NotIn(OwnerFrm, TableViewForm.Frm))
            {
                Messenger.MsgS(MessageTranslator.TransMsg(39497)
                                              + "\r\n" + MessageTranslator.TransMsg(39498)
                + "\r\n\r\n" + MessageTranslator.TransMsg(39499) + ConfigSettings.MaxDataCount + MessageTranslator.TransMsg(39500) + MainTblStr + @" DhName=" + Name
                + "\r\n\r\n" + Messenger.MakeSetteiMsg(MessageTranslator.TransMsg(39501), AppStartup.Pipeline.DoMsgMaxDataCount, true, true));
            }

            // While the owner form is still in its Mada state, the frozen columns are left
            // unchanged. Otherwise the Kousei tree view freezes one extra column.
            if (!OwnerFrm.Mada)
            {
                if (OwnerFrm.BtnKousei00.Checked)
                {
                    ExtraFrozenCount = 1;
                }
                else
                {
                    ExtraFrozenCount = 0;
                }

                UpdateFrozenColumn();
            }
            // The family strings are cleared again so a later call cannot reuse them.
            FamilyStr1 = "";
            FamilyStr2 = "";
            FamilyStr3 = "";
            if (ConfigSettings.DevelopMode == false)
            {
                // Outside develop mode the memo ends up showing the parts before family strings,
                // tree columns and limits were added. In develop mode it keeps the statement that
                // was executed.
                a2 = SelectStr + "\r\n\r\n" + FromStr + "\r\n\r\n" + WhereStr + "\r\n\r\n" + UnionActStr + "\r\n\r\n" + GroupByOrgStr + "\r\n\r\n" + HavingOrgStr + "\r\n\r\n" + HavingWorkStr + "\r\n\r\n" + @OrderByStr;
            }
            /*
             * 空の行を消す
             */
            while (TextExtensions.Pos(a2, "\r\n\r\n\r\n") > 0)
            {
                // Collapses each run of blank lines down to a single one. For example, an empty
                // union part and an empty group-by part leave several consecutive blank lines,
                // which this loop reduces.
                a2 = a2.Replace("\r\n\r\n\r\n", "\r\n\r\n");
            }
            MemoSQL.Text = a2;

            // HavingWorkStr is also one-shot; it was used in the executed text above.
            HavingWorkStr = "";

            return ret;
        }

        /// <summary>
        /// すべてのデータを取得
        /// </summary>
        public void GetAllData()
        {
            // The all button is checked through the owner form before the search, so the search no
            // longer falls into the 1=2 default.
            if (OwnerFrm != null) OwnerFrm.MentBtnsChecked(BtnAll,true,false,this);
            
            GetSiboriData();
        }

        public void GetData()
        {
            // Reruns whatever text MemoSQL currently holds. The family, work-string and limit
            // steps of the builder are not reapplied.
            GetData(MemoSQL.Text, true, null);
        }

        /// <summary>
        /// Runs the finished SQL into Database, binds the grid to the new table, recalculates the
        /// computed columns and lets the owner form react through AfterGetData. Gives false when
        /// the query returns no rows.
        /// </summary>
        public bool GetData(string SQL, bool SetDef = true, bool? isLocal = null)
        {
            bool ret = Database.GetSQL(SQL, SetDef, isLocal);
            bSrc.DataSource = Database.Table;
            // Mono's grid makes its columns only when its own DataSource is set, not when the
            // binding source's changes, so a grid that generates its columns is bound again.
            if (Grid.AutoGenerateColumns) { Grid.DataSource = null; Grid.DataSource = bSrc; }
            // Computed columns are recalculated after binding and before AfterGetData, so the
            // owner form already sees their values.
            CallCalcFields(false);
            if (OwnerFrm != null) OwnerFrm.AfterGetData(this);
            return ret;
        }

        public void GetSiboriData(bool SetDef = true, bool? isLocal = null)
        {
            MemoSQL!.Clear();
            // The search panel condition is ANDed with the header and unentered-item conditions.
            // BetweenAnd joins two conditions with AND.
            string bWhere = SiboriWhereBun(SearchPanel, SearchPanel.BtnDo.Checked, SearchPanel.BtnAnd.Checked, "");
            bWhere = Sql.BetweenAnd(bWhere, HeaderWhereStr);
            bWhere = Sql.BetweenAnd(bWhere, MinyuuryokuWhereStr);
            string sl = SelectOrgStr;
            string fr = FromOrgStr;
            string wh = WhereOrgStr;
            string ob = OrderByOrgStr;
            // The base where from WhereOrgStr is merged in only when the filter does not already
            // contain the UDCode text.
            if (!bWhere.Contains(ConfigSettings.UDCode))
            {
                bWhere = MakeWhere(wh, true, bWhere);
            }

            if (UseBtnAll && BtnAll.Enabled && !BtnAll.Checked && !SiboriAri && !FilterAri && !DoSelect && TextExtensions.isNull(HeaderWhereStr) && LinkSQL == "" && TextExtensions.isNull(WhereAddStr) && TextExtensions.isNull(HavingOrgStr) && TextExtensions.isNull(HavingWorkStr) && !OwnerFrm.BtnKousei00.Checked && !OwnerFrm.ReverseButton.Checked && !OwnerFrm.BtnKos00.Checked && !OwnerFrm.BtnOyas00.Checked && !OwnerFrm.BtnUDCode.Checked && !OwnerFrm.BtnSeiban00.Checked && !OwnerFrm.BtnSOrder00.Checked && !OwnerFrm.BtnPOrder00.Checked)
            {
                // When the all button is in use but unchecked and no other filter source is
                // active, the query is forced empty, so nothing loads until the user asks for
                // data.
                bWhere = "1=2 ";
            }

            bWhere = Sql.PlusWhere(bWhere);
            GetData(sl, fr, bWhere, ob, SetDef, isLocal);
            // WhereBunStr and NowWhereStr record the filter passed in, not the final where that
            // GetData built from it.
            WhereBunStr = bWhere;
            NowWhereStr = WhereBunStr;
            DoSelect = false;
        }

        /// <summary>
        /// 絞込み検索を行います。
        /// </summary>
        /// <param name="AddOrderBy"></param>
        /// <param name="SetDef"></param>
        /// <param name="isLocal"></param>
        public void GetSiboriData(string AddWhere, string AddOrderBy = "", bool SetDef = true, bool? isLocal = null)
        {
            // WhereAddStr applies for this one call: a non-empty value also prevents the 1=2
            // default, and it is cleared once the search returns.
            WhereAddStr = AddWhere;

            // The original order-by is saved so a temporary AddOrderBy can be undone after the
            // search.
            string obTieKanFocu = OrderByOrgStr;
            if (TextExtensions.isNotNull(AddOrderBy))
            {
                OrderByOrgStr = AddOrderBy;
            }

            GetSiboriData(SetDef, isLocal);
            WhereAddStr = "";
            if (TextExtensions.isNotNull(AddOrderBy))
            {
                OrderByOrgStr = obTieKanFocu;
            }
        }

        public void GetNoRecord()
        {
            MemoSQL!.Clear();
            // Runs with an always-false where so the grid gets its columns but no rows. Work
            // overrides, PrepareSQL or the where memo can still replace that where.
            GetData(SelectOrgStr, FromOrgStr, " where 1=2", "");
            BtnAll!.Checked = false;
        }

        public object GetCurrentRc(object rc)
        {
            // Copies the current row into the fields of rc whose names match a column with a
            // non-null value. Decimal and Int32 fields go through ConvD and ConvI. When rc is a
            // boxed struct, SetValue changes the box, so the caller must use the returned object.
            Type? t = rc.GetType();
            MemberInfo[]? m = t.GetMembers();
            for (int fi = 0; fi < m.Length; fi++)
            {
                if (Database.FieldExist(m[fi].Name) && Database.Table.Rows[Database.CurrentIndex][m[fi].Name] is not DBNull)
                {
                    if (t.GetField(m[fi].Name).FieldType.ToString()== "System.Decimal")
                    {
                        t.GetField(m[fi].Name)?.SetValue(rc, Messenger.ConvD(Database.Table.Rows[Database.CurrentIndex][m[fi].Name]));
                    }
                    else if (t.GetField(m[fi].Name).FieldType.ToString() == "System.Int32")
                    {
                        t.GetField(m[fi].Name)?.SetValue(rc, Messenger.ConvI(Database.Table.Rows[Database.CurrentIndex][m[fi].Name]));
                    }
                    else
                    {
                        t.GetField(m[fi].Name).SetValue(rc, Database.Table.Rows[Database.CurrentIndex][m[fi].Name]);
                    }
                }
            }
            return rc;
        }
        
        public void SetMeisai(string fld, object val)
        {
            // An unknown field name is ignored; GetMeisai likewise returns "" for one.
            if (Dict.ContainsKey(fld))
            {
                Dict[fld]._StrVal = val.ToString();
            }
        }

        public string GetMeisai(string fld)
        {
            if (Dict.ContainsKey(fld))
            {
                return Dict[fld]._StrVal;
            }
            return "";
        }

        /// <summary>
        /// 明細コントロールの編集用クラスを返却
        /// </summary>
        /// <param name="fld">指定項目</param>
        /// <param name="DoErrMsg">エラーのとき、メッセージを表示するか</param>
        /// <returns></returns>
        public EditDbControl FindEditDb(string fld, bool DoErrMsg = true)
        {
            // Never returns null: when there is no detail panel, or the field is not found, a new
            // unattached EditDbControl is returned. The message is shown only when a panel exists
            // and DoErrMsg is true.
            EditDbControl ret = null;
            if (MeisaiPanel != null)
            {
                if (Dict.ContainsKey(fld))
                {
                    ret = Dict[fld];
                }
                else
                {
                    ret = null;
                    if (DoErrMsg) Messenger.MsgS(fld + MessageTranslator.TransMsg(38730) + "\r\n" + MessageTranslator.TransMsg(38731));
                }
            }
            if (ret==null) ret = new EditDbControl();
            return ret;
        }

        public void ResetDhComp(DataHouseControl dh)
        {
            // Makes this control share dh's binding source and database. The grid stays this
            // control's own but is bound to dh's data.
            this.bSrc = dh.bSrc;
            Grid.DataSource = dh.bSrc;
            Navigator.BindingSource = dh.bSrc;
            this.Database = dh.Database;
            this.Database.Table = dh.Database.Table;

            // Each owned control is hidden before its reference is replaced; hiding it after the
            // assignment would hide dh's shared control instead.
            Navigator.Visible = false;
            Navigator = dh.Navigator;
            this.BtnNavVisible = dh.BtnNavVisible;
            this.nvAdd = dh.nvAdd;
            this.nvDel = dh.nvDel;
            this.nvCopy = dh.nvCopy;
            this.nvPut = dh.nvPut;
            this.nvCancel = dh.nvCancel;

            SearchStrip.Visible = false;
            this.SearchStrip = dh.SearchStrip;
            BarSort.Visible = false;
            this.BarSort = dh.BarSort;
            this.CmbSort = dh.CmbSort;

            this.BtnSibori = dh.BtnSibori;
            this.BtnQuick = dh.BtnQuick;
            this.EditField = dh.EditField;
            this.EditVal = dh.EditVal;
            this.ComboOpe = dh.ComboOpe;
            this.BtnNot = dh.BtnNot;
            this.Sepl = dh.Sepl;
            this.BtnDo = dh.BtnDo;

            SearchPanel.Visible = false;
            this.SearchPanel = dh.SearchPanel;
            string s = dh.SearchPanel._HeaderText;
            int ix = TextExtensions.Pos(s, "(");
            // The shared search panel's header keeps the text before its first "(" and gets dh's
            // form title in parentheses appended.
            dh.SearchPanel._HeaderText = TextExtensions.Substr(s, 0, ix) + "(" + dh.FrmTitleStr + ")";

            MemoSQL.Visible = false;
            this.MemoSQL = dh.MemoSQL;
            MemoWhere.Visible = false;
            this.MemoWhere = dh.MemoWhere;

            // Flags are shared with dh as well, so flag state set through either control is seen
            // by both.
            Flags = dh.Flags;

            this.BtnAll.Visible = false;
            this.BtnAll = dh.BtnAll;

            this.BarUser.Visible = false;
            this.BarUser = dh.BarUser;
            BtnUser1.Visible = false;
            this.BtnUser1 = dh.BtnUser1;
            BtnUser2.Visible = false;
            this.BtnUser2 = dh.BtnUser2;
            BtnUser3.Visible = false;
            this.BtnUser3 = dh.BtnUser3;
            BtnUser4.Visible = false;
            this.BtnUser4 = dh.BtnUser4;
            BtnUser5.Visible = false;
            this.BtnUser5 = dh.BtnUser5;
            BtnUser6.Visible = false;
            this.BtnUser6 = dh.BtnUser6;
            BtnUser7.Visible = false;
            this.BtnUser7 = dh.BtnUser7;
            BtnUser8.Visible = false;
            this.BtnUser8 = dh.BtnUser8;
            BtnUser9.Visible = false;
            this.BtnUser9 = dh.BtnUser9;

            BtnUser10.Visible = false;
            this.BtnUser10 = dh.BtnUser10;
            BtnUser11.Visible = false;
            this.BtnUser11 = dh.BtnUser11;
            BtnUser12.Visible = false;
            this.BtnUser12 = dh.BtnUser12;
            BtnUser13.Visible = false;
            this.BtnUser13 = dh.BtnUser13;
            BtnUser14.Visible = false;
            this.BtnUser14 = dh.BtnUser14;
            BtnUser15.Visible = false;
            this.BtnUser15 = dh.BtnUser15;
            BtnUser16.Visible = false;
            this.BtnUser16 = dh.BtnUser16;
            BtnUser17.Visible = false;
            this.BtnUser17 = dh.BtnUser17;
            BtnUser18.Visible = false;
            this.BtnUser18 = dh.BtnUser18;
            BtnUser19.Visible = false;
            this.BtnUser19 = dh.BtnUser19;
            BtnUser20.Visible = false;
            this.BtnUser20 = dh.BtnUser20;

            BarDesName.Visible = false;
            this.BarDesName = dh.BarDesName;
            BtnDesKansei.Visible = false;
            this.BtnDesKansei = dh.BtnDesKansei;
            BtnDesKout.Visible = false;
            this.BtnDesKout = dh.BtnDesKout;
            BtnDesShousai.Visible = false;
            this.BtnDesShousai = dh.BtnDesShousai;
            BtnDesHatu.Visible = false;
            this.BtnDesHatu = dh.BtnDesHatu;
            BtnDesGai.Visible = false;
            this.BtnDesGai = dh.BtnDesGai;
            BtnDesShikyu.Visible = false;
            this.BtnDesShikyu = dh.BtnDesShikyu;
        }
    }
}

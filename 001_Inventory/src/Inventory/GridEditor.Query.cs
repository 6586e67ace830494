using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// Reading the panel's data, cancelling an edit, and the parts of its query: the select
    /// expression of a field and the search conditions.
    /// </summary>
    public partial class GridEditor : UserControl
    {
        /// <summary>
        /// すべてのデータを取得: runs the panel's stored query and shows the result in the grid.
        /// Without a select or from part nothing is read.
        /// </summary>
        public void GetAllData()
        {
            if (TextExtensions.isNull(SelectOrgStr) || TextExtensions.isNull(FromOrgStr)) return;
            string where = WhereOrgStr ?? "";
            if (TextExtensions.isNotNull(where.Trim()) && !where.Trim().ToUpper().StartsWith("WHERE"))
            {
                where = " where " + where;
            }
            OrderByActStr = OrderByOrgStr;
            Db.GetSQL(SelectOrgStr + "\r\n" + FromOrgStr + "\r\n" + where + "\r\n" + OrderByActStr, true);
            grid.DataSource = Db.Table;
            if (OwnerFrm != null) OwnerFrm.AfterGetData(this);
        }

        /// <summary>
        /// 編集の取消: drops the pending edit of the grid and every unsaved change of the table,
        /// and clears the errors gathered for it.
        /// </summary>
        public void On_nvCancel_Click(object sender, EventArgs e)
        {
            grid.CancelEdit();
            AppGlobals.Err.Clear();
            AppGlobals.Log.Clear();
            Db.Err_Have = false;
            // The current row is rejected first, then the whole table, which removes added rows
            // and restores modified ones.
            if (Db.Table.Rows.Count > 0)
            {
                Db.Table.Rows[Db.CurrentIndex].RejectChanges();
            }
            Db.Table.RejectChanges();
        }

        /// <summary>
        /// The expression that gives field fld in the panel's select part, with its table alias
        /// (e.g. "s.CODE"); with delAs an "as" name after it is dropped. A field of the main table
        /// that the select does not name gets Betumei before it. Any other field that the select
        /// does not name, or whose expression is a literal, gives "&lt;ERR&gt;" and a message.
        /// </summary>
        public List<string> SetBetumei(string fld, bool delAs = true, bool UseSort = false)
        {
            WhereClauseParser ctx = new WhereClauseParser();
            ctx.owner = this;
            ctx.whereText = fld;
            ctx.isDistinct = false;
            ctx.fields = new List<string>();
            if (TextExtensions.isNull(SelectOrgStr))
            {
                ctx.fields.Add(fld);
                return ctx.fields;
            }
            ctx.sql = SelectOrgStr.Remove(TextExtensions.Pos(SelectOrgStr.ToLower(), "select", false), "select".Length).Trim();

            TxTable mainTbl = TextExtensions.isNotNull(Db.tName) ? AppGlobals.Teigi.GetTable(Db.tName) : null;
            bool mainField = mainTbl != null && mainTbl.GetFieldNameList.Contains(fld);
            string Betu = mainField ? Betumei + fld : "";
            int p0 = ctx.FindLastField(fld);
            if (p0 < 0 && !mainField)
            {
                string str0 = MessageTranslator.TransMsg(35991);
                if (OwnerFrm.DPnlSort.Visible)
                {
                    str0 = MessageTranslator.TransMsg(38556);
                }
                Betu = "<ERR>";
                mmj.MsgS(MessageTranslator.TransMsg(35990) + "\r\n" + str0 + "\r\n" + MessageTranslator.TransMsg(7847) + "=" + fld);
            }
            else if (p0 >= 0)
            {
                Betu = (ctx.ExtractField(p0, !mainField) + fld).Trim();
                if (delAs)
                {
                    // Inside a cast the first " as " belongs to the cast, so only a later one
                    // starts the name.
                    string head = "";
                    if (TextExtensions.Pos(Betu.ToLower(), "cast", false) >= 0)
                    {
                        head = mmj.CutStr(" as ", ref Betu, false) + " as ";
                    }
                    Betu = head + Betu.Replace(" as ", "#as#");
                    int asPos = TextExtensions.Pos(Betu.ToLower(), "#as#", false);
                    if (asPos >= 0)
                    {
                        Betu = TextExtensions.Substr(Betu, 0, asPos);
                    }
                }
                if (TextExtensions.Pos(Betu.ToLower(), "case", false) < 0)
                {
                    Betu = ctx.CheckValue(Betu);
                }
            }
            ctx.fields.Add(Betu);
            return ctx.fields;
        }

        /// <summary>
        /// Adds the condition on field FLD (a grid caption or a field name) to WhereStr, joined
        /// with "and" when _and is set, else with "or". OpeStr is one of the operators of
        /// MakeOpeStr: " Like " matches the start of the text, " Like %" any part of it. Betu, when
        /// given, is put before the field instead of its select expression. ok turns false when
        /// the field is not in the data; the field box of bar, if given, then shows ErrColor.
        /// </summary>
        public void MakeSQLAut(ToolStrip bar, ref string WhereStr, bool _and, string Betu, string FLD, string Val, string OpeStr, string NotStr, ref bool ok, bool SW)
        {
            // 絞込みの抽出項目が指定されていない場合、絞込みを行なわない。
            if (FLD == "")
            {
                ok = true;
                return;
            }
            ToolStripItem EditFieldItem = bar == null ? null : bar.Items["EditField"];
            ToolStripItem ComboOpeItem = bar == null ? null : bar.Items["ComboOpe"];

            string FldName = GetFieldFromGrid(FLD);
            string koumoku = Betu == "" ? SetBetumei(FldName, true, false)[0] : Betu + FldName;
            AppGlobals.TFieldType fTp = Db.Table.Columns.Contains(FldName) ? LL.GetFieldType(Db.Table.Columns[FldName]) : AppGlobals.TFieldType.ftUnknown;
            ok = koumoku != "<ERR>" && fTp != AppGlobals.TFieldType.ftUnknown;
            if (EditFieldItem != null) EditFieldItem.BackColor = ok ? System.Drawing.SystemColors.Window : AppGlobals.ErrColor;
            if (!ok) return;

            if (TextExtensions.isNull(OpeStr))
            {
                //演算子がない場合
                if (ComboOpeItem != null) ComboOpeItem.BackColor = AppGlobals.ErrColor;
                if (SW) mmj.MsgS(MessageTranslator.TransMsg(30031));
                return;
            }
            if (ComboOpeItem != null) ComboOpeItem.BackColor = System.Drawing.SystemColors.Window;

            bool like = OpeStr.Trim().ToLower().StartsWith("like");
            TxTable mainTbl = TextExtensions.isNotNull(Db.tName) ? AppGlobals.Teigi.GetTable(Db.tName) : null;
            if (!like && mainTbl != null && TextExtensions.In(mainTbl.GetField(FldName).Tp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate))
            {
                Val = mmj.SetDateFormat(Val);
            }

            string tmpWhere;
            switch (fTp)
            {
                case AppGlobals.TFieldType.ftDecimal:
                case AppGlobals.TFieldType.ftInteger:
                case AppGlobals.TFieldType.ftAutoInc:
                case AppGlobals.TFieldType.ftDouble:
                    decimal num;
                    if (!decimal.TryParse(Val, out num))
                    {
                        AppGlobals.Err.Exit(MessageTranslator.TransMsg(30032));
                    }
                    // A text match on a number compares the number itself.
                    tmpWhere = NotStr + koumoku + (like ? " = " : OpeStr) + num.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                default:
                    if (like)
                    {
                        string pattern = (OpeStr.EndsWith("%") ? "%" : "") + Val + "%";
                        tmpWhere = koumoku + NotStr + " like " + LL.MojiIns(pattern);
                    }
                    else
                    {
                        tmpWhere = NotStr + koumoku + OpeStr + LL.MojiIns(Val);
                    }
                    break;
            }
            tmpWhere = "(" + tmpWhere + ")";

            if (TextExtensions.isNotNull(WhereStr))
            {
                WhereStr = WhereStr + (_and ? " and " : " or ") + tmpWhere;
            }
            else
            {
                WhereStr = tmpWhere;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// The data panel of a screen: its grid, the record reader behind it, the parts of its query
    /// and the search bar above the grid.
    /// </summary>
    public partial class GridEditor : UserControl
    {
        #region 部品
        /// <summary>一覧の表</summary>
        public ItemGrid grid;
        /// <summary>表のデータ</summary>
        public DataRowEditor Db;
        /// <summary>この表を持つ画面</summary>
        public TemplatePage OwnerFrm;
        /// <summary>明細を共有する相方の表</summary>
        public GridEditor AlterDh;

        /// <summary>絞込みの項目名</summary>
        public TToolStripTextBoxLib EditField;
        /// <summary>絞込みの値</summary>
        public ValueEditBox EditVal;
        /// <summary>絞込み実行</summary>
        public MacroButton BtnDo;

        /// <summary>ユーザー絞込みボタンのバー</summary>
        public SingleButtonToolBar BarUser;
        /// <summary>伝票名称の絞込みボタンのバー</summary>
        public SingleButtonToolBar BarDesName;
        public MacroButton BtnDesKansei;
        public MacroButton BtnDesKout;
        public MacroButton BtnDesGai;
        public MacroButton BtnDesHatu;
        public MacroButton BtnDesShikyu;

        /// <summary>ダブルクリック待ちの時計</summary>
        private Timer mmo;
        /// <summary>ダブルクリックされたセル</summary>
        private DataGridViewCell mmp;

        public AppUtilities mmj = AppGlobals.UL;
        public AppSettings mml = AppGlobals.NN;
        #endregion

        #region 問合せ
        public string TabTitleStr;
        public string MainTblStr;
        /// <summary>主テーブルの別名（"s." など）</summary>
        public string Betumei;
        public string SelectOrgStr;
        public string FromOrgStr;
        public string WhereOrgStr;
        public string OrderByOrgStr;
        public string SelectWorkStr = "";
        public string FromWorkStr = "";
        public string WhereWorkStr = "";
        public string GroupByWorkStr = "";
        public string OrderByWorkStr = "";
        public string OrderByActStr;
        /// <summary>固定列の数</summary>
        public int FixCol = 1;
        public bool SkipValidateFlg;

        /// <summary>権限で読取専用の列</summary>
        public List<string> BaseReadOnlyList = new List<string>();
        /// <summary>画面が読取専用にした列</summary>
        public List<string> ColumnsReadOnlyList = new List<string>();
        #endregion

        #region 関数
        public string MakeOpeStr(string str)
        {
            string ret = "";
            if (str == AppGlobals.cEQStr || str == "=" || str == AppGlobals.cEQ)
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

        /// <summary>
        /// The data field of the column whose header is Ttl, looked up first in this grid and then
        /// in the grids that share details with it. A header found nowhere is returned as given.
        /// </summary>
        public string GetFieldFromGrid(string Ttl)
        {
            if (OwnerFrm == null || grid == null)
            {
                return "";
            }

            // 今開いているフォームで探す
            for (int i = 0; i < grid.ColumnCount; i++)
            {
                if (grid.Columns[i].HeaderText == Ttl)
                {
                    return grid.Columns[i].DataPropertyName;
                }
            }

            // 他のタブで探す。
            foreach (GridEditor dh in OwnerFrm.DhList)
            {
                if (dh != this)
                {
                    if ((AlterDh != null && (dh == AlterDh || dh.AlterDh == AlterDh)) || (AlterDh == null && dh.AlterDh == this))
                    {
                        for (int i = 0; i < dh.grid.ColumnCount; i++)
                        {
                            if (dh.grid.Columns[i].HeaderText == Ttl)
                            {
                                return dh.grid.Columns[i].DataPropertyName;
                            }
                        }
                    }
                }
            }

            return Ttl;
        }

        public bool IsReadOnlyColumn(string dColumnName)
        {
            // The four name columns of the project table on an editable screen are read-only
            // unless the project lookup gives 2 or 3.
            if (this.MainTblStr == AppGlobals.ProjTbl && this.OwnerFrm.ThisReadOnly == false && TextExtensions.In(dColumnName, "NAME", "HIMOKU", "TANI", "BUNRM"))
            {
                return TextExtensions.NotIn(this.LL.GetProjOnlyWithNewCode(Db.Code), 2, 3);
            }
            return this.BaseReadOnlyList.Contains(dColumnName) || this.ColumnsReadOnlyList.Contains(dColumnName);
        }

        /// <summary>
        /// 選択されている行の一覧を取得する
        /// </summary>
        public List<int> SelectedList(int Zero1 = 0, bool shoujyunn = false, string fld = "")
        {
            return grid.SelectedList(Zero1, shoujyunn, fld);
        }
        #endregion
    }
}

namespace Inventory
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using AlneNix;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The parts of a template screen that its screens share: the data panels, the records they
    /// show, the binding of the editors and the panels and tabs of the layout.
    /// </summary>
    public partial class TemplatePage : DockContent
    {
        #region 共有
        /// <summary>画面の入力欄が結び付く先</summary>
        public BindingSource BSS = new BindingSource();
        public AlneNix.ScreenLayoutOptions FrmCnt;
        public ErrorHandler Err = AppGlobals.Err;
        public FormHelpers ULF = StaticLoader.MainLibrary;
        /// <summary>画面のライブラリ部</summary>
        public SharedServices Lib;
        public FuncItem ThisFunc;
        public bool ThisReadOnly = false;
        #endregion

        #region データ
        public GridEditor MainDh;
        public GridEditor SubDh;
        public GridEditor ActiveDh = null;
        public List<GridEditor> DhList = new List<GridEditor>();
        public DataRowEditor ActiveData;
        public DataRowEditor MainData;
        public DataRowEditor SubData;
        #endregion

        #region 画面の部品
        public SplitPanelControl PnlSQL;
        public Label LabelTrans0;
        public Label LabelTrans1;
        public Panel BasePnlLeft;
        public Panel BasePnlRight;
        public Panel PnlHeader;
        protected Panel SplitBase;
        public TabControl TabCntMain;
        public TabPage TabMain;
        public TabPage TabSub;
        public SplitPanelControl PnlBaseSub;
        public FilterToolStrip BarTitle;
        public SingleButtonToolBar BarMultiSelect;
        public MacroButton BtnTitle00;
        public MacroButton BtnLRRight;
        protected SettingCheckBox CBxDelete;
        public PlainButton BtnDoHenkan00;
        public TTextBoxLib EditKoumoku00;
        public LabeledEditControl ECValue;
        /// <summary>並び替えの対象のバー</summary>
        public ToolStrip btw;
        /// <summary>明細ナビのバー</summary>
        public SingleButtonToolBar BarNaviPnl;
        /// <summary>明細ナビの枠</summary>
        protected Panel PnlNaviMeisai;
        #endregion

        /// <summary>
        /// The detail navigation shows while its bar button is on and its panel is taller than
        /// MiniHeigth.
        /// </summary>
        public bool PnlNaviMeisaiIsVisible(int MiniHeigth = 10)
        {
            return BarNaviPnl.BtnV.Checked && PnlNaviMeisai.Height > MiniHeigth;
        }

        #region 各画面で上書きする処理
        /// <summary>
        /// A hook for each screen's own setup; the base version does nothing.
        /// </summary>
        public virtual void Each_Load(object sender, EventArgs e)
        {
        }

        public virtual void On_DebBtn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A hook run after a data panel has read its data; the base version does nothing.
        /// </summary>
        public virtual void AfterGetData(GridEditor Dh) { }

        /// <summary>
        /// 登録: the base version closes the movable panels left open, except the batch panel
        /// and panels whose name ends in "_sp".
        /// </summary>
        public virtual void On_BtnTouroku_Click(object sender, EventArgs e)
        {
            foreach (Control c in Controls)
            {
                if (c is DockablePanel && c != DPnlIkkatu && !c.Name.EndsWith("_sp"))
                {
                    ((DockablePanel)c).Switch(false);
                }
            }
        }

        /// <summary>
        /// 再表示: reads the active data panel again, keeping its grid's sort.
        /// </summary>
        public virtual void SaiHyouji(int i = 0)
        {
            try
            {
                if (!Visible || ActiveDh == null) return;
                // The sort is taken before the reload, which replaces the grid's rows.
                string sortedName = ActiveDh.grid.SortedColumn == null ? null : ActiveDh.grid.SortedColumn.Name;
                SortOrder order = ActiveDh.grid.SortOrder;
                ActiveDh.GetAllData();
                if (sortedName != null && order != SortOrder.None && ActiveDh.grid.Columns.Contains(sortedName))
                {
                    ActiveDh.grid.Sort(ActiveDh.grid.Columns[sortedName], order == SortOrder.Ascending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending);
                }
            }
            catch (Exception Exc)
            {
                Err.Show(MessageTranslator.TransMsg(42334), Exc);
            }
        }
        #endregion

        /// <summary>
        /// The data field of the column whose header is srval, as GetFieldFromGrid gives it. When
        /// no column has that header, the paired caption is tried: vendor (13968) and its name
        /// (1741) stand in for each other and then fall back to department (1916) and its name
        /// (44142); department and its name stand in for each other. srval ends as the caption
        /// tried last; an empty srval gives "".
        /// </summary>
        public string af(GridEditor Dh, ref string srval)
        {
            string s = srval;
            if (srval == "")
                return "";

            string fTxt = Dh.GetFieldFromGrid(srval);
            if (fTxt == srval)
            {
                if (srval == MessageTranslator.TransMsg(13968) || srval == MessageTranslator.TransMsg(1741))
                {
                    srval = s == MessageTranslator.TransMsg(13968) ? MessageTranslator.TransMsg(1741) : MessageTranslator.TransMsg(13968);
                    fTxt = Dh.GetFieldFromGrid(srval);
                    if (fTxt == srval)
                    {
                        srval = MessageTranslator.TransMsg(1916);
                        fTxt = Dh.GetFieldFromGrid(srval);
                    }
                    if (fTxt == srval)
                    {
                        srval = MessageTranslator.TransMsg(44142);
                        fTxt = Dh.GetFieldFromGrid(srval);
                    }
                }
                else if (srval == MessageTranslator.TransMsg(1916) || srval == MessageTranslator.TransMsg(44142))
                {
                    srval = srval == MessageTranslator.TransMsg(1916) ? MessageTranslator.TransMsg(44142) : MessageTranslator.TransMsg(1916);
                    fTxt = Dh.GetFieldFromGrid(srval);
                }
            }
            return fTxt;
        }

        #region カーソル
        public void MouseHG()
        {
            ULF.MouseHG(this);
        }

        public void MouseDef()
        {
            ULF.MouseDef(this);
        }
        #endregion
    }
}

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
        #endregion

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

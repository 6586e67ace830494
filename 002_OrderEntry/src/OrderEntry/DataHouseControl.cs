/*
 * Declares part of a WinForms UserControl that edits records through a BindingSource. It defines
 * custom events for update checks, commits, deletes, filter building and scrolling, and each event
 * is raised through a matching Call method. It also holds configuration strings, the DataRowEditor
 * objects, and the designer-created navigator, search and user-button controls. Each Call method
 * invokes its event only when a handler is attached, so raising an event with no subscribers does
 * nothing. Handlers pass decisions back through ref parameters, such as a cancel flag or an update
 * mode, which the caller reads after the call returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// DatasourceにBindingSourceを使用したデータベースコントロールクラス
    /// </summary>
    public partial class DataHouseControl : UserControl
    {
        /// <summary>
        /// The update mode is passed by ref, so a handler can change it for the caller. With
        /// several subscribers, they run in turn on the same variable, so each handler sees the
        /// value the previous one left.
        /// </summary>
        public delegate void UpdateCheckEvent(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode);
        public event UpdateCheckEvent CheckUpdateRecord;
        /// <summary>
        /// With no handler attached, koushinMode comes back exactly as it was passed in.
        /// </summary>
        protected void CallUpdateCheck(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
        {
            if (this.CheckUpdateRecord != null)
            {
                this.CheckUpdateRecord(Dh, NewRecord, ref koushinMode);
            }
        }
        /// <summary>
        /// Cancel is a ref flag that lets a handler veto the step that follows the update. Its
        /// starting value is whatever the caller passed in.
        /// </summary>
        public delegate void AfterUpdateEvent(DataHouseControl Dh, bool NewRecord, ref bool Cancel);
        public event AfterUpdateEvent AfterUpdate;
        protected void CallAfterUpdate(DataHouseControl Dh, bool NewRecord, ref bool Cancel)
        {
            if (this.AfterUpdate != null)
            {
                this.AfterUpdate(Dh, NewRecord, ref Cancel);
            }
        }
        /// <summary>
        /// The delete check follows the same pattern as the update check: a handler sets Cancel to
        /// stop the deletion.
        /// </summary>
        public delegate void DeleteCheckEvent(DataHouseControl Dh, ref bool Cancel);
        public event DeleteCheckEvent CheckDeleteRecord;
        protected void CallDeleteCheck(DataHouseControl Dh, ref bool Cancel)
        {
            if (this.CheckDeleteRecord != null)
            {
                this.CheckDeleteRecord(Dh, ref Cancel);
            }
        }
        /// <summary>
        /// Raised before a commit with the new-record flag. Handlers can set Cancel to stop the
        /// commit.
        /// </summary>
        public delegate void BeforeCommitEvent(DataHouseControl Dh, bool NewRecord, ref bool Cancel);
        public event BeforeCommitEvent BeforeCommit;
        protected void CallBeforeCommit(DataHouseControl Dh, bool NewRecord, ref bool Cancel)
        {
            if (this.BeforeCommit != null)
            {
                this.BeforeCommit(Dh, NewRecord, ref Cancel);
            }
        }
        /// <summary>
        /// Has no ref parameter, so this event only notifies handlers and cannot affect the caller.
        /// </summary>
        public delegate void AfterCommitEvent(DataHouseControl Dh, bool NewRecord);
        public event AfterCommitEvent AfterCommit;
        protected void CallAfterCommit(DataHouseControl Dh, bool NewRecord)
        {
            if (this.AfterCommit != null)
            {
                this.AfterCommit(Dh, NewRecord);
            }
        }
        /// <summary>
        /// Unlike the other events, this one passes a DataRowEditor rather than the control itself.
        /// </summary>
        public delegate void AfterDeleteEvent(DataRowEditor DelDb, ref bool Cancel);
        public event AfterDeleteEvent AfterDelete;
        protected void CallAfterDelete(DataRowEditor DelDb, ref bool Cancel)
        {
            if (this.AfterDelete != null)
            {
                this.AfterDelete(DelDb, ref Cancel);
            }
        }

        public delegate string MakeFilterEvent(DataHouseControl Dh);
        public event MakeFilterEvent MakeFilter;
        /// <summary>
        /// The handler always receives this control itself, whatever value is passed as Dh.
        /// </summary>
        protected string CallMakeFilter(DataHouseControl Dh)
        {
            // The empty string is the result when no handler is attached. With several handlers, a
            // multicast delegate returns only the last handler's string.
            string left = "";
            if (this.MakeFilter != null)
            {
                left = this.MakeFilter(this);
            }
            return left;
        }

        public delegate void AfterScrollEvent(DataHouseControl Dh, DataGridViewCellEventArgs e);
        public event AfterScrollEvent On_AfterScroll;

        /// <summary>
        /// Public, unlike most other Call methods. It fires only when a handler exists, StartEvent
        /// is true and Database reports an existing record, so scrolling an empty set raises
        /// nothing.
        /// </summary>
        public void CallAfterScroll(DataHouseControl Dh,DataGridViewCellEventArgs e)
        {
            if (On_AfterScroll != null && StartEvent && Database.ExistRecord)
            {
                On_AfterScroll(Dh,e);
            }
        }
        public event MeisaiFocusEvent On_MeisaiFocus;
        public event SetRequiredColorEvent On_SetRequiredColor;
        /// <summary>
        /// 新規の時に呼ばれるイベント
        /// </summary>
        public event OnNewRecordEvent On_NewRecord;
        /// <summary>
        /// 計算フィールドを計算するイベント。
        /// </summary>
        public event CalcFieldEvent On_CalcFields;

        /// <summary>
        /// Private flag and stored handler delegates, kept apart from the public events declared
        /// above.
        /// </summary>
        private bool calcSuspended;
        private CellDoubleClickEvent cellDoubleClickHandler;
        private BeforeCancelEditEvent beforeCancelEditHandler;
        private BtnAllClickEvent btnAllClickHandler;
        private BtnDesNameClickEvent btnDesNameClickHandler;

        /// <summary>
        /// このコントロールのデータベースオブジェクト。
        /// </summary>
        public DataRowEditor Database;
        /// <summary>
        /// Separate DataRowEditor instances alongside Database. DelDb has the same type as the
        /// AfterDelete event's parameter.
        /// </summary>
        public DataRowEditor AddDb;
        public DataRowEditor DelDb;
        public String FrmTitleStr;
        public String TabTitleStr;

        /// <summary>
        /// 初期フィールド名
        /// </summary>
        public String GrdFieldStr;
        /// <summary>
        /// 初期見出し
        /// </summary>
        public String GrdCaptnStr;
        /// <summary>
        /// 初期フィールド幅
        /// </summary>
        public String GrdWidthStr;
        /// <summary>
        /// 初期プルダウン
        /// </summary>
        public String GrdPullDownStr;
        /// <summary>
        /// グリッドの初期SELECT文
        /// </summary>
        public String UserSQLStr;
        /// <summary>
        /// TAB順
        /// </summary>
        public String TabOrderStr;
        /// <summary>
        /// フィールド入力長
        /// </summary>
        public String EditSizeStr;
        /// <summary>
        /// リードオンリー項目
        /// </summary>
        public String ReadOnlyStr;
        /// <summary>
        /// Strings named after SQL clauses (SELECT, FROM, WHERE, GROUP BY, ORDER BY). They stay
        /// null until some code assigns them.
        /// </summary>
        public String SelectOrgStr;
        public String FromOrgStr;
        public String WhereOrgStr;
        public String GroupByOrgStr;
        public String OrderByOrgStr;
        public String Betumei;
        public String KeyField;
        public String MainTblStr;
        public String FrmName;
        public String SelectStrMain;
        public String AllWhereStr;
        public String UserWhereStr;
        public String DropDownStr;
        public String ZokuseiStr;
        public String RequiredFieldStr;
        /// <summary>
        /// Private editor geometry values, which start at zero as class fields.
        /// </summary>
        private int EditWidth;
        private int EditHeight;
        private int EditLeft;
        public DataHouseControl AlterDh;
        public AppGlobals.KoushinResult result;
        public int gNum, tBxCount;
        private int ExtraFrozenCount;

        /// <summary>
        /// Maps string keys to EditDbControl instances. The default comparer is ordinal and
        /// case-sensitive, so "A" and "a" are separate keys, and adding a duplicate key throws.
        /// </summary>
        public Dictionary<string, EditDbControl> Dict;

        public bool SiboriAri;

        public bool DoSelect;
        public bool FilterAri;
        public bool IsMailTempDh;
        public Panel MeisaiPanel, GridPanel;
        public SplitPanelControl PnlBase;
        public bool UseBtnAll;
        public bool _ReadOnlyGrid;
        public bool _ReadOnlyMei;
        public bool ForceCellFormatingFlg;
        public bool isLocal;

        /// <summary>
        /// All these flags are declared in one statement and start false. SkipDhEditValTextChanged
        /// is declared among them, though its name does not follow the Org...Checked pattern.
        /// </summary>
        public bool OrgBtnAllChecked, OrgDhBthDoChecked, OrgSpBtnDoChecked,
        OrgBtnUser1Checked, OrgBtnUser2Checked, OrgBtnUser3Checked, OrgBtnUser4Checked, OrgBtnUser5Checked, OrgBtnUser6Checked, OrgBtnUser7Checked, OrgBtnUser8Checked, OrgBtnUser9Checked,
        OrgBtnUser10Checked, OrgBtnUser11Checked, OrgBtnUser12Checked, OrgBtnUser13Checked, OrgBtnUser14Checked, OrgBtnUser15Checked, OrgBtnUser16Checked, OrgBtnUser17Checked, OrgBtnUser18Checked, OrgBtnUser19Checked, OrgBtnUser20Checked,
        OrgBarUserBtnVChecked,
        OrgBtnKouseiChecked, OrgBtnKosChecked, OrgBtnGyakuChecked, OrgBtnOyasChecked, OrgBtnSeibanChecked, OrgBtnSOrderChecked, OrgBtnPOrderChecked, OrgUDCodeChecked,
        SkipDhEditValTextChanged,
        OrgBtnDesKanseiChecked, OrgBtnDesKoutChecked, OrgBtnDesShousaiChecked, OrgBtnDesHatuChecked, OrgBtnDesGaiChecked, OrgBtnDesShikyuChecked,
        OrgBarDesNameBtnVChecked,
        OrgSlctBtnVChecked,
        OrgBtnSiboriChecked;
        /// <summary>
        /// String counterparts to the flag list above, named after the MemoSQL, MemoWhere,
        /// EditField, EditVal and ComboOpe controls.
        /// </summary>
        public String OrgLinkSQLStr;
        public String OrgMemoSQLText, OrgMemoWhereText, OrgDhEditFieldText, OrgDhEditValText, OrgDhComboOpeText;

        public Boolean NeedTourokuBtn;

        /// <summary>
        /// フォームボタンから起動したかどうか
        /// </summary>
        public Boolean FromBtn;

        public Boolean From_nvBtnClick;

        public bool saisyutoku;

        public bool FocusNewRow;

        /// <summary>
        /// 新規追加行番号
        /// </summary>
        public int NewRowNum;

        public bool IsUserForm;

        /// <summary>
        /// Private settings and permission objects. Outside code cannot read or replace them.
        /// </summary>
        private AppSettings ConfigSettings;

        private FuncPermissionManager Permissions;

        public DataEntryForm OwnerFrm;
        public bool NowFloating;
        public bool _CurrentReadOnly;
        private DataGridViewCellMouseEventArgs lastHeaderClick;
        private bool isCellClicking;
        /// <summary>
        /// dFieldtypeList keeps its keys sorted with the default string comparer. Adding a key that
        /// already exists throws, while assigning through the indexer overwrites the value.
        /// </summary>
        public List<string> dOrgFieldList;
        public SortedList<string, string> dFieldtypeList;

        /// <summary>
        /// Stored as decimal, so the value keeps exact decimal digits without binary rounding.
        /// </summary>
        public decimal LastHyoujiTime;
        private bool isChecking;


        #region タイムスタンプ対応処理用の必要情報取得イベント対応
        /// <summary>
        /// Private handler for the grid row-enter event, held inside the region for
        /// timestamp-related processing.
        /// </summary>
        private GridRowEnterEvent gridRowEnterEvent;
        #endregion

        public bool SkipDeleteFlgForEachCheckDeleteRecord;
        public bool SkipTEditDBKeyUp;
        /// <summary>
        /// Public constants for four single-character strings, so other code can refer to them by
        /// name instead of repeating the literals.
        /// </summary>
        public const string Asterisk = "*";
        public const string Underscore = "_";
        public const string Hatena = "?";
        public const string Percent = "%";
        public bool SkipHeaderSort;

        public bool HeaderListErrAvoid;
        public bool ScrollingByEndKey;
        private bool isInitialized;

        #region デザイナ作成部分
        /// <summary>
        /// Designer-managed container for components that need disposal along with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// バインディングナビゲータを得ます。
        /// </summary>
        public BindingNavigator Navigator;
        /// <summary>
        /// バインディングナビゲータ項目を得ます。
        /// </summary>
        public ToolStripLabel nvCount;
        /// <summary>
        /// Navigator movement buttons are MacroButton instances rather than plain ToolStrip
        /// buttons.
        /// </summary>
        public MacroButton nvFirst;
        public MacroButton nvPrev;
        public ToolStripSeparator nvSeparator;
        /// <summary>
        /// バインディングナビゲータ項目を得ます。
        /// </summary>
        public ToolStripLabel nvPosition;
        public ToolStripSeparator nvSeparator1;
        public MacroButton nvNext;
        public MacroButton nvLast;
        public ToolStripSeparator nvSeparator2;
        /// <summary>
        /// バインディングソースの参照を得ます。
        /// </summary>
        public BindingSource bSrc;
        /// <summary>
        /// バインディングナビゲータ項目を得ます。
        /// </summary>
        public MacroButton nvAdd;
        public MacroButton nvDel;
        /// <summary>
        /// Search-related controls: a panel, memo boxes and a toolbar with a field box, value box,
        /// operator combo and action buttons.
        /// </summary>
        public SiboriPanel SearchPanel;
        public TTextBox MemoSQL;
        public OrderGrid Grid;
        public MacroButton nvCopy;
        public MacroButton nvCancel;
        public MacroButton nvPut;
        public SingleButtonToolBar SearchStrip;
        public MacroButton BtnSibori;
        public TToolStripTextBox EditField;
        public ValueEditBox EditVal;
        public TToolStripComboBox ComboOpe;
        public ToolStripSeparator Sepl;
        public MacroButton BtnDo;
        public MacroButton BtnNot;
        public ToolTip Hint;
        public MacroButton BtnNavVisible;
        public MacroButton BtnQuick;
        /// <summary>
        /// User toolbar and its numbered buttons. The buttons are spread across two declaration
        /// blocks, with the rest following BtnUser8 further down.
        /// </summary>
        public SingleButtonToolBar BarUser;
        public MacroButton BtnUser1;
        public MacroButton BtnUser2;
        public MacroButton BtnUser3;
        /// <summary>
        /// Toolbar holding six buttons, whose checked states match the OrgBtnDes...Checked flags
        /// declared above.
        /// </summary>
        public SingleButtonToolBar BarDesName;
        public MacroButton BtnDesKansei;
        public MacroButton BtnDesKout;
        public MacroButton BtnDesShousai;
        public MacroButton BtnDesHatu;
        public MacroButton BtnDesGai;
        public MacroButton BtnDesShikyu;
        public MacroButton BtnAll;
        public MacroButton BtnUser4;
        public MacroButton BtnUser5;
        public MacroButton BtnUser6;
        public MacroButton BtnUser7;
        public MacroButton BtnUser8;
        public TTextBox MemoWhere;
        /// <summary>
        /// Toolbar holding the sort combo.
        /// </summary>
        public SingleButtonToolBar BarSort;
        public TToolStripComboBox CmbSort;
        /// <summary>
        /// Private, unlike most designer fields here, so it can only be reached inside this class.
        /// </summary>
        private MacroButton btnSearch;

        /// <summary>
        /// Remaining user buttons, declared out of numeric order. Nothing in this code depends on
        /// that order.
        /// </summary>
        public MacroButton BtnUser9;
        public MacroButton BtnUser10;
        public MacroButton BtnUser20;
        public MacroButton BtnUser19;
        public MacroButton BtnUser18;
        public MacroButton BtnUser17;
        public MacroButton BtnUser16;
        public MacroButton BtnUser15;
        public MacroButton BtnUser14;
        public MacroButton BtnUser13;
        public MacroButton BtnUser11;
        public MacroButton BtnUser12;
        /// <summary>
        /// Private combo box, declared last in the designer region.
        /// </summary>
        private ComboBox filterCombo;
        #endregion


    }
}

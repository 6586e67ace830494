/*
 * Declares the main docking window's controls and state, plus two handlers. One handler passes
 * Ctrl+Alt+R on to the form manager's key handling. The other opens a function editor form using
 * the shared static arrays SettingsEditForm.FrmFuncs and EditorInstances, which act as twenty
 * parallel slots: same index, same editor. An editor already open for the same function and
 * attribute is brought to the front. Otherwise the first free slot gets a new editor, which is
 * coloured, font-scaled and shown floating or docked according to the global view style.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Drawing;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class MainForm6 : DockContent
    {
        // クラス宣言                        //
        #region DIM
        public static MainForm6 Instance;           // 自己ポインタ	//
        public static string ServerStr;
        private Button ActionButton;
        private int PendingCount;
        private string StatusText;
        private Form OwnerForm;
        private Label InfoLabel;
        private TContRc CurrentContainer;
        private bool IsBusy;
        private TabControl MainTabs;
        private string SelectedKey;
        private Brush HighlightBrush;
        private Brush TextBrush;
        private StringFormat TextFormat;
        private Rectangle DrawArea;
        private double ScaleFactor;
        private DateTime LastRefresh;
        private string UserName;
        private string UserCode;
        private Control FocusedControl;
        private Dictionary<EnhancedGrid, int> ActionCounts;
        private bool IsInitialized;
        private bool IsDirty;
        private IContainer Components;
        public TabPage tabMain;
        private MacroMenuItem ProjectMenu;
        private MacroMenuItem ReportMenu;
        private MacroMenuItem ViewMenu;
        private MacroMenuItem ToolsMenu;
        private MacroMenuItem HelpMenu;
        private MacroMenuItem FileMenu;
        private MacroMenuItem EditMenu;
        private TreeView NavTree;
        private ContextMenuStrip TreeContextMenu;
        private MacroMenuItem ItemContextMenu;
        public MenuButton BtnPlan;
        public MenuButton BtnMate;
        public TabPage tabMy;
        public MenuButton BtnKanriD;
        public MenuButton BtnMaster;
        public MenuButton BtnCost;
        public MenuButton BtnShukka;
        public MenuButton BtnSales;
        public MenuButton BtnAct;
        private MenuButton ToggleButton;
        public MenuButton BtnTeikei;
        private ContextMenuStrip ItemContextStrip;
        private MacroMenuItem TreeMenu;
        public MenuButton BtnEGym;
        public MenuButton BtnESys;
        public TabPage tabTrVw;
        public TabControl tabC;
        public TabPage tabEnv;
        private MenuButton ExitButton;
        public MenuButton BtnClose3;
        private MenuButton RefreshButton;
        private MenuButton HelpButton;
        private MacroMenuItem ListMenu;
        public Panel pnlHeader;
        public Label lblTitle;
        public Label lblVer;
        public TTextBox EdtDate;
        public MenuButton BtnEPrv;
        public MenuButton BtnEDatabase;
        private BindingCheckBox StatusPanel;
        private BindingCheckBox ToolPanel;
        private BindingCheckBox SidePanel;
        private BindingCheckBox FooterPanel;
        private MacroButton2 QuickButton;
        private MacroButton2 PinButton;
        public MenuButton BtnEUser;
        private MacroButton2 FilterButton;
        public ImageList ImageForTreeView;
        private BindingCheckBox TopPanel;
        private MacroMenuItem SearchMenu;
        private MacroMenuItem FilterMenu;
        private MacroMenuItem ExportMenu;
        private MacroMenuItem ImportMenu;
        public Timer TimerAuto;
        private MacroMenuItem SettingsMenu;
        private MacroMenuItem UserMenu;
        private BindingCheckBox BottomPanel;
        private MacroMenuItem SortMenu;
        private MacroMenuItem GroupMenu;
        private MacroMenuItem PrintMenu;
        private MacroMenuItem PreviewMenu;
        private MacroMenuItem ZoomMenu;
        private MacroMenuItem LayoutMenu;
        private MacroMenuItem ThemeMenu;
        private MacroMenuItem LanguageMenu;
        private MacroMenuItem StatusMenu;
        private BindingCheckBox RightPanel;
        public MenuButton BtnMentLog;
        private MacroMenuItem AlertMenu;
        private MacroMenuItem NoticeMenu;
        private MacroMenuItem LogMenu;
        public ImageList ImageForHikaku;
        private MacroMenuItem ChartMenu;
        private MacroMenuItem GraphMenu;
        private MacroMenuItem TableMenu;
        private MacroMenuItem MapMenu;
        public MenuButton BtnDashBoard;
        public MenuButton BtnSrvc;
        public TTextBox EditBoard;
        private MacroMenuItem MailMenu;
        public Label lblReceived;
        private MacroMenuItem SyncMenu;
        private MacroMenuItem BackupMenu;
        private MacroMenuItem RestoreMenu;
        private MacroMenuItem ArchiveMenu;
        private BindingCheckBox LeftPanel;
        private BindingCheckBox CenterPanel;
        private MacroMenuItem ReviewMenu;
        public MenuButton BtnAllLevel;
        private MacroMenuItem AuditMenu;
        private BindingCheckBox InfoPanel;
        private MenuButton ReloadButton;
        #endregion


        // DLL宣言                             //
        [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatus")]
        private static extern void GlobalMemoryStatus(ref tagMEMORYSTATUS lpBuffer);


        /// <summary>
        /// Ctrl+Alt+R のキー操作を呼び出す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShortcutPressed(object sender, EventArgs e)
        {
            // Any exception from the key dispatch is caught and reported through AppStartup.Err,
            // so it never leaves the event handler and the main form stays usable.
            try
            {
                // The key combination is passed as one semicolon-separated string of modifier
                // names followed by the key.
                formManager.CallKeyDown(this, "Control;Alt;R");

            }
            catch (Exception er)
            {
                AppStartup.Err.Show("標準呼出しの異常終了", er, 0);
            }
        }


        /// <summary>
        /// 機能画面を開く（既に開いていれば前面に出す）
        /// </summary>
        /// <param name="func">機能</param>
        /// <param name="attribType">属性</param>
        /// <param name="menuControl">呼出し元のメニュー操作</param>
        private void OpenFunctionForm(AlneNix.FuncItem func, AlneNix.AppGlobals.AttribType attribType, object menuControl)
        {
            SettingsEditForm editor = null;
            // The attribute defaults to pub and is taken from the sender only when it is a
            // FlatButton. Any other sender, such as the FuncItem passed by a script, opens the
            // editor with pub.
            AlneNix.AppGlobals.AttribType attr = AlneNix.AppGlobals.AttribType.pub;
            if (menuControl is FlatButton) attr = ((FlatButton)menuControl).Attribute;
            // 開いている画面があれば前面に出して戻る
            for (int i1 = 0; i1 < 20; i1++)
            {
                // A match needs both the same function and the same attribute. So one function
                // opened with pub and with another attribute fills two separate slots and gives
                // two editors.
                if (SettingsEditForm.FrmFuncs[i1] != null && SettingsEditForm.FrmFuncs[i1] == func && SettingsEditForm.EditorInstances[i1].TaishouAtr == attr)
                {
                    SettingsEditForm.EditorInstances[i1].BringToFront();
                    // The form manager is told about the activation as well, because BringToFront
                    // alone only changes the window order.
                    formManager.FormActivate(SettingsEditForm.EditorInstances[i1]);
                    return;
                }
            }

            // 空きに新規作成
            for (int i2 = 0; i2 < 20; i2++)
            {
                // A slot counts as free when the form manager reports its editor as not created.
                // This lets the slots of closed editors be reused, and FrmFuncs at that index is
                // overwritten with the new function.
                if (!formManager.Created(SettingsEditForm.EditorInstances[i2]))
                {
                    // The editor is stored in the slot before its fields are set, so the first
                    // loop finds it on the next call.
                    SettingsEditForm.EditorInstances[i2] = new SettingsEditForm(func, attr);
                    editor = SettingsEditForm.EditorInstances[i2];
                    SettingsEditForm.FrmFuncs[i2] = func;
                    editor.ThisFunc = func;
                    // FrmNum keeps the slot index, letting the editor find its own entry in the
                    // shared arrays.
                    editor.FrmNum = i2;
                    break;
                }
            }

            // 空きがない
            if (editor == null)
            {
                // This is reached only when all twenty slots hold created editors. Message 28945
                // is shown and no form is opened or recoloured.
                messageService.MsgS(AlneNix.MessageTranslator.TransMsg(28945), null);
                return;
            }

            // メニューの操作元を記録して色を変える
            // A script presses the item with its FuncItem as the sender, which has no colour.
            editor.MenuControl = menuControl;
            // The caller's menu control is stored on the editor and recoloured to mark that its
            // function is open.
            formManager.SetMenuControlOpendColor(menuControl);

            // フォントサイズ
            if (Config.FontSizeSys > 1 || Config.FontSizeData > 1 || TextExtensions.isNotNull(AlneNix.AppGlobals.FontNameSys))
                formManager.SetFontSizeAll(editor, AlneNix.AppGlobals.FontSizeSys, AlneNix.AppGlobals.FontSizeData);

            // 表示
            switch (AlneNix.AppGlobals.ViewStyle)
            {
                // The floating style shows the editor as its own top-level window.
                case AlneNix.AppGlobals.TViewStyle.FloatStyle:
                    editor.Show(); break;

                // The dock style puts the editor in MainForm2's dock panel as a document tab.
                case AppGlobals.TViewStyle.DockStyle:
                    // When MainForm2.Instance is null the editor falls back to a plain floating
                    // Show. With any view style other than these two cases, the editor is created
                    // and placed in a slot but not shown.
                    if (MainForm2.Instance != null) editor.Show(MainForm2.Instance.dockPanel1, DockState.Document);
                    else editor.Show(); break;
            }
        }
    }

}

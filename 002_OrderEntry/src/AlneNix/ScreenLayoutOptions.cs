/*
 * Holds public on/off switches and a few values for a screen's panels, buttons, bars and menus,
 * with no logic of its own; code that reads an instance decides what each flag does. The first
 * group of flags starts false and the rest start true, so a fresh instance shows only the later
 * elements until they are changed.
 */
namespace AlneNix
{
    /// <summary>
    /// 画面の各パレット・ボタン等の表示設定を保持します。
    /// </summary>
    public class ScreenLayoutOptions
    {
        public bool UseRightPanel  = false;
        public bool UseLeftPanel   = false;
        public bool UseTreeYuukTermJyoken   = false;
        public bool UseNaviPanel   = false;
        public bool UseBtnSelectRecord = false;
        public bool DsgnMode = false;
        public bool UseBarMaster       = false;
        public bool UseDousaBtn   =false;  // 処理ボタンの出し分け
        public bool UseModeBtn    =false;  // Mode切替ボタンの出し分け
        public bool UseSeibanHyouji = false;
        public bool UseNippouMenu = false;
        public bool UseTabCnt = true;
        public bool UseMainMei = true;
        public bool UseSubDh = true;
        public bool UseSubMei = true;
        public bool UseTreeView = true;
        public bool UseBtnAll = true;
        public bool UseBtnKousei = true;
        public bool UseBarDesName = true;
        public bool SetColor2Rows = true;
        public bool UseBtnMultiSelect = true;
        /// <summary>
        /// Left null, like TimerStartedInterval left at 0, until code outside this class assigns
        /// them.
        /// </summary>
        public string OrgFormSize;

        public int TimerStartedInterval;
        public bool UseRenkeiBtn = true;
        public bool NeedCaleOpen = true;
        public bool UseUserNote = true;
    }
}

/*
 * Builds an input dialog with up to seven query panels, an optional caption and icon, and a
 * right-aligned row of chosen buttons. The constructor measures the title and caption to seed two
 * widths: GamenX for the whole form and GamenY for the content between the side margins. Load
 * restores the saved position and runs the first layout, and every later SizeChanged reruns Show1
 * and then ShowButton, which only ever widen those two values. Shown picks the default button. A
 * button click copies each panel's text, check state and radio index into ResultAry and records
 * the pressed kind in ResultBtn. FormClosing saves the bounds under the key Load reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace AlneNix
{
    public class InputQueryForm : Form
    {
        /// <summary>
        /// Static, so it is shared by every instance; the only write shown here is the reset to
        /// false in FormClosed.
        /// </summary>
        public static bool Showed = false;//入力用インプットクエリは常に単独

        /// <summary>
        /// One result record per query item, created with the same length as QueryItems; it stays
        /// null when no items were given, and SetResult then records only the button.
        /// </summary>
        public TResultRc[] ResultAry;

        /// <summary>
        /// Starts as Cancel and is only changed in SetResult, so closing the form without a button
        /// click (title bar, Alt+F4) leaves Cancel here.
        /// </summary>
        public DialogButton ResultBtn = DialogButton.Cancel;


        /// <summary>
        /// Bottom edge of the lowest visible query panel in the last layout pass; on the first pass
        /// it decides where the button panel goes and so the form height.
        /// </summary>
        int LastBottom;
        /// <summary>
        /// Starts at 4 but ShowButton replaces it with Buttons.Length; the default-button fallback
        /// in Shown loops over this count.
        /// </summary>
        int ButtonCount = 4;
        /// <summary>
        /// True only until the end of the first height_Resize; the first pass alone sets the form
        /// width to GamenX and the height from LastBottom.
        /// </summary>
        bool FirstTime = true;

        public InputQueryRequest[] QueryItems;

        /// <summary>
        /// Which buttons to show and in what left-to-right and tab order; an entry whose kind has
        /// no matching control adds nothing to the layout.
        /// </summary>
        public DialogButton[] Buttons;
        /// <summary>
        /// Requested default button; it takes effect only if that button is also listed in Buttons
        /// and so visible.
        /// </summary>
        DialogButton DefBtn;

        /// <summary>
        /// Required outer form width; kept equal to GamenY plus both side margins and the padding
        /// (25*2+10 = 60) whenever either is widened.
        /// </summary>
        int GamenX;
        /// <summary>
        /// Required content width inside the margins: the widest of the title-derived width, the
        /// caption, every query panel's MaxWidth and the button row.
        /// </summary>
        int GamenY;

        /// <summary>
        /// Width at the end of the previous layout pass; ShowButton compares it with the current
        /// width to tell growing from shrinking.
        /// </summary>
        public int OldWidth;

        /// <summary>
        /// Shared application services taken from AppStartup when the form is constructed: a store
        /// for the saved form position, UI helpers, and network settings.
        /// </summary>
        ContStore tLog = AppStartup.ClientDb;
        AppUtilities tuKansUnit = AppStartup.Ui;

        AppSettings tCnmt = AppStartup.Network;

        /// <summary>
        /// Current gap between buttons; it moves one pixel per layout pass between 0 and
        /// OrgBetweenBtnWidth as the form shrinks or grows.
        /// </summary>
        public int BetweenBtnWidth = 15;
        public int OrgBetweenBtnWidth = 15;
        /// <summary>
        /// When false, the form neither reads nor saves its position and does not write the
        /// button-click log entry.
        /// </summary>
        public bool WriteLog = true;

        /// <summary>
        /// Left and right margin of the caption and every query panel; with PlusYohaku it makes the
        /// 60-pixel difference between GamenX and GamenY.
        /// </summary>
        public int LeftOfAllComp = 25;
        public int PlusYohaku = 10;

        /// <summary>
        /// dialog title, caption shown above the panels, buttons to show, query items (at most
        /// seven are displayed), optional icon, and default button (Yes unless given).
        /// </summary>
        public InputQueryForm(string Header, string HeaderTitle, DialogButton[] _Btns, InputQueryRequest[] _AryIQRc, System.Drawing.Icon _Icon, DialogButton defBtn = DialogButton.Yes)
        {
            InitializeComponent();

            if (TextExtensions.isNotNull(AppGlobals.FontNameSys))
            {
                Font = new Font(AppGlobals.FontNameSys, Font.Size, Font.Style, Font.Unit);
            }

            // An empty title falls back to the product name and version.
            if (Header == "") Header = Application.ProductName + " " + Application.ProductVersion;

            Text = Header;

            GamenX = 0;
            GamenY = 0;
            MaximizeBox = false;
            MinimizeBox = false;

            // Throwaway label used only to measure the title text in a font one point larger; it
            // is disposed once measured.
            Label lbl = new Label();
            lbl.Text = Text;
            lbl.Font = new System.Drawing.Font("MS UI Gothic", Font.Size + 1, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            GamenX = tuKansUnit.TextWidth(lbl) + 116;

            GamenX = tuKansUnit.Large(205, GamenX); //205で固定する
            // The content width is derived from the form width by removing both margins and the
            // padding, 25*2+10 = 60 pixels.
            GamenY = tuKansUnit.Large(GamenY, GamenX - (LeftOfAllComp * 2 + PlusYohaku));//標準は25*2+10

            lbl.Dispose();

            LblHeader.Text = HeaderTitle;
            LblHeader.Location = new Point(LeftOfAllComp, 20);

            // A caption wider than the content area widens both values; for example a 400-pixel
            // caption gives GamenY 400 and GamenX 460.
            if (tuKansUnit.TextWidth(LblHeader) > GamenY)
            {
                GamenY = tuKansUnit.TextWidth(LblHeader);
                GamenX = GamenY + (LeftOfAllComp * 2 + PlusYohaku);
            }

            QueryPart1.Left = LeftOfAllComp;
            QueryPart2.Left = LeftOfAllComp;

            QueryPart3.Left = LeftOfAllComp;
            QueryPart4.Left = LeftOfAllComp;

            QueryPart5.Left = LeftOfAllComp;
            QueryPart6.Left = LeftOfAllComp;

            QueryPart7.Left = LeftOfAllComp;

            int htl = 0;
            // Caption width plus its left offset on both sides plus the padding, compared again
            // with the form width; any excess is added to both widths so they stay 60 apart.
            htl = tuKansUnit.TextWidth(LblHeader) + LblHeader.Left * 2 + PlusYohaku;
            if (htl > GamenX)
            {
                GamenY += htl - GamenX;
                GamenX = htl;
            }

            // ShowButton starts stacking panels at the caption's bottom when it is visible and at
            // its top otherwise, so an empty caption takes no vertical space.
            if (LblHeader.Text != "")
            {
                LblHeader.Visible = true;
                LblHeader.Height = 26;
            }
            else
            {
                LblHeader.Visible = false;
                LblHeader.Height = 0;
            }

            Buttons = _Btns;
            DefBtn = defBtn;

            if (_AryIQRc != null)
            {
                QueryItems = _AryIQRc;
                // Result slots match the items one to one by index; SetResult fills at most the
                // first seven.
                ResultAry = new TResultRc[QueryItems.Length];
            }

            if (_Icon != null)
            {
                // The icon is drawn into a 32x32 bitmap, and the 20x20 picture box in Zoom mode
                // scales it down; the Graphics is disposed while the bitmap stays as the box's
                // image.
                Bitmap wk2 = new Bitmap(32, 32);

                Graphics tGra = Graphics.FromImage(wk2);
                tGra.DrawIcon(_Icon, 0, 0);
                tGra.Dispose();

                pctBxIcon.Image = wk2;
            }
            else
            {
                pctBxIcon.Visible = false;
            }
        }

        public void UInputQuery_Load(object sender, EventArgs e)
        {
            // Nothing runs in the designer. At runtime height_Resize is attached to SizeChanged
            // first, so every resize from here on, including the width changes made below, reruns
            // the whole layout.
            if (DesignMode) return;

            // ファイルに書かれている前回の座標にこのインプットクエリを持っていく

            SizeChanged += new System.EventHandler(this.height_Resize);

            string myKey1 = "";
            string myKey2 = "";
            if (WriteLog)
            {
                // The stored string is read from the same Name and "FormPos" key that FormClosing
                // writes to.
                myKey1 = tLog.GetTxt(Name, "FormPos", "", AppGlobals.AttribType.prv);
            }

            // The results of two successive CutStr calls on the stored string are joined with a
            // comma and passed to SetControlBounds to place the form.
            myKey2 = tuKansUnit.CutStr(ref myKey1);

            myKey2 = myKey2 + "," + tuKansUnit.CutStr(ref myKey1);

            tuKansUnit.SetControlBounds(this, myKey2);

            // First layout pass with FirstTime still true: it sizes the panels, places the button
            // panel and sets width and height.
            height_Resize(null, null);

            // This differs by one pixel from the width the first pass set, so SizeChanged reruns
            // the layout, now with FirstTime false, letting the button spacing and widths settle.
            Width = GamenX + 1;

            // Docked only after the first pass has used its explicit position to compute the form
            // height; from now on it stays pinned to the bottom edge on resize.
            PnlBtn.Dock = DockStyle.Bottom;
        }

        private void UInputQuery_Shown(object sender, EventArgs e)
        {
            // For a dialog titled with translated message 38005, the first panel starts with no
            // radio option selected: the first button is unchecked and the stored index becomes
            // -1.
            if (Text == MessageTranslator.TransMsg(38005))
            {
                QueryPart1.Radio0.radioButtons[0].Checked = false;
                QueryPart1.Radio0.fldItemIndex = -1;
            }

            TopMost = true;
            BringToFront();
            // Returns true only when the requested kind equals the candidate and that button is
            // visible; it then becomes the AcceptButton (Enter) and takes focus.
            Func<DialogButton, DialogButton, Button, bool> ftBtnCheck = (btn, check, tb) =>
             {
                 bool rtn2;
                 rtn2 = btn == check && tb.Visible;
                 if (rtn2)
                 {
                     AcceptButton = tb;
                     tb.Focus();
                 }
                 return rtn2;
             };

            // Only the branch whose kind equals DefBtn can match, and it fails if that button was
            // not listed in Buttons, which drops through to the fallback.
            if (ftBtnCheck(DefBtn, DialogButton.OK, BtnOk)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.Yes, BtnYes)) { }//多くの場合,Yesをデフォルトにしたいはず。ダイアログでコンストラクト時にYesを指定できない場合、とりあえずここでイエスを指定できる。
            else if (ftBtnCheck(DefBtn, DialogButton.Cancel, BtnCancel)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.No, BtnNo)) { }//多くの場合,Noをデフォルトにしたいはず。ダイアログでコンストラクト時にNoを指定できない場合、とりあえずここでノーを指定できる。
            else if (ftBtnCheck(DefBtn, DialogButton.Set, BtnSet)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.NoNeed, BtnNoNeed)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.Abort, BtnAbort)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.Ignore, BtnIgnore)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.Jikkou, BtnJikkou)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.All, BtnAll)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.YesToAll, BtnYesToAll)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.NoToAll, BtnNoToAll)) { }
            else if (ftBtnCheck(DefBtn, DialogButton.Preview, BtnPreview)) { }
            else
            {
                // Fallback: the first listed Yes, OK or Jikkou button becomes default. For Buttons
                // {OK, Cancel} with DefBtn left at Yes, BtnYes is hidden, so the loop picks BtnOk
                // at index 0.
                for (int cnt = 0; cnt < ButtonCount; cnt++)
                {
                    if (ftBtnCheck(Buttons[cnt], DialogButton.Yes, BtnYes) ||
                        ftBtnCheck(Buttons[cnt], DialogButton.OK, BtnOk) ||
                        ftBtnCheck(Buttons[cnt], DialogButton.Jikkou, BtnJikkou))
                    {
                        break;
                    }
                }
            }
        }

        private void UInputQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (WriteLog)
            {
                // The current bounds are saved per user under the form Name and "FormPos", which
                // Load reads back on the next open.
                string wkXYWH = tuKansUnit.GetControlBounds(this);
                tLog.WriteCnt(AppGlobals.MyUserID, Name, "FormPos", "NONE", "", 0, 0, wkXYWH, AppGlobals.AttribType.prv);
            }

            tuKansUnit.CallCloseInputQuery(this);
        }

        private void UInputQuery_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleared only after the form has fully closed, so the flag stays set through
            // FormClosing.
            Showed = false;
        }

        #region "QueryPart"

        /// <summary>
        /// Fills the seven fixed panels from QueryItems and widens GamenY/GamenX to fit the widest
        /// panel; it runs on every layout pass, so the panels are reconfigured on each resize.
        /// </summary>
        void Show1()
        {
            // A single query item passes true to every panel; any other count passes false.
            bool Nisugata = false;
            if (QueryItems != null && QueryItems.Length == 1) Nisugata = true;

            // Item i goes to panel i+1; items past the seventh have no panel and are not shown.
            if (QueryItems != null && QueryItems.Length > 0) QueryPart1.SetType(Nisugata, QueryItems[0].Title, QueryItems[0].Msg, QueryItems[0].AppGlobals, QueryItems[0].IQType, QueryItems[0].PropertyName);
            if (QueryItems != null && QueryItems.Length > 1) QueryPart2.SetType(Nisugata, QueryItems[1].Title, QueryItems[1].Msg, QueryItems[1].AppGlobals, QueryItems[1].IQType, QueryItems[1].PropertyName);
            if (QueryItems != null && QueryItems.Length > 2) QueryPart3.SetType(Nisugata, QueryItems[2].Title, QueryItems[2].Msg, QueryItems[2].AppGlobals, QueryItems[2].IQType, QueryItems[2].PropertyName);

            if (QueryItems != null && QueryItems.Length > 3) QueryPart4.SetType(Nisugata, QueryItems[3].Title, QueryItems[3].Msg, QueryItems[3].AppGlobals, QueryItems[3].IQType, QueryItems[3].PropertyName);
            if (QueryItems != null && QueryItems.Length > 4) QueryPart5.SetType(Nisugata, QueryItems[4].Title, QueryItems[4].Msg, QueryItems[4].AppGlobals, QueryItems[4].IQType, QueryItems[4].PropertyName);
            if (QueryItems != null && QueryItems.Length > 5) QueryPart6.SetType(Nisugata, QueryItems[5].Title, QueryItems[5].Msg, QueryItems[5].AppGlobals, QueryItems[5].IQType, QueryItems[5].PropertyName);

            if (QueryItems != null && QueryItems.Length > 6) QueryPart7.SetType(Nisugata, QueryItems[6].Title, QueryItems[6].Msg, QueryItems[6].AppGlobals, QueryItems[6].IQType, QueryItems[6].PropertyName);

            // Panels past the item count get type Non with empty text. QueryPart1 has no such
            // reset, so it is configured only when at least one item exists, and nothing is
            // configured when QueryItems is null.
            if (QueryItems != null && QueryItems.Length < 7) QueryPart7.SetType(Nisugata, "", "", "", TIQType.Non, "");
            if (QueryItems != null && QueryItems.Length < 6) QueryPart6.SetType(Nisugata, "", "", "", TIQType.Non, "");
            if (QueryItems != null && QueryItems.Length < 5) QueryPart5.SetType(Nisugata, "", "", "", TIQType.Non, "");
            if (QueryItems != null && QueryItems.Length < 4) QueryPart4.SetType(Nisugata, "", "", "", TIQType.Non, "");
            if (QueryItems != null && QueryItems.Length < 3) QueryPart3.SetType(Nisugata, "", "", "", TIQType.Non, "");
            if (QueryItems != null && QueryItems.Length < 2) QueryPart2.SetType(Nisugata, "", "", "", TIQType.Non, "");

            //QueryPartの幅チェック
            if (QueryPart1.MaxWidth > GamenY)
            {
                // The widest panel wins; for example with GamenY 200 and panel widths 180, 310 and
                // 250, GamenY ends at 310 and GamenX at 370 (310 + 25*2 + 10).
                GamenY = QueryPart1.MaxWidth;
                GamenX = QueryPart1.MaxWidth + QueryPart1.Left * 2 + PlusYohaku;
            }

            if (QueryPart2.MaxWidth > GamenY)
            {
                GamenY = QueryPart2.MaxWidth;
                GamenX = QueryPart2.MaxWidth + QueryPart2.Left * 2 + PlusYohaku;
            }

            if (QueryPart3.MaxWidth > GamenY)
            {
                GamenY = QueryPart3.MaxWidth;
                GamenX = QueryPart3.MaxWidth + QueryPart3.Left * 2 + PlusYohaku;
            }



            if (QueryPart4.MaxWidth > GamenY)
            {
                GamenY = QueryPart4.MaxWidth;
                GamenX = QueryPart4.MaxWidth + QueryPart4.Left * 2 + PlusYohaku;
            }

            if (QueryPart5.MaxWidth > GamenY)
            {
                GamenY = QueryPart5.MaxWidth;
                GamenX = QueryPart5.MaxWidth + QueryPart5.Left * 2 + PlusYohaku;
            }

            if (QueryPart6.MaxWidth > GamenY)
            {
                GamenY = QueryPart6.MaxWidth;
                GamenX = QueryPart6.MaxWidth + QueryPart6.Left * 2 + PlusYohaku;
            }

            if (QueryPart7.MaxWidth > GamenY)
            {
                GamenY = QueryPart7.MaxWidth;
                GamenX = QueryPart7.MaxWidth + QueryPart7.Left * 2 + PlusYohaku;
            }
        }

        #endregion

        /// <summary>
        /// Shows and right-aligns the listed buttons, adjusts their spacing, widens the form if the
        /// row does not fit, sets tab order, then stacks the visible panels under the caption. On
        /// the first pass it also sizes the form height.
        /// </summary>
        void ShowButton()
        {
            if (Buttons == null) return;
            // Does nothing when no button list was given, and ButtonCount then keeps its previous
            // value.
            ButtonCount = Buttons.Length;

            // Running total of the width the button row needs, starting from a 25-pixel allowance.
            int BtnSetteiOk = 25;
            int BtnTop = 7;

            PnlBtn.Width = Width;

            // Every button is hidden first, so only kinds listed in Buttons are visible after this
            // pass.
            BtnOk.Visible = false;
            BtnCancel.Visible = false;
            BtnYes.Visible = false;
            BtnNo.Visible = false;
            BtnSet.Visible = false;
            BtnNoNeed.Visible = false;
            BtnIgnore.Visible = false;
            BtnAbort.Visible = false;
            BtnJikkou.Visible = false;
            BtnAll.Visible = false;

            BtnYesToAll.Visible = false;
            BtnNoToAll.Visible = false;

            BtnPreview.Visible = false;

            //最低必要なボタンの大きさ
            for (int cnt = 0; cnt < ButtonCount; cnt++)
            {
                // Needed width for the current spacing; for two 65-pixel buttons with a 15-pixel
                // gap it is 25 + 2*80 = 185.
                if (Buttons[cnt] == DialogButton.OK) BtnSetteiOk += BtnOk.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Cancel) BtnSetteiOk += BtnCancel.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Yes) BtnSetteiOk += BtnYes.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.No) BtnSetteiOk += BtnNo.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Set) BtnSetteiOk += BtnSet.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.NoNeed) BtnSetteiOk += BtnNoNeed.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Abort) BtnSetteiOk += BtnAbort.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Ignore) BtnSetteiOk += BtnIgnore.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Jikkou) BtnSetteiOk += BtnJikkou.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.All) BtnSetteiOk += BtnAll.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.YesToAll) BtnSetteiOk += BtnYesToAll.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.NoToAll) BtnSetteiOk += BtnNoToAll.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Preview) BtnSetteiOk += BtnPreview.Width + BetweenBtnWidth;
            }
            //最低必要なボタンの大きさ

            //ボタン間隔
            if (OldWidth <= Width)//大きくなっていくとき
            {
                // Growing: the gap rises by one pixel toward OrgBetweenBtnWidth while the row
                // still fits. Shrinking: it falls by one toward zero while the row is too wide. So
                // the spacing eases over several resize events.
                if (BetweenBtnWidth < OrgBetweenBtnWidth && BtnSetteiOk < this.Width) BetweenBtnWidth++;
            }
            else if (OldWidth > Width)//小さくなっていくとき
            {
                if (BetweenBtnWidth > 0 && BtnSetteiOk > this.Width) BetweenBtnWidth--;
            }

            // The start point is 20 pixels in from the right edge. Walking the list backwards
            // subtracts each button plus gap to find where the first button starts, which
            // right-aligns the row.
            int BtnLeft = Width - (LeftOfAllComp + PlusYohaku - OrgBetweenBtnWidth);

            // For width 300 and two 65-pixel buttons with gap 15: 280 - 160 = 120, so the buttons
            // sit at 120 and 200 and the last ends at 265.
            for (int cnt = ButtonCount - 1; cnt >= 0; cnt--)
            {
                if (Buttons[cnt] == DialogButton.OK) BtnLeft -= BtnOk.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Cancel) BtnLeft -= BtnCancel.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Yes) BtnLeft -= BtnYes.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.No) BtnLeft -= BtnNo.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Set) BtnLeft -= BtnSet.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.NoNeed) BtnLeft -= BtnNoNeed.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Abort) BtnLeft -= BtnAbort.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Ignore) BtnLeft -= BtnIgnore.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Jikkou) BtnLeft -= BtnJikkou.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.All) BtnLeft -= BtnAll.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.YesToAll) BtnLeft -= BtnYesToAll.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.NoToAll) BtnLeft -= BtnNoToAll.Width + BetweenBtnWidth;
                else if (Buttons[cnt] == DialogButton.Preview) BtnLeft -= BtnPreview.Width + BetweenBtnWidth;
            }

            // Reset so the placement loop can recount the needed width using the gap as adjusted
            // above.
            BtnSetteiOk = 25;

            for (int cnt = 0; cnt < ButtonCount; cnt++)
            {
                // A kind listed twice moves its single control to the later slot, and the earlier
                // slot is left empty because BtnLeft still advanced.
                if (Buttons[cnt] == DialogButton.OK)
                {
                    BtnOk.Top = BtnTop;
                    BtnOk.Visible = true;
                    BtnOk.Left = BtnLeft;

                    BtnLeft += BtnOk.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnOk.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.Cancel)
                {
                    BtnCancel.Top = BtnTop;
                    BtnCancel.Visible = true;
                    BtnCancel.Left = BtnLeft;

                    BtnLeft += BtnCancel.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnCancel.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.Yes)
                {
                    BtnYes.Top = BtnTop;
                    BtnYes.Visible = true;
                    BtnYes.Left = BtnLeft;

                    BtnLeft += BtnYes.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnYes.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.No)
                {
                    BtnNo.Top = BtnTop;
                    BtnNo.Visible = true;
                    BtnNo.Left = BtnLeft;

                    BtnLeft += BtnNo.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnNo.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.Set)
                {
                    BtnSet.Top = BtnTop;
                    BtnSet.Visible = true;
                    BtnSet.Left = BtnLeft;

                    BtnLeft += BtnSet.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnSet.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.NoNeed)
                {
                    BtnNoNeed.Top = BtnTop;
                    BtnNoNeed.Visible = true;
                    BtnNoNeed.Left = BtnLeft;

                    BtnLeft += BtnNoNeed.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnNoNeed.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.Abort)
                {
                    BtnAbort.Top = BtnTop;
                    BtnAbort.Visible = true;
                    BtnAbort.Left = BtnLeft;

                    BtnLeft += BtnAbort.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnAbort.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.Ignore)
                {
                    BtnIgnore.Top = BtnTop;
                    BtnIgnore.Visible = true;
                    BtnIgnore.Left = BtnLeft;

                    BtnLeft += BtnIgnore.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnIgnore.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.Jikkou)
                {
                    BtnJikkou.Top = BtnTop;
                    BtnJikkou.Visible = true;
                    BtnJikkou.Left = BtnLeft;

                    BtnLeft += BtnJikkou.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnJikkou.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.All)
                {
                    BtnAll.Top = BtnTop;
                    BtnAll.Visible = true;
                    BtnAll.Left = BtnLeft;

                    BtnLeft += BtnAll.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnAll.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.YesToAll)
                {
                    BtnYesToAll.Top = BtnTop;
                    BtnYesToAll.Visible = true;
                    BtnYesToAll.Left = BtnLeft;

                    BtnLeft += BtnYesToAll.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnYesToAll.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.NoToAll)
                {
                    BtnNoToAll.Top = BtnTop;
                    BtnNoToAll.Visible = true;
                    BtnNoToAll.Left = BtnLeft;

                    BtnLeft += BtnNoToAll.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnNoToAll.Width + BetweenBtnWidth;
                }
                else if (Buttons[cnt] == DialogButton.Preview)
                {
                    BtnPreview.Top = BtnTop;
                    BtnPreview.Visible = true;
                    BtnPreview.Left = BtnLeft;

                    BtnLeft += BtnPreview.Width + BetweenBtnWidth;
                    BtnSetteiOk += BtnPreview.Width + BetweenBtnWidth;
                }
            }

            //ボタンの配列が長くなったら,自動で幅を広げる
            if (GamenX < BtnSetteiOk)
            {
                // A button row wider than the form widens both values by the excess; for example
                // five buttons need 25 + 5*80 = 425, so GamenX 370 becomes 425 and GamenY grows by
                // 55.
                GamenY += BtnSetteiOk - GamenX;
                GamenX = BtnSetteiOk;
            }
            //ボタンの配列が長くなったら,自動で幅を広げる

            foreach (Control c in Controls)
            {
                // A visible UserControl child gets a tab stop only when objExist finds an editable
                // box, check box or radio button inside it.
                if (c is UserControl)
                {
                    if (c.Visible && objExist(c))
                    {
                        c.TabStop = true;
                    }
                }
            }

            for (int cnt = 0; cnt < ButtonCount; cnt++)
            {
                // Tab order follows the order of Buttons, so Tab moves through the buttons left to
                // right as listed.
                if (Buttons[cnt] == DialogButton.OK) BtnOk.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.Yes) BtnYes.TabIndex = cnt;//タブを押すと,YES>NO>鯉ってフォーカスが移動する。
                else if (Buttons[cnt] == DialogButton.Cancel) BtnCancel.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.No) BtnNo.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.Set) BtnSet.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.NoNeed) BtnNoNeed.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.Abort) BtnAbort.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.Ignore) BtnIgnore.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.Jikkou) BtnJikkou.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.All) BtnAll.TabIndex = cnt;

                else if (Buttons[cnt] == DialogButton.YesToAll) BtnYesToAll.TabIndex = cnt;
                else if (Buttons[cnt] == DialogButton.NoToAll) BtnNoToAll.TabIndex = cnt;

                else if (Buttons[cnt] == DialogButton.Preview) BtnPreview.TabIndex = cnt;
            }

            LastBottom = 0;

            int Migi = LblHeader.Left;
            int YohakuTate = 5;

            int UeDukke;
            // Stacking starts under the caption when it is shown and at its top when it is hidden.
            if (LblHeader.Visible) UeDukke = LblHeader.Bottom;
            else UeDukke = LblHeader.Top;

            LblHeader.Width = GamenY;

            foreach (Control c in Controls)
            {
                if (c is UserControl && c.Visible && c != PnlBtn)
                {
                    UserControl u = (UserControl)c;

                    // Visible panels are stacked in Controls order with a 5-pixel gap. For
                    // example, with the caption bottom at 46 and panels 53 and 52 high, they span
                    // 46–99 and 104–156, giving LastBottom 156.
                    u.Left = Migi;
                    u.Top = UeDukke;

                    UeDukke += u.Height + YohakuTate;

                    // Each panel fills the form width minus both margins and the padding, 60
                    // pixels in all.
                    u.Width = this.Width - (LeftOfAllComp + LeftOfAllComp + PlusYohaku);

                    if (LastBottom < u.Bottom)
                    {
                        LastBottom = u.Bottom;
                    }
                }
            }

            // On the first pass only, the button panel goes 5 pixels under the lowest panel.
            if (FirstTime)
            {
                LastBottom += 5;

                PnlBtn.Location = new Point(0, LastBottom);

                if (Application.RenderWithVisualStyles)
                {
                    LastBottom += 3;
                }

                // The form height is the button panel's bottom plus 50; continuing the example,
                // 161 + 36 + 50 = 247.
                Height = PnlBtn.Bottom + 20 + 20 + 10;
            }
        }

        /// <summary>
        /// Runs the whole layout; it is called directly once from Load and then by every
        /// SizeChanged. Show1 must come first because ShowButton uses the widths Show1 may have
        /// raised.
        /// </summary>
        private void height_Resize(object sender, EventArgs e)
        {
            Show1();

            ShowButton();

            if (FirstTime)
            {
                Width = GamenX;
            }

            // Cleared after the first pass, so later passes neither reset the width to GamenX nor
            // recompute the height.
            FirstTime = false;

            // Recorded so the next pass can tell whether the form grew or shrank and nudge the
            // button spacing.
            OldWidth = Width;
        }

        /// <summary>
        /// Accepts a clicked button, a DialogButton value for setting the result from code, or
        /// anything else, which counts as Cancel; it then copies all panels' inputs into ResultAry.
        /// </summary>
        public void SetResult(object Btn)
        {
            Func<Panel, int> selectIndex = (pnl) =>
            {
                // Takes the first child of the panel's RadioPanel as a RadioGroupBox and reads its
                // selected index.
                return ((RadioGroupBox)pnl.Controls[0])._ItemIndex;
            };

            if (Btn is Button)
            {
                // BtnCancel and any button not in this chain map to Cancel.
                if (Btn == BtnOk) ResultBtn = DialogButton.OK;
                else if (Btn == BtnYes) ResultBtn = DialogButton.Yes;
                else if (Btn == BtnNo) ResultBtn = DialogButton.No;
                else if (Btn == BtnSet) ResultBtn = DialogButton.Set;
                else if (Btn == BtnNoNeed) ResultBtn = DialogButton.NoNeed;
                else if (Btn == BtnAbort) ResultBtn = DialogButton.Abort;
                else if (Btn == BtnIgnore) ResultBtn = DialogButton.Ignore;

                else if (Btn == BtnJikkou) ResultBtn = DialogButton.Jikkou;
                else if (Btn == BtnAll) ResultBtn = DialogButton.All;

                else if (Btn == BtnYesToAll) ResultBtn = DialogButton.YesToAll;
                else if (Btn == BtnNoToAll) ResultBtn = DialogButton.NoToAll;

                else if (Btn == BtnPreview) ResultBtn = DialogButton.Preview;

                else ResultBtn = DialogButton.Cancel;
            }
            else if (Btn is DialogButton)
            {
                ResultBtn = (DialogButton)Btn;
            }
            else
            {
                ResultBtn = DialogButton.Cancel;
            }

            // Without query items only ResultBtn is set.
            if (ResultAry == null) return;

            if (ResultAry.Length > 0)
            {
                // Every slot records the edit text, the check state and the radio index, whatever
                // kind of input the panel actually showed.
                ResultAry[0].ResultStr = QueryPart1.Edit0.EditBox.Text;

                ResultAry[0].Checked = QueryPart1.Check0.Checked;
                ResultAry[0].SelectedIndex = selectIndex(QueryPart1.RadioPanel);
            }

            if (ResultAry.Length > 1)
            {
                ResultAry[1].ResultStr = QueryPart2.Edit0.EditBox.Text;

                ResultAry[1].Checked = QueryPart2.Check0.Checked;
                ResultAry[1].SelectedIndex = selectIndex(QueryPart2.RadioPanel);
            }

            if (ResultAry.Length > 2)
            {
                ResultAry[2].ResultStr = QueryPart3.Edit0.EditBox.Text;

                ResultAry[2].Checked = QueryPart3.Check0.Checked;
                ResultAry[2].SelectedIndex = selectIndex(QueryPart3.RadioPanel);
            }

            if (ResultAry.Length > 3)
            {
                ResultAry[3].ResultStr = QueryPart4.Edit0.EditBox.Text;

                ResultAry[3].Checked = QueryPart4.Check0.Checked;
                ResultAry[3].SelectedIndex = selectIndex(QueryPart4.RadioPanel);
            }

            if (ResultAry.Length > 4)
            {
                ResultAry[4].ResultStr = QueryPart5.Edit0.EditBox.Text;

                ResultAry[4].Checked = QueryPart5.Check0.Checked;
                ResultAry[4].SelectedIndex = selectIndex(QueryPart5.RadioPanel);
            }

            if (ResultAry.Length > 5)
            {
                ResultAry[5].ResultStr = QueryPart6.Edit0.EditBox.Text;

                ResultAry[5].Checked = QueryPart6.Check0.Checked;
                ResultAry[5].SelectedIndex = selectIndex(QueryPart6.RadioPanel);
            }

            if (ResultAry.Length > 6)
            {
                ResultAry[6].ResultStr = QueryPart7.Edit0.EditBox.Text;

                ResultAry[6].Checked = QueryPart7.Check0.Checked;
                ResultAry[6].SelectedIndex = selectIndex(QueryPart7.RadioPanel);
            }
        }

        /// <summary>
        /// Shared Click handler for every button: it records the result, optionally logs which
        /// button was pressed, and closes the form.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            SetResult(sender);

            if (WriteLog)
            {
                // When the title differs from the system name, the log entry names the title and
                // the button text. Otherwise it uses the first query item whose Msg is not null,
                // and only that one.
                if (Text != AppGlobals.MySystemName)
                {
                    AppStartup.Log.Write(1, Text, MessageTranslator.TransMsg(31649) + "=" + ((Button)sender).Text, "", true);
                }
                else if (QueryItems != null)
                {
                    for (int cnt = 0; cnt < QueryItems.Length; cnt++)
                    {
                        if (!TextExtensions.isNull(QueryItems[cnt].Msg))
                        {
                            AppStartup.Log.Write(1, MessageTranslator.TransMsg(31650), QueryItems[cnt].Msg, MessageTranslator.TransMsg(31649) + "=" + ((Button)sender).Text, true);
                            break;
                        }
                    }
                }
            }

            // Closes explicitly after the result is stored, so the form also closes when it was
            // not shown modally.
            Close();
        }

        /// <summary>
        /// Recursively searches the control's descendants for a visible editable TextBox, a visible
        /// CheckBox or a visible RadioButton, and stops at the first match.
        /// </summary>
        public bool objExist(Control cnt)
        {
            bool rtn = false;
            foreach (Control con in cnt.Controls)
            {
                if (con is TextBox tbx)
                {
                    if (con.Visible && !tbx.ReadOnly)
                    {
                        rtn = true;
                        break;
                    }
                }
                else if (con is CheckBox)
                {
                    if (con.Visible)
                    {
                        rtn = true;
                        break;
                    }
                }
                else if (con is RadioButton)
                {
                    if (con.Visible)
                    {
                        rtn = true;
                        break;
                    }
                }

                // Recursion is done for every child with children, so inputs nested inside inner
                // panels are found too.
                if (con.HasChildren && objExist(con))
                {
                    rtn = true;
                    break;
                }
            }
            return rtn;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four basic buttons carry DialogResult OK, Cancel, Yes and No, and every other button
        /// carries No. A modal caller must read ResultBtn to tell those apart. The order of
        /// Controls.Add here fixes the order in which ShowButton stacks the panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.LblHeader = new System.Windows.Forms.Label();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnYes = new System.Windows.Forms.Button();
            this.BtnNo = new System.Windows.Forms.Button();
            this.PnlBtn = new System.Windows.Forms.Panel();
            this.BtnSet = new System.Windows.Forms.Button();
            this.BtnNoNeed = new System.Windows.Forms.Button();
            this.BtnAbort = new System.Windows.Forms.Button();
            this.BtnIgnore = new System.Windows.Forms.Button();
            this.BtnJikkou = new System.Windows.Forms.Button();
            this.BtnAll = new System.Windows.Forms.Button();
            this.BtnYesToAll = new System.Windows.Forms.Button();
            this.BtnNoToAll = new System.Windows.Forms.Button();
            this.pctBxIcon = new System.Windows.Forms.PictureBox();
            this.QueryPart1 = new InputQueryPanel();
            this.QueryPart2 = new InputQueryPanel();
            this.QueryPart3 = new InputQueryPanel();
            this.QueryPart4 = new InputQueryPanel();
            this.QueryPart5 = new InputQueryPanel();
            this.QueryPart6 = new InputQueryPanel();
            this.QueryPart7 = new InputQueryPanel();
            this.BtnPreview = new System.Windows.Forms.Button();
            this.PnlBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // LblHeader
            // 
            this.LblHeader.BackColor = System.Drawing.SystemColors.Control;
            this.LblHeader.Location = new System.Drawing.Point(13, 12);
            this.LblHeader.Name = "LblHeader";
            this.LblHeader.Size = new System.Drawing.Size(266, 12);
            this.LblHeader.TabIndex = 0;
            // 
            // BtnOk
            // 
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOk.Location = new System.Drawing.Point(11, 4);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(65, 20);
            this.BtnOk.TabIndex = 0;
            this.BtnOk.Text = "OK";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(119, 4);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(65, 20);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = MessageTranslator.TransMsg(3770);
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnYes
            // 
            this.BtnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.BtnYes.Location = new System.Drawing.Point(61, 4);
            this.BtnYes.Name = "BtnYes";
            this.BtnYes.Size = new System.Drawing.Size(65, 20);
            this.BtnYes.TabIndex = 1;
            this.BtnYes.Text = MessageTranslator.TransMsg(31651);
            this.BtnYes.UseVisualStyleBackColor = true;
            this.BtnYes.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnNo
            // 
            this.BtnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnNo.Location = new System.Drawing.Point(168, 4);
            this.BtnNo.Name = "BtnNo";
            this.BtnNo.Size = new System.Drawing.Size(65, 20);
            this.BtnNo.TabIndex = 3;
            this.BtnNo.Text = MessageTranslator.TransMsg(31652);
            this.BtnNo.UseVisualStyleBackColor = true;
            this.BtnNo.Click += new System.EventHandler(this.Btn_Click);
            // 
            // PnlBtn
            // 
            this.PnlBtn.Controls.Add(this.BtnOk);
            this.PnlBtn.Controls.Add(this.BtnYes);
            this.PnlBtn.Controls.Add(this.BtnCancel);
            this.PnlBtn.Controls.Add(this.BtnNo);
            this.PnlBtn.Controls.Add(this.BtnSet);
            this.PnlBtn.Controls.Add(this.BtnNoNeed);
            this.PnlBtn.Controls.Add(this.BtnAbort);
            this.PnlBtn.Controls.Add(this.BtnIgnore);
            this.PnlBtn.Controls.Add(this.BtnJikkou);
            this.PnlBtn.Controls.Add(this.BtnAll);
            this.PnlBtn.Controls.Add(this.BtnYesToAll);
            this.PnlBtn.Controls.Add(this.BtnNoToAll);
            this.PnlBtn.Controls.Add(this.BtnPreview);
            this.PnlBtn.Location = new System.Drawing.Point(2, 28);
            this.PnlBtn.Name = "PnlBtn";
            this.PnlBtn.Size = new System.Drawing.Size(656, 36);
            this.PnlBtn.TabIndex = 8;
            // 
            // BtnSet
            // 
            this.BtnSet.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnSet.Location = new System.Drawing.Point(214, 4);
            this.BtnSet.Name = "BtnSet";
            this.BtnSet.Size = new System.Drawing.Size(65, 20);
            this.BtnSet.TabIndex = 8;
            this.BtnSet.Text = MessageTranslator.TransMsg(3402);
            this.BtnSet.UseVisualStyleBackColor = true;
            this.BtnSet.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnNoNeed
            // 
            this.BtnNoNeed.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnNoNeed.Location = new System.Drawing.Point(255, 4);
            this.BtnNoNeed.Name = "BtnNoNeed";
            this.BtnNoNeed.Size = new System.Drawing.Size(65, 20);
            this.BtnNoNeed.TabIndex = 4;
            this.BtnNoNeed.Text = MessageTranslator.TransMsg(18949);
            this.BtnNoNeed.UseVisualStyleBackColor = true;
            this.BtnNoNeed.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnAbort
            // 
            this.BtnAbort.BackColor = System.Drawing.SystemColors.Control;
            this.BtnAbort.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnAbort.Location = new System.Drawing.Point(300, 4);
            this.BtnAbort.Name = "BtnAbort";
            this.BtnAbort.Size = new System.Drawing.Size(65, 20);
            this.BtnAbort.TabIndex = 6;
            this.BtnAbort.Text = MessageTranslator.TransMsg(5953);
            this.BtnAbort.UseVisualStyleBackColor = false;
            this.BtnAbort.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnIgnore
            // 
            this.BtnIgnore.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnIgnore.Location = new System.Drawing.Point(341, 4);
            this.BtnIgnore.Name = "BtnIgnore";
            this.BtnIgnore.Size = new System.Drawing.Size(65, 20);
            this.BtnIgnore.TabIndex = 5;
            this.BtnIgnore.Text = MessageTranslator.TransMsg(31653);
            this.BtnIgnore.UseVisualStyleBackColor = true;
            this.BtnIgnore.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnJikkou
            // 
            this.BtnJikkou.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnJikkou.Location = new System.Drawing.Point(386, 4);
            this.BtnJikkou.Name = "BtnJikkou";
            this.BtnJikkou.Size = new System.Drawing.Size(65, 20);
            this.BtnJikkou.TabIndex = 7;
            this.BtnJikkou.Text = MessageTranslator.TransMsg(3988);
            this.BtnJikkou.UseVisualStyleBackColor = false;
            this.BtnJikkou.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnAll
            // 
            this.BtnAll.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnAll.Location = new System.Drawing.Point(434, 4);
            this.BtnAll.Name = "BtnAll";
            this.BtnAll.Size = new System.Drawing.Size(65, 20);
            this.BtnAll.TabIndex = 9;
            this.BtnAll.Text = MessageTranslator.TransMsg(33115);
            this.BtnAll.UseVisualStyleBackColor = false;
            this.BtnAll.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnYesToAll
            // 
            this.BtnYesToAll.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnYesToAll.Location = new System.Drawing.Point(490, 4);
            this.BtnYesToAll.Name = "BtnYesToAll";
            this.BtnYesToAll.Size = new System.Drawing.Size(65, 20);
            this.BtnYesToAll.TabIndex = 10;
            this.BtnYesToAll.Text = MessageTranslator.TransMsg(33116);
            this.BtnYesToAll.UseVisualStyleBackColor = false;
            this.BtnYesToAll.Click += new System.EventHandler(this.Btn_Click);
            // 
            // BtnNoToAll
            // 
            this.BtnNoToAll.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnNoToAll.Location = new System.Drawing.Point(544, 4);
            this.BtnNoToAll.Name = "BtnNoToAll";
            this.BtnNoToAll.Size = new System.Drawing.Size(65, 20);
            this.BtnNoToAll.TabIndex = 11;
            this.BtnNoToAll.Text = MessageTranslator.TransMsg(33117);
            this.BtnNoToAll.UseVisualStyleBackColor = false;
            this.BtnNoToAll.Click += new System.EventHandler(this.Btn_Click);
            // 
            // pctBxIcon
            // 
            this.pctBxIcon.Location = new System.Drawing.Point(2, 2);
            this.pctBxIcon.Name = "pctBxIcon";
            this.pctBxIcon.Size = new System.Drawing.Size(20, 20);
            this.pctBxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pctBxIcon.TabIndex = 9;
            this.pctBxIcon.TabStop = false;
            // 
            // QueryPart1
            // 
            this.QueryPart1.BackColor = System.Drawing.SystemColors.Control;
            this.QueryPart1.Location = new System.Drawing.Point(13, 45);
            this.QueryPart1.Name = "IQPrts1";
            this.QueryPart1.Size = new System.Drawing.Size(307, 53);
            this.QueryPart1.TabIndex = 1;
            this.QueryPart1.TabStop = false;
            // 
            // QueryPart2
            // 
            this.QueryPart2.BackColor = System.Drawing.SystemColors.Control;
            this.QueryPart2.Location = new System.Drawing.Point(13, 109);
            this.QueryPart2.Name = "IQPrts2";
            this.QueryPart2.Size = new System.Drawing.Size(307, 52);
            this.QueryPart2.TabIndex = 2;
            this.QueryPart2.TabStop = false;
            // 
            // QueryPart3
            // 
            this.QueryPart3.BackColor = System.Drawing.SystemColors.Control;
            this.QueryPart3.Location = new System.Drawing.Point(13, 171);
            this.QueryPart3.Name = "IQPrts3";
            this.QueryPart3.Size = new System.Drawing.Size(307, 52);
            this.QueryPart3.TabIndex = 3;
            this.QueryPart3.TabStop = false;
            // 
            // QueryPart4
            // 
            this.QueryPart4.BackColor = System.Drawing.SystemColors.Control;
            this.QueryPart4.Location = new System.Drawing.Point(13, 229);
            this.QueryPart4.Name = "IQPrts4";
            this.QueryPart4.Size = new System.Drawing.Size(307, 52);
            this.QueryPart4.TabIndex = 4;
            this.QueryPart4.TabStop = false;
            // 
            // QueryPart5
            // 
            this.QueryPart5.BackColor = System.Drawing.SystemColors.Control;
            this.QueryPart5.Location = new System.Drawing.Point(13, 288);
            this.QueryPart5.Name = "IQPrts5";
            this.QueryPart5.Size = new System.Drawing.Size(307, 52);
            this.QueryPart5.TabIndex = 5;
            this.QueryPart5.TabStop = false;
            // 
            // QueryPart6
            // 
            this.QueryPart6.BackColor = System.Drawing.SystemColors.Control;
            this.QueryPart6.Location = new System.Drawing.Point(13, 350);
            this.QueryPart6.Name = "IQPrts6";
            this.QueryPart6.Size = new System.Drawing.Size(307, 52);
            this.QueryPart6.TabIndex = 6;
            this.QueryPart6.TabStop = false;
            // 
            // QueryPart7
            // 
            this.QueryPart7.BackColor = System.Drawing.SystemColors.Control;
            this.QueryPart7.Location = new System.Drawing.Point(13, 412);
            this.QueryPart7.Name = "IQPrts7";
            this.QueryPart7.Size = new System.Drawing.Size(307, 52);
            this.QueryPart7.TabIndex = 7;
            this.QueryPart7.TabStop = false;
            // 
            // BtnPreview
            // 
            this.BtnPreview.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnPreview.Location = new System.Drawing.Point(585, 5);
            this.BtnPreview.Name = "BtnPreview";
            this.BtnPreview.Size = new System.Drawing.Size(65, 20);
            this.BtnPreview.TabIndex = 12;
            this.BtnPreview.Text = MessageTranslator.TransMsg(37025);
            this.BtnPreview.UseVisualStyleBackColor = false;
            this.BtnPreview.Click += new System.EventHandler(this.Btn_Click);
            // 
            // InputQueryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 459);
            this.Controls.Add(this.pctBxIcon);
            this.Controls.Add(this.QueryPart1);
            this.Controls.Add(this.QueryPart2);
            this.Controls.Add(this.QueryPart3);
            this.Controls.Add(this.QueryPart4);
            this.Controls.Add(this.QueryPart5);
            this.Controls.Add(this.QueryPart6);
            this.Controls.Add(this.QueryPart7);
            this.Controls.Add(this.PnlBtn);
            this.Controls.Add(this.LblHeader);
            this.Name = "UInputQuery";
            this.Text = "UInputQuery";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UInputQuery_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UInputQuery_FormClosed);
            this.Load += new System.EventHandler(this.UInputQuery_Load);
            this.Shown += new System.EventHandler(this.UInputQuery_Shown);
            this.PnlBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctBxIcon)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container released in Dispose when disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Caption above the panels; the constructor sets its text, position and visibility, and
        /// ShowButton sets its width to GamenY.
        /// </summary>
        public System.Windows.Forms.Label LblHeader;
        /// <summary>
        /// One button per DialogButton kind; ShowButton shows only the listed ones, and SetResult
        /// maps each back to its kind.
        /// </summary>
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnYes;
        private System.Windows.Forms.Button BtnNo;
        /// <summary>
        /// Holds every button; it is positioned on the first layout pass and then docked to the
        /// bottom.
        /// </summary>
        public System.Windows.Forms.Panel PnlBtn;
        /// <summary>
        /// Seven fixed panel slots, filled in order from QueryItems by Show1 and read back in order
        /// by SetResult.
        /// </summary>
        public InputQueryPanel QueryPart1;
        public InputQueryPanel QueryPart2;
        public InputQueryPanel QueryPart3;
        public InputQueryPanel QueryPart4;
        public InputQueryPanel QueryPart5;
        public InputQueryPanel QueryPart6;
        public InputQueryPanel QueryPart7;
        private System.Windows.Forms.Button BtnIgnore;
        private System.Windows.Forms.Button BtnNoNeed;
        private System.Windows.Forms.Button BtnAbort;
        private System.Windows.Forms.Button BtnJikkou;
        private System.Windows.Forms.Button BtnSet;
        private System.Windows.Forms.Button BtnAll;
        private System.Windows.Forms.Button BtnYesToAll;
        private System.Windows.Forms.Button BtnNoToAll;
        private System.Windows.Forms.PictureBox pctBxIcon;
        private System.Windows.Forms.Button BtnPreview;

    }
}

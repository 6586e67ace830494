/*
 * Prints one of three things through a single PrintDocument: a TreeView, a DataGridView list, or a
 * gantt-style DataGridView with load bars. Each public Start method checks that there is data and
 * resets the progress fields. It then detaches every page handler, attaches the one for its kind,
 * optionally shows a preview, and calls Print. The attached handler sets up page geometry and font
 * metrics on its first call (pageNumber 0), draws a header, then draws rows or nodes through
 * WriteLn until one no longer fits. At that point it sets HasMorePages so the next page resumes
 * there. Progress is kept in shared fields (pageNumber, rowIndex, printedNodes, CurrentY,
 * textPos), so one instance runs one print at a time, and every coordinate is margin-relative
 * because the drawing helpers add marginLeft and marginTop.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// Holds all print progress in fields that persist between PrintPage callbacks. A page handler
    /// therefore continues exactly where the previous page stopped, and starting a new print must
    /// reset these fields first.
    /// </summary>
    public class TreePrinter
    {
        #region "面変数"
        /// <summary>
        /// Zero means the next PrintPage call is the first page and must initialize metrics and
        /// layout. It is incremented before drawing, so the first page shows "Page=1".
        /// </summary>
        private int pageNumber = 0;      //  印刷ページ番号
        /// <summary>
        /// Cursor into the string WriteLn is drawing. Every exit path of WriteLn sets it back to 0,
        /// so it only carries state within one call.
        /// </summary>
        private int textPos = 0;         //  印刷文字列の文字位置
        private int originX = 0;         //　印刷領域の左端
        private int originY = 0;         //　印刷領域の上端

        /// <summary>
        /// TovarCls sets this first and TovarValSet(e, ...) then overrides it. The list and gantt
        /// headers replace it with the summed column width when fitToPage is false.
        /// </summary>
        private Int32 printWidth;        // 印刷に使用可能な幅
        private Int32 printHeight;       // 印刷に使用可能な高さ
        /// <summary>
        /// Bottom of the lowest text drawn so far on the page. WriteLn only ever raises it,
        /// PrintSLn adds spacing, and the page handlers reset it to 0 between pages.
        /// </summary>
        private Int32 currentY;          // 印刷中の垂直方向の位置

        /// <summary>
        /// Read from the configured print margin on the first page. Every drawing helper adds
        /// marginLeft and marginTop, so all other coordinates are relative to them.
        /// </summary>
        private int marginTop = 10;      // 印刷開始位置（上下
        private int marginLeft = 10;     // 印刷開始位置（左右
        /// <summary>
        /// -1 means the date has not been measured yet. Whichever header runs first fixes it, and
        /// TovarValSet() does not reset it, so it keeps that value for later prints by the same
        /// instance.
        /// </summary>
        private int dateX = -1;          // 日付印刷位置
        /// <summary>
        /// Gap that PrintSLn(0) adds below the current line.
        /// </summary>
        private int lineSpacing = 10;    // 行の改行量
        /// <summary>
        /// WriteLn stops after this many lines for one cell and treats the rest of the text as
        /// done, returning true.
        /// </summary>
        private int maxLines = 2;        // 一項目あたりの最大印刷行
        /// <summary>
        /// When true, column widths are scaled to printWidth. When false, printWidth is replaced by
        /// the total of the column widths.
        /// </summary>
        private bool fitToPage = false;  // 画面表示域を印刷領域とする場合true：そうでない場合false
        private string dateText = "";    // 当日日付の文字列
        private string title = "";       // 印刷するタイトル名等の文字列
        private string fontName = "";    // 印刷文字のフォント名
        private Font printFont;          // 印刷文字のフォント
        private PrintDocument document = null;   // 印刷ドキュメント
        private PrintPreviewDialog previewDialog;
        /// <summary>
        /// WriteLn turns "\r\n" and "\r" into this string and then splits lines on newLineChar, so
        /// both fields must name the same character.
        /// </summary>
        private string newLine = "\n";   // 改行コードの定義
        private char newLineChar = '\n'; // WriteLnの中でテキストの１行を判断するのに使用する改行コード
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.TreeNode topNode;
        /// <summary>
        /// Copied back into topNode after the last page, so a second run (the real print after a
        /// preview) starts again from the first top node.
        /// </summary>
        private System.Windows.Forms.TreeNode startNode; // ツリー印刷時、印刷を開始したノード
        /// <summary>
        /// Counts the nodes under the current top node that have already been drawn. PrintTreeNode
        /// still walks those nodes on later pages but draws nothing for them, which keeps nodeIndex
        /// and the connector lines consistent.
        /// </summary>
        private int printedNodes = 0;    //　ツリー印刷時に、印刷した行数
        /// <summary>
        /// Pre-order visit counter, set to 0 before each page's walk and compared with
        /// printedNodes.
        /// </summary>
        private int nodeIndex = 0;       //　ツリー印刷時に、現在処理中のノード番号
        private int nodeIndent = 20;     //　ツリー印刷時、1ノードあたりのインデント幅
        private int nodeHeight = 0;      //　ツリー印刷時、1ノードあたりの縦線の長さ（行の高さにあわせて算出される
        private int nodeHalfHeight = 0;  // ツリー印刷時、1ノードあたりの横線の長さ（行の高さにあわせて算出される
        /// <summary>
        /// Width of "A" in the print font. It is the fallback width for zero-width gantt columns
        /// and the unit for the date column offsets in TovarValSet.
        /// </summary>
        private int charWidth = 0;       // M幅
        private int lineHeight = 0;      // 行の高さ
        private int treeX = 0;           // ツリー印刷時、ツリーを印刷する開始x位置
        private int namePosX = 250;      // ツリー印刷時、品名を印刷する開始x位置
        private int orderPosX = 300;     // ツリー印刷時、手配番号を印刷する開始x位置
        private int volPosX = 450;       // ツリー印刷時、数量を印刷する開始x位置
        /// <summary>
        /// Only assigned in Parts and Proj modes.
        /// </summary>
        private int kiketsuPosX;         // ツリー印刷時、既欠数量を印刷する開始x位置
        private int datePosX = 500;      // ツリー印刷時、納品期日を印刷する開始x位置
        /// <summary>
        /// Next grid row to print. A row that does not fit leaves this unchanged, so the next page
        /// prints that row again from its start.
        /// </summary>
        private int rowIndex;            // 印刷中の行番号(データグリッドからの印刷用)
        private TTreeMode treeMode;
        private DataGridView grid;

        private Pen boxPen = new Pen(Color.Black, 1);       // 折りたたみ印用
        private Pen treeLinePen = new Pen(Color.Black, 1);  // ツリー線用
        private Pen whitePen = new Pen(Color.White, 1);     // 折りたたみ印の白線用
        private Pen framePen = new Pen(Color.Red, 1);       // 描画領域の確認用Pen

        /// <summary>
        /// Planned once, while the list is empty, on the first header and reused on later pages;
        /// the Start methods clear them. In list printing they are indexed by grid column, with
        /// omitted columns at width 0. In gantt printing the fixed columns come first, followed by
        /// the plan columns.
        /// </summary>
        private List<int> colWidths = new List<int>();       // 各項目の印刷幅
        private List<int> colPositions = new List<int>();    // 各項目の印刷開始x位置
        private List<string> omitFields = new List<string>(); // 印刷しない項目のタイトル名
        /// <summary>
        /// A comma-style list that PrintIchiranHeader consumes one item per grid column, so it is
        /// empty after the first page's planning.
        /// </summary>
        private string widthSpec = "";  // データグリッドビューのColums.width(例 "40,0,30,30.....")

        /// <summary>
        /// ガントチャート・印刷タブの印刷で使用する変数
        /// </summary>
        private int planStartCol;        // 計画列の開始列
        private int planEndCol;          // 計画列の終了列（この列は含まない）
        private int fixedCols = 3;       // 固定項目の列数
        /// <summary>
        /// Pixel height that stands for 100% load, computed as lineHeight * 200 / maxLoadRate so
        /// that maxLoadRate fills the two-line band. Example: lineHeight 15 and maxLoadRate 150
        /// give 20, and a 150% bar is 30 pixels, exactly the band height.
        /// </summary>
        private int loadBarHeight;       // 配負荷率100%の線の高さ
        private int planWidth = 80;      // 計画列の幅
        private Decimal maxLoadRate = 150;     // 最大配負荷率　以上線を赤印
        private Decimal checkLoadRate = 120;   // チェック負荷率　以上線をピンク印
        /// <summary>
        /// Band geometry of the current load row, set in PrintBGantPage before its plan cells draw
        /// their bars upward from bandBottom.
        /// </summary>
        private int bandTop;             // 配負荷行の帯の上端
        private int bandHeight;          // 配負荷行の帯の高さ
        private int bandBottom;          // 配負荷行の帯の下端
        private Pen gridPen = new Pen(AppGlobals.BGray3, 1);

        private int CurrentY
        {
            get
            {
                return this.currentY;
            }
            set
            {
                this.currentY = value;
            }
        }

        #endregion

        /// <summary>
        ///  印刷クラスの初期化
        /// </summary>
        /// <param name="FontSize">印刷フォントサイズ、指定しない場合はdefaultのサイズを使用</param>
        public TreePrinter(int FontSize = -1)
        {
            // An empty configured system font name falls back to the default system font.
            if (TextExtensions.isNotNull(AppStartup.Network.FontNameSys))
            {
                fontName = AppStartup.Network.FontNameSys;
            }
            else
            {
                fontName = System.Drawing.SystemFonts.DefaultFont.Name;
            }

            // The document and its EndPrint hook are created once and reused by every print this
            // instance starts. Only the PrintPage handler changes between prints.
            this.document = new System.Drawing.Printing.PrintDocument();
            this.document.EndPrint += new PrintEventHandler(this.BlEndPrintProc);
            // A negative size (the default argument) means the configured print font size is used.
            if (FontSize < 0)
            {
                this.printFont = new Font(fontName, AppStartup.Network.PrintFontSize);
            }
            else
            {
                this.printFont = new Font(fontName, FontSize);
            }
            //印刷プレビューのダイアログ
            this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
            // The preview dialog's position and size are restored when it loads and saved when it
            // closes.
            this.previewDialog.Load += new System.EventHandler(this.MemPrintPreviewDialog_Load);
            this.previewDialog.FormClosing += new FormClosingEventHandler(this.MemPrintPreviewDialog_FormClosing);
        }

        void MemPrintPreviewDialog_Load(object sender, EventArgs e)
        {
            // The stored value is "left, top, width, height". Nothing is applied when no value has
            // been stored yet.
            string txt = AppStartup.ClientDb.GetTxt("PrintPreviewDialog", "Form", "NONE", "", AppGlobals.AttribType.prv);  // "Left, top, width, height";
            if (TextExtensions.isNotNull(txt))
            {
                // The four values are passed to SetBounds in the order they are cut, which matches
                // the order FormClosing writes them.
                int gx = AppStartup.Ui.CutInt(ref txt);
                int gy = AppStartup.Ui.CutInt(ref txt);
                int gh = AppStartup.Ui.CutInt(ref txt);
                int gw = AppStartup.Ui.CutInt(ref txt);
                this.previewDialog.SetBounds(gx, gy, gh, gw);
            }
        }

        void MemPrintPreviewDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored in the same left, top, width, height order that the Load handler reads back.
            string ntxt = this.previewDialog.Left.ToString() + "," + this.previewDialog.Top.ToString() + "," + this.previewDialog.Width.ToString() + "," + this.previewDialog.Height.ToString();
            AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, "PrintPreviewDialog", "Form", "NONE", "", 0, 0, ntxt, AppGlobals.AttribType.prv);  // "Left, top, width, height";

        }


        /// <summary>
        /// Removing a handler that is not attached has no effect on a .NET event. This can
        /// therefore run before any attach, and exactly one page handler stays on the reused
        /// document.
        /// </summary>
        private void DetachPrintPage()
        {
            this.document.PrintPage -= this.PrintTreeClas;
            this.document.PrintPage -= this.PrintIchiranClas;
            this.document.PrintPage -= this.PrintBGantClas;
        }

        /// <summary>
        /// Called only on the first page of a print. It sets a provisional area of page size minus
        /// 35 in each direction; TovarValSet(e, ...) recalculates both values right after.
        /// </summary>
        private void TovarCls(PrintPageEventArgs e)
        {
            this.originX = 0;    // 印刷領域の左端
            this.originY = 0;    // 印刷領域の上端
            this.printWidth = e.PageBounds.Width;
            this.printWidth = this.printWidth - 35;
            this.printHeight = e.PageBounds.Height;
            this.printHeight = this.printHeight - 35;   // 印刷開始位置から印刷に実際に使用可能な高さを算出しておく
            // Makes tree connector lines dotted, which TovarValSet(e, ...) never changes.
            this.treeLinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;  //ツリー線の種類をセットしておく
        }

        /// <summary>
        /// 印刷の進行状況を示す変数の初期化
        /// </summary>
        /// <remarks></remarks>
        private void TovarValSet()
        {
            this.textPos = 0;    // 印刷文字列の文字位置
            this.printedNodes = 0;      //　ツリー印刷のため
            // Setting this to 0 makes the next PrintPage callback re-run initialization. That is
            // what lets the real print after a preview begin again at page 1.
            this.pageNumber = 0;    // 印刷ページ番号(ツリー印刷の判断のためにも使用する)

            this.CurrentY = 0;

            // Reset here because the list and gantt handlers resume from rowIndex.
            this.rowIndex = 0;
        }

        /// <summary>
        /// 印刷範囲と各印刷位置を設定する
        /// </summary>
        /// <param name="e"></param>
        /// <param name="linesPerItem">一項目あたりの最大印刷行</param>
        /// <param name="fitToPage">印刷領域に合わせて項目幅を調整するか</param>
        /// <remarks></remarks>
        private void TovarValSet(PrintPageEventArgs e, int linesPerItem, bool fitToPage)
        {
            // The configured margin string is read by successive CutInt calls in this order: left
            // margin, top margin, width reduction, height reduction.
            string tmp = AppStartup.Network.PrintMargin;
            this.marginLeft = AppStartup.Ui.CutInt(ref tmp);    // 印刷開始左マージン
            this.marginTop = AppStartup.Ui.CutInt(ref tmp);    // 印刷開始上マージン
            this.printWidth = e.PageBounds.Width;
            this.printWidth = this.printWidth - AppStartup.Ui.CutInt(ref tmp);
            this.printHeight = e.PageBounds.Height;
            // Example: page height 1100 with height reduction 40 and top margin 20 gives 1100 - 35
            // - 40 - 20 = 1005 usable pixels.
            this.printHeight = this.printHeight - 35 - AppStartup.Ui.CutInt(ref tmp) - this.marginTop;   // 印刷開始位置から印刷に実際に使用可能な高さを算出しておく

            this.maxLines = linesPerItem;
            this.fitToPage = fitToPage;

            // Indent and column start positions come from configuration on every first page,
            // replacing the field defaults.
            this.nodeIndent = AppStartup.Network.NodeIndent;      //ツリーインデントの初期化
            this.namePosX = AppStartup.Network.PrintTreeNamePos;   // 品番名印刷開始位置
            this.orderPosX = AppStartup.Network.PrintTreePOrderPos;  // 手配番号等印刷開始位置

            // Parts and Proj share the volume and already-short columns. Seiban mode has its own
            // volume position and leaves kiketsuPosX unchanged.
            if (TextExtensions.In(this.treeMode, new Object[] { TTreeMode.Parts, TTreeMode.Proj }))
            {
                this.volPosX = AppStartup.Network.PrintTreeVolPos;            // 数量印刷開始位置
                this.kiketsuPosX = AppStartup.Network.PrintTreeklPos;  // 既欠数量印刷開始位置
            }
            else if (this.treeMode == TTreeMode.Seiban)
            {
                this.volPosX = AppStartup.Network.PrintTreeSeibVolPos;        // 数量印刷開始位置
            }

            // Date column offsets use charWidth, so the handler must measure it before calling
            // here. Example: printWidth 800 and charWidth 8 give 712 for Parts without a
            // configured position, 680 for Proj, and 720 for Seiban.
            switch (this.treeMode)
            {
                case TTreeMode.Parts:
                    if (AppStartup.Network.PrintTreeDatePos == 0)
                        this.datePosX = this.printWidth - this.charWidth * 11;    // 納品期日印刷開始位置
                    else
                        this.datePosX = AppStartup.Network.PrintTreeDatePos;
                    break;

                case TTreeMode.Proj:
                    this.datePosX = this.printWidth - this.charWidth * 15;    // 納品期日印刷開始位置
                    break;

                default:
                    this.datePosX = this.printWidth - this.charWidth * 10;    // 納品期日印刷開始位置
                    break;
            }

        }


        /// <summary>
        /// The tree fields are stored before the emptiness check, so topNode and startNode change
        /// even when nothing is printed.
        /// </summary>
        public void StartTreePrint(System.Windows.Forms.TreeView tv, System.Windows.Forms.TreeNode topnode, TTreeMode _TreeMode, string titlettr)
        {
            this.treeView = tv;
            this.topNode = topnode;
            this.startNode = topnode;
            this.treeMode = _TreeMode;

            // Stops with a message when there is no tree or it has no nodes.
            if (this.treeView == null || this.treeView.Nodes.Count == 0)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(39931) + "\r\n" + MessageTranslator.TransMsg(42178));
                return;
            }

            DialogButton selBtn;
            // The user chooses among print, preview, or cancel. Cancel leaves without touching the
            // document.
            selBtn = AppStartup.Ui.MsgBtns(titlettr + MessageTranslator.TransMsg(39932), new DialogButton[] { DialogButton.Yes, DialogButton.Preview, DialogButton.Cancel });  // 印刷しますか？
            if (selBtn == DialogButton.Cancel)
                return;
            else
                this.title = titlettr;


            this.TovarValSet();    // クラス全体で使用する変数のセット

            // Handlers of earlier prints are removed before the handler is added.
            this.DetachPrintPage();
            // The tree handler walks from topNode and, through printedNodes, resumes a partly
            // printed subtree on the next page.
            this.document.PrintPage += this.PrintTreeClas;

            // During the preview every page is rendered once. The last page resets the progress
            // fields and restores topNode, so the Print call that follows starts from the top
            // again. A dialog result other than OK ends the method without printing.
            if (selBtn == DialogButton.Preview)
            {
                if (this.previewDialog == null)
                {
                    this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
                }

                this.previewDialog.Document = this.document;
                if (this.previewDialog.ShowDialog() != DialogResult.OK) { return; }
            }

            // Print runs the PrintPage handler synchronously for every page, so the message below
            // appears after printing has finished.
            this.document.Print();		// 印刷開始

            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(39933)); // 印刷処理が終了しました。
        }

        /// <summary>
        /// データグリッドビューを印刷する
        /// </summary>
        /// <param name="_g">印刷するデータグリッドビュー</param>
        /// <param name="DoPreview">プレビューを実行するか</param>
        /// <param name="OminField">印刷しない項目のタイトル名</param>
        /// <param name="wstr">各項目の印刷幅</param>
        /// <param name="Title">印刷ページのタイトル</param>
        /// <remarks></remarks>
        public void StartIchiranPrint(System.Windows.Forms.DataGridView _g, bool DoPreview, string OminField, string wstr, string Title)
        {

            // An empty grid only shows a message, so the page handler never sees zero rows.
            if (_g.Rows.Count <= 0)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(698));         // "印刷対象データがありません");
                return;
            }

            this.grid = _g;
            this.title = Title;
            this.widthSpec = wstr;


            this.TovarValSet();    // クラス全体で使用する変数のセット

            // Landscape is only ever switched on here. No method in this class sets it back, so it
            // stays in effect for later prints through the same document.
            if (AppStartup.Network.SetPrintDirection)
                this.document.DefaultPageSettings.Landscape = true;   // 印刷方向の指定

            this.DetachPrintPage();
            this.document.PrintPage += PrintIchiranClas;
            // Clearing the layout lists makes PrintIchiranHeader plan the column widths again for
            // this grid.
            this.colWidths.Clear();
            this.colPositions.Clear();
            this.omitFields.Clear();

            // Each CutStr call takes one header title from OminField until the string is empty.
            // Matching columns are neither measured nor printed.
            while (TextExtensions.isNotNull(OminField))
            {
                this.omitFields.Add(AppStartup.Ui.CutStr(ref OminField));
            }

            if (DoPreview)
            {
                if (this.previewDialog == null)
                {
                    this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
                }

                this.previewDialog.Document = this.document;
                if (this.previewDialog.ShowDialog() != DialogResult.OK) { return; }
            }

            this.document.Print();		// 印刷開始

            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(39933)); // 印刷処理が終了しました。

        }


        /// 
        /// 機　　能：ガントチャートを印刷する
        /// 

        public void StartBGantPrint(System.Windows.Forms.DataGridView _g, bool DoPreview,
            int FixedCol, int _PlnWidth,
               string StartDate, int daynum, string Title)

        {

            // An empty grid only shows a message, and no handler is attached.
            if (_g.Rows.Count <= 0)
            {
                AppStartup.Ui.MsgS(MessageTranslator.TransMsg(698));         // "印刷対象データがありません");
                return;
            }

            this.grid = _g;
            this.title = Title;

            this.TovarValSet();    // クラス全体で使用する変数のセット

            if (AppStartup.Network.SetPrintDirectionBGant)           // 日付（月）の広い印刷には横向き印刷は適さない
                this.document.DefaultPageSettings.Landscape = true;   // 縦書き横書きの設定

            // A configured value of 0 means the built-in thresholds of 150% (red) and 120% (pink)
            // are used.
            if (AppStartup.Network.MaxFukaritu == 0)
                this.maxLoadRate = 150;
            else
                this.maxLoadRate = AppStartup.Network.MaxFukaritu;
            if (AppStartup.Network.CheckFukaritu == 0)
                this.checkLoadRate = 120;
            else
                this.checkLoadRate = AppStartup.Network.CheckFukaritu;
            this.planWidth = _PlnWidth;
            this.fixedCols = FixedCol;


            // Plan columns are identified by their ToolTipText holding the formatted date.
            StartDate = AppStartup.Ui.ShowDateFormat(StartDate);      // "20120216" → "2012/02/16
            this.planStartCol = 0;
            // The loop does not stop at a match, so the last column whose tooltip equals the start
            // date wins.
            for (int i = 0; i < this.grid.ColumnCount; i++)
            {
                if (this.grid.Columns[i].ToolTipText == StartDate)
                {
                    this.planStartCol = i;
                }
            }

            // A match at column 0 cannot be told apart from no match, and both start the plan at
            // the first non-fixed column.
            if (this.planStartCol == 0)      // 元々計画列が含まれていない場合の処理
                this.planStartCol = this.fixedCols;

            // The end index is exclusive. Example: planStartCol 5 and daynum 30 print grid columns
            // 5 through 34.
            this.planEndCol = this.planStartCol + daynum;

            this.colWidths.Clear();
            this.colPositions.Clear();
            this.DetachPrintPage();
            this.document.PrintPage += PrintBGantClas;

            if (DoPreview)
            {
                if (this.previewDialog == null)
                {
                    this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
                }

                this.previewDialog.Document = this.document;
                if (this.previewDialog.ShowDialog() != DialogResult.OK) { return; }
            }

            this.document.Print();		// 印刷開始

            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(39933)); // 印刷処理が終了しました。
        }


        /// <summary>
        /// Draws the header of every tree page: page number and date at the right, the title
        /// centered in a font three points larger, and the column headings for the current mode.
        /// </summary>
        private void PrintTreePage(PrintPageEventArgs e)
        {
            if (this.dateX < 0)
            {
                // The date is measured once. Its x position keeps 35 pixels clear of the right
                // edge of the print area.
                this.dateText = "'" + DateTime.Today.ToString("yy/MM/dd");
                this.dateX = (Int32)(this.printWidth - 35 - e.Graphics.MeasureString(this.dateText, this.printFont).Width);
            }

            // With CurrentY at 0, this first line raises CurrentY to one line height, so the date
            // prints on the line below the page number.
            WriteLn(e, this.dateX, 0, 0, "Page=" + this.pageNumber, -1, false); // ページ番号の印刷
            WriteLn(e, this.dateX, this.CurrentY, 0, this.dateText, -1, false); // 当日日付の印刷
            this.PrintSLn(0);  // 行間の設定

            //title位置の設定
            Int32 titleX = (Int32)((this.printWidth - e.Graphics.MeasureString(this.title, new System.Drawing.Font(fontName, AppStartup.Network.PrintFontSize + 3)).Width) / 2f);

            WriteLn(e, titleX, this.nodeHalfHeight, 0, this.title, AppStartup.Network.PrintFontSize + 3, false); // タイトルの印刷

            // All heading cells share this y so they print on one row, whatever each WriteLn does
            // to CurrentY.
            int saveY = this.CurrentY;

            WriteLn(e, this.treeX, saveY, this.namePosX - this.treeX, MessageTranslator.TransMsg(1739), -1, false);
            WriteLn(e, this.namePosX, saveY, this.volPosX - this.namePosX, MessageTranslator.TransMsg(1740), -1, false);
            switch (this.treeMode)
            {
                case TTreeMode.Parts:
                    WriteLn(e, this.volPosX, saveY, this.printWidth - this.volPosX, MessageTranslator.TransMsg(1809), -1, false);
                    WriteLn(e, this.kiketsuPosX, saveY, this.printWidth - this.volPosX, MessageTranslator.TransMsg(43512), -1, false);
                    WriteLn(e, this.datePosX, saveY, this.printWidth - this.volPosX, MessageTranslator.TransMsg(39977), -1, false);
                    break;

                case TTreeMode.Proj:
                    WriteLn(e, this.volPosX, saveY, this.printWidth - this.volPosX, MessageTranslator.TransMsg(1176), -1, false);
                    WriteLn(e, this.datePosX, saveY, this.printWidth - this.volPosX, MessageTranslator.TransMsg(39978), -1, false);
                    break;

                default:
                    WriteLn(e, this.orderPosX, saveY, this.volPosX - this.orderPosX, MessageTranslator.TransMsg(39979), -1, false);
                    WriteLn(e, this.volPosX, saveY, this.printWidth - this.volPosX, MessageTranslator.TransMsg(39980), -1, false);
                    WriteLn(e, this.datePosX, saveY, this.printWidth - this.volPosX, MessageTranslator.TransMsg(3249), -1, false);
                    break;

            }

            PrintSLn(0);
        }

        /// <summary>
        /// Draws one tree node as a row, then its expanded children recursively in pre-order. Nodes
        /// already counted in printedNodes are visited without drawing. The method returns early,
        /// skipping the node's connectors and children, when the code cell does not fit on the
        /// page. LineX carries the x positions of ancestor levels that still have siblings below,
        /// so their vertical lines continue through this row.
        /// </summary>
        private void PrintTreeNode(PrintPageEventArgs e, Int32 depth, TreeNode pn, List<Int32> LineX)
        {
            bool wline = true;
            bool Mode = true;
            int XMinLeft = 0;
            int XMaxLeft = 0;
            int YMinTop = 0;
            int YMaxTop = 0;

            this.nodeIndex = this.nodeIndex + 1;
            // Nodes visited up to the count printed on earlier pages are skipped for drawing but
            // still walked. This keeps nodeIndex aligned with the pre-order position used on the
            // previous page.
            if (this.nodeIndex <= this.printedNodes) { Mode = false; } // 印刷が終了しているノードは印刷しない

            int saveY = this.CurrentY;
            int x1;
            int imageY = saveY;

            string nodetxt;
            string code = "";        // 品番
            string name = "";        // 名称
            string order = "";       // 手配番号
            string quantity = "";    // 数量
            string nohinDate = "";   //　納品希望日
            string kaitouDate = "";  //　回答日
            string remark = "";      // 納品期日等
            string work;
            string head = "";
            string suryoByoK = "";
            string zu = "";          // 図番マーク
            string tehai = "";       // 手配マーク

            // Parts nodes carry all their columns in the node text. The text before "\t× " holds
            // the code and the name in parentheses, and the rest holds quantity, drawing mark,
            // dates and remark, separated by spaces.
            if (this.treeMode == TTreeMode.Parts)
            {
                nodetxt = pn.Text;

                head = AppStartup.Ui.CutStr("\t× ", ref nodetxt, false);

                code = AppStartup.Ui.CutStr("\t (", ref head, false).Trim();
                name = AppStartup.Ui.CutStrEnd(")", ref head).Trim();

                nodetxt = nodetxt.Trim();

                // The first space-separated token after the head is the quantity, cut again at
                // "]".
                quantity = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();
                quantity = AppStartup.Ui.CutStr("]", ref quantity, false).Trim();

                if (nodetxt.Contains(MessageTranslator.TransMsg(43513)))
                {
                    zu = AppStartup.Ui.CutStr(MessageTranslator.TransMsg(43514), ref nodetxt, false).Trim();
                    suryoByoK = AppStartup.Ui.CutStr(" ", ref nodetxt, false);
                    suryoByoK = "(" + suryoByoK + ")";
                }
                else if (nodetxt.Contains("\t /"))
                {
                    nodetxt = nodetxt.Trim();
                    zu = AppStartup.Ui.CutStr(" ", ref nodetxt, false);
                }

                // In both branches the next two space-separated tokens are key=value pairs. The
                // part left in work after cutting at "=" becomes the requested delivery date and
                // the answer date.
                if (nodetxt.StartsWith(MessageTranslator.TransMsg(43134)))
                {
                    work = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();
                    nohinDate = AppStartup.Ui.CutStr("=", ref work, false).Trim();
                    nohinDate = work.Trim();
                    work = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();
                    kaitouDate = AppStartup.Ui.CutStr("=", ref work, false).Trim();
                    kaitouDate = work.Trim();
                }
                else
                {
                    // Before the dates, a trailing bracketed part of the text, if any, is kept as
                    // the arrangement mark.
                    work = AppStartup.Ui.CutStrEnd(MessageTranslator.TransMsg(146), ref nodetxt).Trim();
                    if (work.Contains("["))
                    {
                        AppStartup.Ui.CutStr("[", ref work, false).Trim();
                        tehai = "[" + work;
                    }

                    work = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();
                    nohinDate = AppStartup.Ui.CutStr("=", ref work, false).Trim();
                    nohinDate = work.Trim();
                    work = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();
                    kaitouDate = AppStartup.Ui.CutStr("=", ref work, false).Trim();
                    kaitouDate = work.Trim();
                }

                // Whatever remains after all the cuts is printed in the date column.
                remark = nodetxt.Trim();
            }
            else if (this.treeMode == TTreeMode.Proj)
            {
                // Proj node text is: name, code, a part ending in "×" that is discarded, the
                // quantity token, then the remark.
                nodetxt = pn.Text;

                name = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();
                code = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();
                quantity = AppStartup.Ui.CutStr("×", ref nodetxt, false);

                nodetxt = nodetxt.Trim();
                quantity = AppStartup.Ui.CutStr(" ", ref nodetxt, false).Trim();

                remark = nodetxt.Trim();
            }
            else if (pn.Tag is TreeRecord)
            {
                var rec = (TreeRecord)pn.Tag;
                code = rec.Code;
                name = rec.Name;

                // The order column shows "POrder:PEda" only when a POrder exists.
                if (TextExtensions.isNotNull(rec.POrder))
                    order = rec.POrder + ":" + rec.PEda.ToString();

                // Quantity shows KVol with HVol in parentheses.
                quantity = AppStartup.Ui.ConvS(rec.KVol, false) + "(" + AppStartup.Ui.ConvS(rec.HVol, false) + ")";

                remark = AppStartup.Ui.ShowDateFormatSuraY2MDS(rec.NDate);
            }

            // Text starts after the icon: indent per depth plus icon width plus 3. Example: treeX
            // 0, depth 2, indent 20 and nodeHeight 15 give 58.
            x1 = this.treeX + depth * this.nodeIndent + this.nodeHeight + 3;

            if (Mode)
            {
                //. 垂直方向が用紙の最下行を超えている場合は印刷しない
                if (!(this.WriteLn(e, x1, saveY, this.namePosX - x1, code, -1, false)))
                {
                    wline = false;
                    return;
                }

                // In Seiban mode the name column ends where the order column begins; in the other
                // modes it runs up to the volume column.
                Int32 nameWidth;
                if (this.treeMode == TTreeMode.Seiban)
                    nameWidth = this.orderPosX - this.namePosX;
                else
                    nameWidth = this.volPosX - this.namePosX;

                this.WriteLn(e, this.namePosX, saveY, nameWidth, name, -1, false);
                if (this.treeMode == TTreeMode.Seiban)
                    this.WriteLn(e, this.orderPosX, saveY, this.volPosX - this.orderPosX, order, -1, false); // 手配番号

                // The two dates print together in a font two points smaller.
                if (this.treeMode == TTreeMode.Parts)
                    this.WriteLn(e, this.kiketsuPosX, saveY, this.volPosX - this.kiketsuPosX, nohinDate + "        " + kaitouDate, AppStartup.Network.PrintFontSize - 2, false);

                this.WriteLn(e, this.volPosX, saveY, this.datePosX - this.volPosX, quantity + zu + suryoByoK + tehai, -1, false);
                this.WriteLn(e, this.datePosX, saveY, this.printWidth - this.datePosX, remark, -1, false);

                if (Mode)
                {
                    // 印刷ノードのアイコンを印刷
                    this.PrintImage(e, this.treeView.ImageList.Images[pn.ImageIndex], this.treeX + depth * this.nodeIndent, imageY + 2, this.nodeHeight, this.nodeHeight);
                }

                // Counted as printed only after its row has been drawn on this page.
                if (wline) this.printedNodes = this.printedNodes + 1; // 同一行で印刷可能と判断した時だけ、印刷済みとする
            }

            // 縦線を印刷する位置
            XMinLeft = (int)(this.nodeHeight * 0.5 + (depth - 1) * this.nodeIndent);
            XMaxLeft = (int)(XMinLeft + this.nodeIndent - this.nodeHeight * 0.5);

            // The elbow runs from a fifth of a half line below the row top down to half a line
            // further, about the row's middle.
            YMinTop = (int)(saveY + this.nodeHalfHeight * 0.2);
            YMaxTop = YMinTop + this.nodeHalfHeight;

            //　一番上の階層の時は線を印刷しない
            if (Mode && depth > 0)
            {

                // Depth-1 vertical lines are shifted one pixel right; the horizontal elbow keeps
                // the unshifted start.
                int linenum = 0;
                if (depth == 1) linenum = 1;
                this.PrintLine(e, treeLinePen, XMinLeft + linenum, YMinTop, XMinLeft + linenum, YMaxTop);  // 縦線印刷
                this.PrintLine(e, treeLinePen, XMinLeft, YMaxTop, XMaxLeft, YMaxTop);  // アイコンへの横線印刷


                // Each ancestor x in LineX gets a segment through this row, extended half a line,
                // so the sibling lines of higher levels stay continuous.
                if (LineX.Count > 0)
                {
                    foreach (int i2 in LineX)
                    {
                        this.PrintLine(e, treeLinePen, i2, YMinTop, i2, YMaxTop + this.nodeHalfHeight);
                    }
                }
            }


            // Only expanded children are visited, which is the same rule ExpandedNodeCount uses to
            // decide when a top node is finished.
            if (pn.IsExpanded)
            {

                foreach (TreeNode pn2 in pn.Nodes)
                {
                    // For a parent with several children, each child that has a following sibling
                    // gets a short segment below the parent, and its x is registered in LineX. At
                    // the last child the most recent entry is removed, so that level's line ends
                    // there.
                    if (pn.Nodes.Count > 1)
                    {
                        if (pn2.NextNode != null)
                        {
                            if (Mode)
                            {
                                this.PrintLine(e, this.treeLinePen, XMinLeft + this.nodeIndent, YMaxTop + this.nodeHeight, XMinLeft + this.nodeIndent, YMaxTop + this.nodeHeight + this.nodeHalfHeight);  // 縦線印刷
                            }
                            if (!(LineX.Contains(XMinLeft + this.nodeIndent)))
                            {
                                LineX.Add(XMinLeft + this.nodeIndent); // 次の兄弟ノードまで縦線を印刷する
                            }
                        }
                        else
                        {
                            if (LineX.Count > 0)
                            {
                                LineX.RemoveAt(LineX.Count - 1);
                            }
                        }
                    }
                    this.PrintTreeNode(e, depth + 1, pn2, LineX); // 子ノードを印刷
                }
            }
            else if (pn.Nodes.Count > 0 & Mode)
            {
                // 子ノードがあるが展開されていない場合の処理
                Int32 slim = (Int32)(this.nodeHeight * 0.6) + 1;
                Int32 smin = (Int32)(this.nodeHeight * 0.3) + 1;

                // 黒の四角を印刷
                this.PrintRect(e,
                    boxPen,
                    XMinLeft - smin,
                    YMinTop + smin - 2,
                    slim,
                    slim);

                // 白、黒の線を印刷
                this.PrintLine(e, this.whitePen, XMinLeft, YMinTop + smin - 1, XMinLeft, YMinTop + smin + slim - 3);
                // White strokes clear the connector lines that pass through the box, then black
                // strokes draw a plus-shaped mark inside it.
                this.PrintLine(e, this.whitePen, XMinLeft - smin + 2, YMaxTop, XMinLeft - smin + slim - 1, YMaxTop);
                this.PrintLine(e, this.boxPen, XMinLeft, YMinTop + smin, XMinLeft, YMinTop + smin + slim - 4);
                this.PrintLine(e, this.boxPen, XMinLeft - smin + 2, YMaxTop, XMinLeft - smin + slim - 2, YMaxTop);
            }
        }


        // 一覧印刷用　項目幅の算出とタイトル・項目行の印刷
        private void PrintIchiranHeader(PrintPageEventArgs e)
        {
            // A missing title ends through the error exit before anything is drawn.
            if (TextExtensions.isNull(this.title))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(39981));   // ページのタイトルがセットされていません！！
            }

            Int32 titleX;
            Int32 nPt;
            // Planned only once per print, on the first page, because the Start method cleared the
            // lists.
            if (this.colWidths.Count == 0)
            { // 印刷する項目幅の計画を行う
                string spec;
                int width;
                int total = 0;
                double co;
                for (Int32 i = 0; i < this.grid.ColumnCount; i++)
                {
                    // One width item is consumed per grid column, omitted or not, so the width
                    // list lines up with the grid's column order.
                    spec = AppStartup.Ui.CutStr(ref this.widthSpec);
                    if (this.omitFields.Contains(this.grid.Columns[i].HeaderText))
                    {
                        width = 0;
                    }
                    else
                    {
                        // A column with no width item uses its on-screen width. A zero or negative
                        // width becomes one line height, so no printed column collapses.
                        if (TextExtensions.isNull(spec))
                            width = this.grid.Columns[i].Width;
                        else
                            width = AppStartup.Ui.ConvI(spec);

                        if (width <= 0)
                        {
                            width = this.nodeHeight;
                        }
                    }

                    this.colWidths.Add(width);
                    total += width;
                }

                co = 1d;
                // Example: printWidth 1000 and total 800 give 1.25, so a 100-wide column prints at
                // 125.
                if (this.fitToPage) { co = (double)this.printWidth / (double)total; }  // 印刷可能な画面の幅,印刷するデータの幅の比率
                else { this.printWidth = total; }

                this.colPositions.Add(0);
                this.colWidths[0] = (Int32)(this.colWidths[0] * co);
                for (Int32 i = 1; i < this.colWidths.Count; i++)
                {
                    this.colWidths[i] = (Int32)(this.colWidths[i] * co);
                    // Each position is the running sum of the scaled widths before it; omitted
                    // columns add 0.
                    this.colPositions.Add(this.colPositions[i - 1] + this.colWidths[i - 1]);
                }

                if (!(this.fitToPage))
                {
                    this.printWidth = total;
                }
            }

            //title位置の設定
            titleX = (Int32)((this.printWidth - e.Graphics.MeasureString(this.title, new System.Drawing.Font(fontName, AppStartup.Network.PrintFontSize + 3)).Width - this.marginLeft) / 2f) + this.marginLeft;
            WriteLn(e, titleX, 0, 0, this.title, AppStartup.Network.PrintFontSize + 3, false); // タイトルの印刷

            // Unlike the tree header, the date has no leading apostrophe and ends at the right
            // edge without the 35-pixel gap. Whichever header runs first fixes dateX.
            if (this.dateX < 0)
            {
                this.dateText = DateTime.Today.ToString("yy/MM/dd");
                this.dateX = (Int32)(this.printWidth - e.Graphics.MeasureString(this.dateText, this.printFont).Width);
            }

            WriteLn(e, this.dateX, 0, 0, "Page=" + this.pageNumber, -1, false); // ページ番号の印刷
            WriteLn(e, this.dateX, this.CurrentY, 0, this.dateText, -1, false); // 当日日付の印刷
            this.PrintSLn(0); // 行間スペースの設定
            // The column headings print at the height reached by the page number, date and
            // spacing.
            nPt = this.CurrentY; // タイトルを印刷した垂直方向の位置を保存する

            // Reset so the headings' WriteLn calls raise CurrentY to the bottom of the tallest
            // heading, where the first row begins.
            this.CurrentY = 0;

            for (Int32 i = 0; i < this.grid.ColumnCount; i++)
            {
                // Omitted columns are skipped here too, so their width-0 slots print nothing.
                if (!(this.omitFields.Contains(this.grid.Columns[i].HeaderText)))
                    this.WriteLn(e, this.colPositions[i], nPt, this.colWidths[i], this.grid.Columns[i].HeaderText, -1, false);
            }

            this.PrintSLn(0);

        }

        /// 
        /// 機　　能：一覧の１行を印刷する
        /// 戻り値　：正常終了= True, 印刷する領域がない場合=False
        /// 
        private bool PrintIchiranPage(PrintPageEventArgs e, Int32 rX)
        {
            string ntext;
            bool Mode = false;

            if (this.CurrentY < 0)
            {  // 前回印刷時に行った折り返し処理があると、マイナスの値になっているから
                this.CurrentY = -this.CurrentY + this.charWidth;
            }

            int saveY = this.CurrentY;
            this.CurrentY = this.currentY;

            for (int j = 0; j < grid.Columns.Count; j++)
            {

                if (!(this.omitFields.Contains(grid.Columns[j].HeaderText)))
                {
                    if (this.grid[j, rX].FormattedValue == null)
                        ntext = "";
                    else
                        ntext = this.grid[j, rX].FormattedValue.ToString();

                    // A cell that runs out of page height marks the row as not fitting, but the
                    // remaining cells are still attempted.
                    if (this.WriteLn(e, this.colPositions[j], saveY, this.colWidths[j], ntext, -1, false) == false) { Mode = true; }
                }
            }

            return ! Mode;
        }

        /// <summary>
        /// 固定項目列と計画列の区切り線を印刷する
        /// </summary>
        private void PrintGridLines(PrintPageEventArgs e, Int32 y1, Int32 y2, bool withPlan)
        {
            for (Int32 i = 1; i <= this.fixedCols; i++)
            {
                this.PrintLine(e, this.gridPen, this.colPositions[i], y1, this.colPositions[i], y2);
            }

            if (withPlan)
            {
                Int32 i2 = this.fixedCols;
                for (Int32 i = this.planStartCol; i < this.planEndCol; i++)
                {
                    this.PrintLine(e, this.gridPen, this.colPositions[i2], y1, this.colPositions[i2], y2);
                    i2++;
                }
            }
        }

        // ガントチャート印刷用　項目幅の算出とタイトル・項目行の印刷
        private void PrintBGantHeader(PrintPageEventArgs e)
        {
            if (TextExtensions.isNull(this.title))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(39981));        // "ページのタイトルがセットされていません！！");
            }

            Int32 titleX;
            Int32 nPt;
            Int32 nPt2;
            Int32 i3;
            if (this.colWidths.Count == 0)
            { // 印刷する項目幅の計画を行う
                int pl;
                Int32 gp = 0;
                double co;
                for (int i = 0; i < this.fixedCols; i++)
                {
                    // Zero-width fixed columns are printed one character wide instead of
                    // vanishing.
                    pl = grid.Columns[i].Width;
                    if (pl <= 0)
                    {
                        pl = this.charWidth;
                    }

                    this.colWidths.Add(pl);
                    gp += pl;
                }

                // 計画部分の計算を行う
                for (int i = this.planStartCol; i < this.planEndCol; i++)
                {
                    pl = grid.Columns[i].Width;

                    // Marks each plan column on the grid itself with "No" when it is narrower than
                    // planWidth and "Pln" otherwise.
                    if (pl < this.planWidth)
                    {
                        grid.Columns[i].Tag = "No";
                    }
                    else
                    {
                        grid.Columns[i].Tag = "Pln";
                    }

                    if (pl <= 0)
                    {
                        pl = this.charWidth;
                    }

                    this.colWidths.Add(pl);
                    gp += pl;
                }

                co = 1d;
                // If every width is 0 a message is shown and the scale stays 1, which avoids
                // dividing by zero.
                if (this.fitToPage)
                {
                    if (gp != 0)
                    {
                        co = (double)this.printWidth / (double)gp;  // 印刷可能な画面の幅,印刷するデータの幅の比率
                    }
                    else
                    {
                        AppStartup.Ui.MsgS(MessageTranslator.TransMsg(42297));        // 印刷対象データの項目サイズが 0 です。
                    }
                }
                else { this.printWidth = gp; }

                this.colPositions.Add(0);
                this.colWidths[0] = (Int32)(this.colWidths[0] * co);
                for (int i = 1; i < this.colWidths.Count; i++)
                {
                    this.colWidths[i] = (Int32)(this.colWidths[i] * co);
                    this.colPositions.Add(this.colPositions[i - 1] + this.colWidths[i - 1]);
                }

                if (!(this.fitToPage)) { this.printWidth = gp; }
            }

            // Centered the same way as the list title, but with the gantt font size plus three
            // points.
            titleX = (Int32)((this.printWidth - e.Graphics.MeasureString(this.title, new System.Drawing.Font(fontName, AppStartup.Network.PrintFontSizeBGant + 3)).Width - this.marginLeft) / 2f) + this.marginLeft;
            WriteLn(e, titleX, 0, 0, this.title, AppStartup.Network.PrintFontSizeBGant + 3, false); // タイトルの印刷

            if (this.dateX < 0)
            {
                this.dateText = DateTime.Today.ToString("yy/MM/dd");
                this.dateX = (Int32)(this.printWidth - e.Graphics.MeasureString(this.dateText, this.printFont).Width);
            }

            WriteLn(e, this.dateX, 0, 0, "Page=" + this.pageNumber, -1, false); // ページ番号の印刷
            WriteLn(e, this.dateX, this.CurrentY, 0, this.dateText, -1, false); // 当日日付の印刷
            this.PrintSLn(0);  // 行間の設定

            nPt = this.CurrentY;
            nPt2 = nPt;

            this.CurrentY = 0;

            // 項目行の横線と縦線
            this.PrintLine(e, new Pen(AppGlobals.Gray7, 1), this.originX + 2, nPt2, this.printWidth, nPt2);
            this.PrintLine(e, new Pen(AppGlobals.Gray5, 1), this.originX + 2, nPt2 + this.lineHeight, this.printWidth, nPt2 + this.lineHeight);
            this.PrintGridLines(e, nPt2, nPt2 + this.lineHeight * 3, true);

            // 固定項目の文字を印刷
            for (Int32 i = 0; i < this.fixedCols; i++)
            {
                this.WriteLn(e, this.colPositions[i], nPt, this.colWidths[i], this.grid.Columns[i].HeaderText, -1, false);
            }

            // 計画列の項目名
            i3 = this.fixedCols;
            for (Int32 i2 = this.planStartCol; i2 < this.planEndCol; i2++)
            {
                // Plan headings are right-fitted: WriteLn drops leading characters until the
                // heading fits its column, keeping the end of the text.
                this.WriteLn(e, this.colPositions[i3], nPt, this.colWidths[i3], this.grid.Columns[i2].HeaderText, -1, true);
                i3++;
            }

            this.PrintSLn(0);
        }

        /// <summary>
        /// ガントチャートの１行を印刷する
        /// </summary>
        /// <remarks></remarks>
        /// <returns >印刷領域の外にデータを書こうとすると、falseを返す</returns>
        private bool PrintBGantPage(PrintPageEventArgs e, Int32 rX)
        {
            if (!this.grid.Rows[rX].Visible)
                return true;

            string ntext;
            bool bo = false;

            // A negative value here means the previous row drew no text. Restoring it plus
            // charWidth still moves this row down a little.
            if (this.CurrentY < 0)
            {  // 前回印刷時に行った折り返し処理があると、マイナスの値になっているから
                this.CurrentY = -this.CurrentY + this.charWidth;
            }

            int n = this.CurrentY;
            int adp = 0;  // 配負荷行なら文字位置を下げる

            // Negated so that any WriteLn in this row raises CurrentY to the row's bottom. If
            // nothing is drawn it stays negative for the next call.
            this.CurrentY = -this.CurrentY;
            string rTag = (string)this.grid.Rows[rX].Tag;

            // A row whose first line cannot fit ends the page before anything is drawn.
            if (this.IsBeyondPage(n))
            {
                return false;
            }

            int i2;
            decimal w1;

            // 配負荷行
            if (rTag == "S")
            {
                if (n + this.lineHeight * 2 >= this.printHeight)
                {         // 配負荷線の帯の分が印刷できない
                    return false;
                }

                // Gray band of two line heights, a lighter strip one line plus 2 below it, and a
                // line at the 100% height measured up from bandBottom.
                this.bandTop = n - 1;
                this.bandHeight = this.lineHeight * 2;
                this.bandBottom = this.bandTop + this.bandHeight;

                Pen bg = new Pen(AppGlobals.BGray2, 1);  // 灰色
                PrintRect2(e, bg, this.originX, this.bandTop, this.printWidth, this.bandHeight, true);

                bg = new Pen(AppGlobals.BGray3, 1);  // 灰色
                PrintRect2(e, bg, this.originX, this.bandBottom, this.printWidth, this.lineHeight + 2, true);

                // 配負荷率100%の線
                bg = new Pen(AppGlobals.BGray5, 1);  // 灰色
                this.PrintLine(e, bg, this.colPositions[this.fixedCols], this.bandBottom - this.loadBarHeight, this.printWidth - 3, this.bandBottom - this.loadBarHeight);

                // Fixed-column text of a load row moves down one line, and its plan cells a
                // further 4 pixels through adp.
                n = n + this.lineHeight;
                adp = 4;
                PrintGridLines(e, this.bandTop, this.bandBottom + this.lineHeight + 1, true);
            }
            else
            {
                PrintGridLines(e, n + this.lineHeight, n + this.lineHeight * 2, true);
            }

            // 固定項目列の印刷 
            for (var i = 0; i < this.fixedCols; i++)
            {
                var dgv = this.grid[i, rX];

                if (dgv.FormattedValue == null)
                    ntext = "";
                else
                    ntext = dgv.FormattedValue.ToString();

                WriteLn(e, this.colPositions[i], n, this.colWidths[i], ntext, -1, false);
            }


            n = n + adp;
            i2 = this.fixedCols;
            // 計画列の印刷
            for (int i = this.planStartCol; i < this.planEndCol; i++)
            {
                System.Windows.Forms.DataGridViewCell dgv;
                dgv = this.grid[i, rX];
                if (dgv.FormattedValue == null)
                    ntext = "";
                else
                    ntext = dgv.FormattedValue.ToString();

                // Load rows show the value with its percentage of the value in the same column of
                // the next row. A next value of 0 uses the value itself, giving 100%. Example: 30
                // against 20 gives "   30(150%)". That is not above 150 but is above 120, so the
                // bar is pink, and with loadBarHeight 20 it is 30 pixels high.
                if (rTag == "S")
                {
                    if (ntext == "0") { ntext = ""; }
                    else
                    {
                        decimal w0 = AppStartup.Ui.ConvD(ntext);
                        decimal sk = AppStartup.Ui.ConvD(this.grid[i, rX + 1].Value); if (sk == 0) { sk = w0; }
                        w1 = AppStartup.Ui.f45(w0 / sk * 100, 0, 0);
                        ntext = "   " + ntext + "(" + w1.ToString() + "%)";
                        Color gry = AppGlobals.BGray1;

                        // Above maxLoadRate the bar is drawn red and clamped to maxLoadRate, which keeps
                        // it inside the band height.
                        if (w1 > this.maxLoadRate) { gry = Color.Red; w1 = this.maxLoadRate; }
                        else if (w1 > this.checkLoadRate) { gry = Color.Pink; }
                        // Bar height scales loadBarHeight by the rate and is drawn upward from
                        // bandBottom.
                        int lpy = (int)(this.loadBarHeight * w1 / 100);

                        PrintRect2(e, new Pen(gry, 1), this.colPositions[i2], this.bandBottom - lpy, this.colWidths[i2], lpy, true);  // 配負荷線を印刷する
                    }
                }

                // A plan cell whose Tag is a PlanItem gets its BkColor filled behind the text, but
                // only when there is text to print.
                if (TextExtensions.isNotNull(ntext) && dgv.Tag != null && (dgv.Tag is PlanItem))
                {
                    var cell = (PlanItem)dgv.Tag;
                    PrintRect2(e, new Pen(cell.BkColor, 1), this.colPositions[i2], n - 1, this.colWidths[i2], this.lineHeight, true);
                }

                // Plan cell text uses the gantt body font size. A cell that does not fit marks the
                // row as failed.
                if (!(this.WriteLn(e, this.colPositions[i2], n, this.colWidths[i2], ntext, AppStartup.Network.PrintFontSizeBGantBody, false)))
                { bo = true; }

                i2++;
            }

            return ! bo;
        }

        #region "その他印刷メソッド 一部文字列印刷メソッド"

        /// <summary>
        /// 線印刷共通処理
        /// </summary>
        private void PrintLine(PrintPageEventArgs e, Pen c, Int32 x1, Int32 y1, Int32 x2, Int32 y2)
        {
            // Every drawing helper adds the margins here, so callers pass coordinates relative to
            // the print area.
            e.Graphics.DrawLine(c, x1 + this.marginLeft, y1 + this.marginTop, x2 + this.marginLeft, y2 + this.marginTop);
        }

        private void PrintRect(PrintPageEventArgs e, Pen p, Int32 x, Int32 y, Int32 w, Int32 h)
        {
            e.Graphics.DrawRectangle(p, x + this.marginLeft, y + this.marginTop, w, h);
        }

        private void PrintRect2(PrintPageEventArgs e, Pen c, int x, int y, int w, int h, bool fill = false)
        {
            // When filling, the pen's color is used for a solid brush and the pen width is
            // ignored.
            var rect = new Rectangle(x + this.marginLeft, y + this.marginTop, w, h);
            if (fill)
                e.Graphics.FillRectangle(new SolidBrush(c.Color), rect);
            else
                e.Graphics.DrawRectangle(c, rect);
        }

        private void PrintImage(PrintPageEventArgs e, Image img, Int32 x1, Int32 y1, Int32 x2, Int32 y2)
        {
            e.Graphics.DrawImage(img, x1 + this.marginLeft, y1 + this.marginTop, x2, y2);
        }

        /// <summary>
        /// Draws txt at x,y and wraps it at the page's right edge and, when w is greater than 0, at
        /// width w. It stops after maxLines lines or when the next line would reach printHeight. It
        /// returns true when the text is finished or cut off by maxLines. It returns false when the
        /// page bottom stopped it, which callers treat as "start a new page".
        /// </summary>
        public bool WriteLn(PrintPageEventArgs e, int x, int y, int w, string txt, int fontSize = -1, bool Migi = false)
        {


            // Empty text counts as printed and draws nothing, so it can never cause a page break.
            if (TextExtensions.isNull(txt))
            {
                this.textPos = 0;   // 文字列印刷を後の処理が正常に実行できるようにするために初期化
                return true;
            }

            Int32 line = 0;

            // Every line break form is turned into newLineChar before scanning.
            txt = txt.Replace("\r\n", this.newLine);
            txt = txt.Replace("\r", this.newLine);
            Font wFont;
            if (fontSize < 0)
            {
                wFont = this.printFont;
            }
            else
            {
                wFont = new Font(fontName, fontSize);
            }

            SizeF memSizeF;
            // Right-fit mode drops characters from the front until the measured text is no wider
            // than w.
            if (Migi)
            {
                memSizeF = e.Graphics.MeasureString(txt, wFont);
                while (memSizeF.Width > w)
                {
                    txt = TextExtensions.RemoveStart(txt, 1);
                    memSizeF = e.Graphics.MeasureString(txt, wFont);
                }
            }

            // A line is drawn only if its bottom stays above printHeight. Example: printHeight
            // 1000, lineHeight 15 and y 990 give 1005, so nothing is drawn and the call returns
            // false.
            while (y + this.lineHeight < this.printHeight && textPos < txt.Length)
            {   // LINEFEEDの位置を探す

                string printtext = "";

                while (true)
                {
                    // A line break ends the current line and is consumed, so the next line starts
                    // after it.
                    if (textPos >= txt.Length || txt[textPos] == newLineChar)
                    {   // 印刷終了 改行コードマッチ
                        textPos = textPos + 1;
                        break;
                    }

                    printtext += txt[textPos];

                    memSizeF = e.Graphics.MeasureString(printtext, wFont);
                    // When adding a character makes the line too wide, the character is taken off
                    // again and left at textPos to start the next line. A w of 0 limits the width
                    // only by the page edge.
                    if ((memSizeF.Width > (this.printWidth - x)) || ((w > 0 && ((memSizeF = e.Graphics.MeasureString(printtext, wFont)).Width > w))))
                    {  // 折り返し処理

                        printtext = printtext.Substring(0, printtext.Length - 1);
                        break;
                    }

                    textPos = textPos + 1;
                }

                e.Graphics.DrawString(printtext, wFont, System.Drawing.Brushes.Black, x + marginLeft, y + marginTop);
                y += this.lineHeight;

                // CurrentY only grows, so after a row of cells it holds the bottom of the tallest
                // one.
                if (y > this.CurrentY) { this.CurrentY = y; }

                line++;

                // Example: with maxLines 2, text that would wrap to three lines prints two and
                // returns true, and the rest is discarded.
                if (line >= maxLines)
                {
                    textPos = 0;
                    return true;
                }
            }

            if (textPos >= txt.Length)
            {
                textPos = 0;
                return true;
            }

            // Reaching here means the page height stopped drawing before the text ended.
            textPos = 0;
            return false;
        }

        public bool WriteR(PrintPageEventArgs e, int x, int y, int w, string txt, int fontSize = -1, bool Migi = false)
        {
            Font wFont;
            if (fontSize < 0)
            {
                wFont = this.printFont;
            }
            else
            {
                wFont = new Font(fontName, fontSize);
            }

            // Right-aligns the text against printWidth by measuring it first. The width w still
            // applies inside WriteLn.
            Int32 intPositionX = (Int32)(this.printWidth - e.Graphics.MeasureString(txt, wFont).Width);

            return WriteLn(e, intPositionX, y, w, txt, fontSize, Migi);
        }



        private void PrintSLn(int m4 = 0)
        {

            // Zero, the default, means the standard lineSpacing gap.
            if (m4 == 0) { m4 = this.lineSpacing; }

            CurrentY += m4;
        }

        private bool IsBeyondPage(int y)
        {
            // Same fit test as WriteLn's loop: a row starting at y has no room when even one line
            // would reach printHeight.
            return y + this.lineHeight >= this.printHeight;
        }

        #endregion

        #region "型"

        /// <summary>
        /// Chooses how node text is parsed and which columns the tree pages print.
        /// </summary>
        public enum TTreeMode
        { Parts, Proj, Seiban }

        #endregion

        #region "代理イベント"

        private void PrintIchiranClas(object sender, PrintPageEventArgs e)
        {
            // On the first page, line height, node sizes and charWidth are measured on the
            // printer's Graphics before TovarValSet, because its date positions use charWidth.
            if (this.pageNumber == 0)
            {    // 印刷の初期化を行う
                this.TovarCls(e);
                this.rowIndex = 0;
                this.lineHeight = (int)(this.printFont.GetHeight(e.Graphics));
                this.nodeHeight = this.lineHeight;
                this.nodeHalfHeight = this.nodeHeight / 2;
                this.charWidth = (Int32)(e.Graphics.MeasureString("A", this.printFont).Width);

                // The list uses the configured line limit per cell and the configured fit-to-page
                // setting.
                this.TovarValSet(e, AppStartup.Network.MaxPrintLine, AppStartup.Network.DoChouseiPrintWidth);
            }

            this.pageNumber = this.pageNumber + 1;

            // 　開発モードの場合の描画範囲確認
            if (AppStartup.Network.DevelopMode)
            {
                // In develop mode a red frame shows the area the layout treats as printable.
                this.PrintRect(e, this.framePen, this.originX, this.originY,      // 開発モードでぺージ印刷範囲を印刷に使用している領域を表す枠を印刷
                this.printWidth, this.printHeight);
            }

            this.PrintIchiranHeader(e);

            do
            {
                // A row that does not fit ends the page with rowIndex unchanged, so that row opens
                // the next page.
                if (!(this.PrintIchiranPage(e, this.rowIndex)))
                {
                    e.HasMorePages = true;
                    this.textPos = 0;
                    this.CurrentY = 0; // 印刷範囲際に達したら次のページへ
                    return;
                }
                this.rowIndex += 1;

            }   while (this.rowIndex < this.grid.Rows.Count);


            if (this.rowIndex >= this.grid.Rows.Count)
            {
                // After the last row the progress fields are reset, so a later run starts at page
                // 1.
                e.HasMorePages = false;
                this.TovarValSet();
            }
            else
            {
                e.HasMorePages = true;
                this.textPos = 0;
                this.CurrentY = 0;

            }
        }

        /// <summary>
        /// Works like the list handler, with gantt-specific sizes and thresholds.
        /// </summary>
        private void PrintBGantClas(object sender, PrintPageEventArgs e)
        {
            if (this.pageNumber == 0)
            {     // ガントチャートの初期化処理
                this.TovarCls(e);
                this.rowIndex = 0;

                this.lineHeight = (Int32)(this.printFont.GetHeight(e.Graphics));
                this.nodeHeight = this.lineHeight;
                this.nodeHalfHeight = this.nodeHeight / 2;
                this.charWidth = (Int32)(e.Graphics.MeasureString("A", this.printFont).Width);

                this.TovarValSet(e, AppStartup.Network.MaxPrintLineBGant, AppStartup.Network.DoChouseiPrintWidthBGant);
            }

            this.pageNumber = this.pageNumber + 1;

            if (AppStartup.Network.DevelopMode)
            {
                this.PrintRect(e, this.framePen, this.originX, this.originY,      // 開発モードでぺージ印刷範囲を印刷に使用している領域を表す枠を印刷
                this.printWidth, this.printHeight);
            }

            // Computed on every page after the font metrics and maxLoadRate are known. Example:
            // lineHeight 15 and maxLoadRate 150 give 20.
            this.loadBarHeight = AppStartup.Ui.ConvI((decimal)(this.lineHeight * 200) / this.maxLoadRate);

            this.PrintBGantHeader(e);

            do
            {
                if (!(this.PrintBGantPage(e, this.rowIndex)))
                {
                    e.HasMorePages = true;
                    this.textPos = 0;
                    this.CurrentY = 0; // 印刷範囲際に達したら次のページへ
                    return;
                }
                this.rowIndex += 1;

            }   while (this.rowIndex < this.grid.Rows.Count);

            if (this.rowIndex >= this.grid.Rows.Count)
            {
                e.HasMorePages = false;
                this.TovarValSet();
            }
            else
            {
                e.HasMorePages = true;
                this.textPos = 0;
                this.CurrentY = 0;

            }
        }

        /// <summary>
        /// Each page redraws the header and walks the whole subtree of topNode, drawing only nodes
        /// past printedNodes. Each top-level node starts on a fresh page.
        /// </summary>
        private void PrintTreeClas(object sender, PrintPageEventArgs e)
        {
            if (this.pageNumber == 0)
            {
                this.TovarCls(e);
                this.lineHeight = (Int32)(this.printFont.GetHeight(e.Graphics));
                this.nodeHeight = this.lineHeight;
                this.nodeHalfHeight = this.nodeHeight / 2;
                this.charWidth = (Int32)(e.Graphics.MeasureString("A", this.printFont).Width);

                // Tree cells are limited to one line and scaled to fit the page.
                this.TovarValSet(e, 1, true);
            }

            this.pageNumber = this.pageNumber + 1;

            // 　開発モードの場合の描画範囲確認
            if (AppStartup.Network.DevelopMode)
            {
                this.PrintRect(e, this.framePen, this.originX, this.originY,      // 開発モードでぺージ印刷範囲を印刷に使用している領域を表す枠を印刷
                this.printWidth, this.printHeight);
            }

            this.PrintTreePage(e);
            this.nodeIndex = 0;
            this.PrintTreeNode(e, 0, this.topNode, new List<Int32>());

            // The subtree is finished when every node ExpandedNodeCount counts has been drawn.
            // Example: a top node with three expanded children, each holding collapsed nodes,
            // counts 1 + 3 = 4.
            if (this.printedNodes >= ExpandedNodeCount(this.topNode))
            {
                if (this.topNode.NextNode != null)
                {
                    // The next top-level sibling starts on a new page with its own printed count.
                    this.topNode = this.topNode.NextNode;
                    e.HasMorePages = true;
                    this.CurrentY = 0;
                    this.printedNodes = 0;
                    return;
                }
                e.HasMorePages = false;
                this.TovarValSet();
                // After the last top node the walk returns to the first one, ready for another
                // run.
                this.topNode = this.startNode;
                return;
            }
            else
            {
                // The subtree is not finished, so the next page walks it again and skips the nodes
                // already printed.
                e.HasMorePages = true;
                this.CurrentY = 0;

                return;
            }
        }

        private void BlEndPrintProc(object sender, PrintEventArgs e)
        {
            // EndPrint is also raised after preview rendering. Only the end of a real print, with
            // a dialog that still exists, closes the preview.
            if (e.PrintAction != PrintAction.PrintToPreview && this.previewDialog != null && !this.previewDialog.IsDisposed)
                this.previewDialog.Close();
        }

        #endregion
        #region "ツリーメソッド"
        /// <summary>
        /// Counts a node plus, recursively, the children of expanded nodes. This is the same set
        /// PrintTreeNode visits, so it is the target for printedNodes. Each visited node's text is
        /// also written to the log.
        /// </summary>
        public int ExpandedNodeCount(TreeNode pn)
        {
            int n = 1;

            AppStartup.Log.Write(1, pn.Text, true);
            if (pn.IsExpanded)
            {
                foreach (TreeNode x2 in pn.Nodes)
                { n = n + this.ExpandedNodeCount(x2); }
            }

            return n;
        }
        #endregion
    }
}

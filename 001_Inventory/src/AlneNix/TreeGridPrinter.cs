/*
 * Prints three kinds of report through one PrintDocument: the expanded part of a TreeView as an
 * indented tree with icons and dotted connector lines, a DataGridView as a plain column list, and
 * a DataGridView as a day-column chart with load bars on summary rows. Each public Start method
 * stores its source and resets paging state. It then swaps in its own PrintPage handler,
 * optionally runs the preview dialog, and prints. On the first page each handler measures the font
 * and lays out positions, and later pages reuse them. All text goes through WriteLn, which wraps
 * it and raises CursorY. A false result tells the handler to continue on another page.
 */
namespace AlneNix
{
    /// <summary>
    /// One instance holds the state of one run at a time. The counters, column lists and cursor are
    /// fields shared by every PrintPage handler, so two runs on the same instance would overwrite
    /// each other's state.
    /// </summary>
    public class TreeGridPrinter
    {
        /// <summary>
        /// Zero means the next PrintPage call is the first of a run and triggers measuring and
        /// layout. Each handler increments it before drawing, so the headers see 1 on the first
        /// page.
        /// </summary>
        private int pageNo;
        /// <summary>
        /// Index into the text WriteLn is laying out. Every return from WriteLn sets it back to 0,
        /// so it never carries a position over between cells or pages.
        /// </summary>
        private int charPos;
        private int leftEdge;
        private int topEdge;
        /// <summary>
        /// Right edge for text and rules, measured from the left margin. LoadLayoutSettings sets it
        /// from the page width, and the list and chart headers replace it with the summed column
        /// width when they are not fitting to the page.
        /// </summary>
        private int rightLimit;
        /// <summary>
        /// WriteLn draws a line only while that line's bottom stays above this value, and
        /// IsPageFull applies the same test.
        /// </summary>
        private int bottomLimit;
        /// <summary>
        /// Lowest y reached on the current page. WriteLn only ever raises it, and PrintGanttRow
        /// stores it negated to mark a row that has not written anything yet.
        /// </summary>
        private int cursorY;
        /// <summary>
        /// When true, the list and chart headers scale all column widths so that together they span
        /// rightLimit.
        /// </summary>
        private bool fitToWidth;
        private string title;
        private System.Drawing.Font printFont;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.PrintPreviewDialog previewDialog;
        private System.Windows.Forms.TreeView treeView;
        /// <summary>
        /// Top-level node being printed. It moves to the next sibling once every expanded node
        /// under it has been printed.
        /// </summary>
        private System.Windows.Forms.TreeNode currentTopNode;
        /// <summary>
        /// Node handed to StartTreePrint. The first page of every run starts again from it, so a
        /// print after a preview repeats the same nodes.
        /// </summary>
        private System.Windows.Forms.TreeNode startTopNode;
        /// <summary>
        /// Number of nodes under currentTopNode already drawn on earlier pages. PrintTreeNode skips
        /// nodes whose visit order is not above it.
        /// </summary>
        private int printedNodeCount;
        /// <summary>
        /// Visit counter restarted on every page and raised once for each node PrintTreeNode walks,
        /// drawn or skipped.
        /// </summary>
        private int visitedNodeCount;
        /// <summary>
        /// Set equal to lineHeight on the first page, so icons are as tall as one text line.
        /// </summary>
        private int iconSize;
        private int halfIconSize;
        private int charWidth;
        private int lineHeight;
        private int treeLeft;
        private int detailPos;
        /// <summary>
        /// Grid row the list and chart handlers print next. It advances only after a row prints
        /// completely, so a row cut by the page bottom is printed again in full on the next page.
        /// </summary>
        private int currentRow;
        private TreeGridPrinter.TTreeMode treeMode;
        private System.Windows.Forms.DataGridView grid;
        /// <summary>
        /// First grid column of the day range in the chart. Columns from here up to but not
        /// including endDayColumn are printed after the fixed columns.
        /// </summary>
        private int startDayColumn;
        private int endDayColumn;
        /// <summary>
        /// Bar height that stands for a 100 percent load. It is derived from lineHeight and
        /// maxLoadRate on every chart page.
        /// </summary>
        private int loadBarHeight;
        /// <summary>
        /// These three values are set by each summary row and read by the same row's day cells to
        /// place their load bars.
        /// </summary>
        private int summaryTop;
        private int summaryHeight;
        private int summaryBottom;
        private int CursorY
        {
            get
            {
                return this.cursorY;
            }
            set
            {
                this.cursorY = value;
            }
        }

        private int marginTop = 10;
        private int marginLeft = 10;
        /// <summary>
        /// -1 means not yet measured. The headers compute it once and keep that position for every
        /// later page and run of this instance.
        /// </summary>
        private int dateX = -1;
        private int lineGap = 10;
        /// <summary>
        /// Largest number of lines WriteLn draws for one cell; text beyond that many lines is
        /// dropped.
        /// </summary>
        private int maxLines = 2;
        private string dateText = "";
        private string fontName = "";
        /// <summary>
        /// Carriage returns are turned into this text before wrapping, so newLineChar is the only
        /// break WriteLn looks for.
        /// </summary>
        private string newLineText = "\n";
        private char newLineChar = '\n';
        private int nodeIndent = 20;
        private int namePos = 250;
        private int orderPos = 300;
        private int volumePos = 450;
        private int dateColumnPos = 500;
        private System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1f);
        private System.Drawing.Pen dotPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1f);
        private System.Drawing.Pen whitePen = new System.Drawing.Pen(System.Drawing.Color.White, 1f);
        private System.Drawing.Pen redPen = new System.Drawing.Pen(System.Drawing.Color.Red, 1f);
        /// <summary>
        /// Pixel widths of the printed columns after scaling. In list mode the index is the grid
        /// column index; in chart mode it counts fixed columns first, then day columns.
        /// </summary>
        private System.Collections.Generic.List<int> columnWidths = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Left x of each printed column, built as a running sum of columnWidths, with the same
        /// indexing.
        /// </summary>
        private System.Collections.Generic.List<int> columnLefts = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Header texts of grid columns to leave out of the list print. The header text is the key,
        /// so two columns with the same header are treated alike.
        /// </summary>
        private System.Collections.Generic.List<string> omittedColumns = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Width text read one entry per grid column when the list header lays out its columns.
        /// </summary>
        private string widthSpec = "";
        private int fixedColumns = 3;
        /// <summary>
        /// Day columns narrower than this get the Tag "No", and wider ones get "Pln".
        /// </summary>
        private int planWidth = 80;
        /// <summary>
        /// Load rates above this are drawn red.
        /// </summary>
        private decimal maxLoadRate = new decimal(150);
        /// <summary>
        /// Load rates above this but not above maxLoadRate are drawn pink.
        /// </summary>
        private decimal checkLoadRate = new decimal(120);
        private System.Drawing.Pen gridLinePen = new System.Drawing.Pen(AppGlobals.BGray3, 1f);

        /// <summary>
        /// A FontSize below zero, the default, takes the size from NN.PrintFontSize. The font name
        /// comes from NN.FontNameSys when it is non-empty, otherwise from the system default font.
        /// The EndPrint and preview handlers are attached once here and kept for the life of the
        /// instance.
        /// </summary>
        public TreeGridPrinter(int FontSize = -1)
        {
            if (TextExtensions.isNotNull(AppGlobals.NN.FontNameSys))
            {
                this.fontName = AppGlobals.NN.FontNameSys;
            }
            else
            {
                this.fontName = System.Drawing.SystemFonts.DefaultFont.Name;
            }
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.PrintDocument_EndPrint);
            if (FontSize < 0)
            {
                this.printFont = new System.Drawing.Font(this.fontName, (float)AppGlobals.NN.PrintFontSize);
            }
            else
            {
                this.printFont = new System.Drawing.Font(this.fontName, (float)FontSize);
            }
            this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.previewDialog.Load += new System.EventHandler(this.PreviewDialog_Load);
            this.previewDialog.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewDialog_FormClosing);
        }
        /// <summary>
        /// Restores the preview window from the saved text. The four CutInt results are taken in
        /// the order left, top, width, height, the same order PreviewDialog_FormClosing joins them.
        /// If nothing was saved, the dialog keeps its own bounds.
        /// </summary>
        private void PreviewDialog_Load(object sender, System.EventArgs e)
        {
            string bounds = AppGlobals.CL.GetTxt("PrintPreviewDialog", "Form", "NONE", "", AppGlobals.AttribType.prv);
            if (TextExtensions.isNotNull(bounds))
            {
                int left = AppGlobals.UL.CutInt(ref bounds);
                int top = AppGlobals.UL.CutInt(ref bounds);
                int width = AppGlobals.UL.CutInt(ref bounds);
                int height = AppGlobals.UL.CutInt(ref bounds);
                this.previewDialog.SetBounds(left, top, width, height);
            }
        }
        /// <summary>
        /// Saves the preview window's bounds as four comma-separated numbers so PreviewDialog_Load
        /// can put the window back in the same place next time.
        /// </summary>
        private void PreviewDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            string bounds = string.Concat(new string[]
            {
                this.previewDialog.Left.ToString(),
                ",",
                this.previewDialog.Top.ToString(),
                ",",
                this.previewDialog.Width.ToString(),
                ",",
                this.previewDialog.Height.ToString()
            });
            AppGlobals.CL.WriteCnt(AppGlobals.MyUserID, "PrintPreviewDialog", "Form", "NONE", "", 0, decimal.Zero, bounds, AppGlobals.AttribType.prv);
        }
        /// <summary>
        /// Provisional limits 35 pixels inside the page. LoadLayoutSettings, which every handler
        /// calls right after this on the first page, replaces rightLimit and bottomLimit.
        /// </summary>
        private void InitPageBounds(System.Drawing.Printing.PrintPageEventArgs e)
        {
            this.leftEdge = 0;
            this.topEdge = 0;
            this.rightLimit = e.PageBounds.Width - 35;
            this.bottomLimit = e.PageBounds.Height - 35;
            this.dotPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
        }
        /// <summary>
        /// Returns the paging counters and cursor to the start of a run. It does not clear dateX,
        /// the column lists or currentTopNode; the first-page code of each handler rebuilds the
        /// latter two.
        /// </summary>
        private void ResetState()
        {
            this.charPos = 0;
            this.printedNodeCount = 0;
            this.pageNo = 0;
            this.CursorY = 0;
            this.currentRow = 0;
        }
        /// <summary>
        /// Removing a handler that is not attached has no effect, so this can run before any
        /// handler was ever added.
        /// </summary>
        private void DetachPrintPageHandlers()
        {
            this.printDocument.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.TreeDocument_PrintPage);
            this.printDocument.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.ListDocument_PrintPage);
            this.printDocument.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.GanttDocument_PrintPage);
        }
        /// <summary>
        /// charWidth must already be measured, because the date column position is placed a number
        /// of characters left of rightLimit. For example, a page width of 850, a right margin of 20
        /// and a charWidth of 8 give rightLimit 830. In Parts mode with NN.PrintTreeDatePos at 0
        /// the date column then starts at 830 - 88 = 742. The bottom limit also subtracts
        /// marginTop, because every drawing call adds marginTop back.
        /// </summary>
        private void LoadLayoutSettings(System.Drawing.Printing.PrintPageEventArgs e, int lineCount, bool fitWidth)
        {
            // The four values are taken in order as left margin, top margin, right margin and
            // bottom margin.
            string margin = AppGlobals.NN.PrintMargin;
            this.marginLeft = AppGlobals.UL.CutInt(ref margin);
            this.marginTop = AppGlobals.UL.CutInt(ref margin);
            this.rightLimit = e.PageBounds.Width - AppGlobals.UL.CutInt(ref margin);
            this.bottomLimit = e.PageBounds.Height - 35 - AppGlobals.UL.CutInt(ref margin) - this.marginTop;
            this.maxLines = lineCount;
            this.fitToWidth = fitWidth;
            this.nodeIndent = AppGlobals.NN.NodeIndent;
            this.namePos = AppGlobals.NN.PrintTreeNamePos;
            this.orderPos = AppGlobals.NN.PrintTreePOrderPos;
            if (TextExtensions.In(this.treeMode, new object[]
            {
                TreeGridPrinter.TTreeMode.Parts,
                TreeGridPrinter.TTreeMode.Proj
            }))
            {
                this.volumePos = AppGlobals.NN.PrintTreeVolPos;
                this.detailPos = AppGlobals.NN.PrintTreeklPos;
            }
            else if (this.treeMode == TreeGridPrinter.TTreeMode.Seiban)
            {
                this.volumePos = AppGlobals.NN.PrintTreeSeibVolPos;
            }
            if (this.treeMode == TreeGridPrinter.TTreeMode.Parts)
            {
                if (AppGlobals.NN.PrintTreeDatePos == 0)
                {
                    this.dateColumnPos = this.rightLimit - this.charWidth * 11;
                    return;
                }
                this.dateColumnPos = AppGlobals.NN.PrintTreeDatePos;
                return;
            }
            else
            {
                if (this.treeMode == TreeGridPrinter.TTreeMode.Proj)
                {
                    this.dateColumnPos = this.rightLimit - this.charWidth * 15;
                    return;
                }
                this.dateColumnPos = this.rightLimit - this.charWidth * 10;
                return;
            }
        }

        /// <summary>
        /// Stops early when the tree is missing or empty, or when the user picks Cancel. Yes prints
        /// at once. Preview prints only if the preview dialog returns OK. The preview renders pages
        /// through the same handler, and the last page calls ResetState, so the real print starts
        /// again from page one.
        /// </summary>
        public void StartTreePrint(System.Windows.Forms.TreeView tv, System.Windows.Forms.TreeNode topnode, TreeGridPrinter.TTreeMode _TreeMode, string titlettr)
        {
            this.treeView = tv;
            this.currentTopNode = topnode;
            this.startTopNode = topnode;
            this.treeMode = _TreeMode;
            if (this.treeView == null || this.treeView.Nodes.Count == 0)
            {
                AppGlobals.UL.MsgS(MessageTranslator.TransMsg(39931) + "\r\n" + MessageTranslator.TransMsg(42178), null, default(System.Nullable<bool>));
                return;
            }
            DialogButton answer = AppGlobals.UL.MsgBtns(titlettr + MessageTranslator.TransMsg(39932), new DialogButton[]
            {
                DialogButton.Yes,
                DialogButton.Preview,
                DialogButton.Cancel
            }, null);
            if (answer == DialogButton.Cancel)
            {
                return;
            }
            this.title = titlettr;
            this.ResetState();
            // Any PrintPage handler from an earlier call is removed before this one is added.
            this.DetachPrintPageHandlers();
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.TreeDocument_PrintPage);
            if (answer == DialogButton.Preview)
            {
                if (this.previewDialog == null)
                {
                    this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
                }
                this.previewDialog.Document = this.printDocument;
                if (this.previewDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
            this.printDocument.Print();
            AppGlobals.UL.MsgS(MessageTranslator.TransMsg(39933), null, default(System.Nullable<bool>));
        }
        public void StartIchiranPrint(System.Windows.Forms.DataGridView _g, bool DoPreview, string OminField, string wstr, string Title)
        {
            // The empty-grid check also guarantees that the handler's do-while loop starts on a
            // valid row.
            if (_g.Rows.Count <= 0)
            {
                AppGlobals.UL.MsgS(MessageTranslator.TransMsg(698), null, default(System.Nullable<bool>));
                return;
            }
            this.grid = _g;
            this.title = Title;
            this.widthSpec = wstr;
            this.ResetState();
            // Only ever switches the page to landscape; nothing here sets portrait back.
            if (AppGlobals.NN.SetPrintDirection)
            {
                this.printDocument.DefaultPageSettings.Landscape = true;
            }
            this.DetachPrintPageHandlers();
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.ListDocument_PrintPage);
            // Each pass adds one entry taken from OminField, and the loop ends once nothing is
            // left in it.
            while (TextExtensions.isNotNull(OminField))
            {
                this.omittedColumns.Add(AppGlobals.UL.CutStr(ref OminField));
            }
            if (DoPreview)
            {
                if (this.previewDialog == null)
                {
                    this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
                }
                this.previewDialog.Document = this.printDocument;
                if (this.previewDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
            this.printDocument.Print();
            AppGlobals.UL.MsgS(MessageTranslator.TransMsg(39933), null, default(System.Nullable<bool>));
        }
        /// <summary>
        /// FixedCol leading columns are always printed, followed by daynum day columns starting at
        /// the column whose ToolTipText matches StartDate. For example, with FixedCol 3, no
        /// matching column and daynum 14, columns 3 to 16 are printed after columns 0 to 2.
        /// </summary>
        public void StartBGantPrint(System.Windows.Forms.DataGridView _g, bool DoPreview, int FixedCol, int _PlnWidth, string StartDate, int daynum, string Title)
        {
            if (_g.Rows.Count <= 0)
            {
                AppGlobals.UL.MsgS(MessageTranslator.TransMsg(698), null, default(System.Nullable<bool>));
                return;
            }
            this.grid = _g;
            this.title = Title;
            this.ResetState();
            if (AppGlobals.NN.SetPrintDirectionBGant)
            {
                this.printDocument.DefaultPageSettings.Landscape = true;
            }
            // A zero value from NN falls back to 150 and 120.
            if (AppGlobals.NN.MaxFukaritu == decimal.Zero)
            {
                this.maxLoadRate = new decimal(150);
            }
            else
            {
                this.maxLoadRate = AppGlobals.NN.MaxFukaritu;
            }
            if (AppGlobals.NN.CheckFukaritu == decimal.Zero)
            {
                this.checkLoadRate = new decimal(120);
            }
            else
            {
                this.checkLoadRate = AppGlobals.NN.CheckFukaritu;
            }
            this.planWidth = _PlnWidth;
            this.fixedColumns = FixedCol;
            // The date is passed through ShowDateFormat before being compared with each column's
            // ToolTipText. When several columns match, the last one wins.
            StartDate = AppGlobals.UL.ShowDateFormat(StartDate);
            for (int col = 0; col < this.grid.ColumnCount; col++)
            {
                if (this.grid.Columns[col].ToolTipText == StartDate)
                {
                    this.startDayColumn = col;
                }
            }
            // No match, or a match in column 0, starts the day range right after the fixed
            // columns.
            if (this.startDayColumn == 0)
            {
                this.startDayColumn = this.fixedColumns;
            }
            this.endDayColumn = this.startDayColumn + daynum;
            this.DetachPrintPageHandlers();
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.GanttDocument_PrintPage);
            if (DoPreview)
            {
                if (this.previewDialog == null)
                {
                    this.previewDialog = new System.Windows.Forms.PrintPreviewDialog();
                }
                this.previewDialog.Document = this.printDocument;
                if (this.previewDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
            this.printDocument.Print();
            AppGlobals.UL.MsgS(MessageTranslator.TransMsg(39933), null, default(System.Nullable<bool>));
        }
        /// <summary>
        /// Draws the page number at the top, the date one line below it, the enlarged title centred
        /// across rightLimit, and then one header row whose captions depend on treeMode. For
        /// example, with lineHeight 16 the page number is at 0 and the date at 16. NewLine then
        /// moves CursorY from 32 to 42, where the captions go, and the first node starts at 58 + 10
        /// = 68.
        /// </summary>
        private void PrintTreeHeader(System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (this.dateX < 0)
            {
                // The date is placed 35 pixels left of rightLimit, leaving room for the page
                // number drawn at the same x.
                this.dateText = "'" + System.DateTime.Today.ToString("yy/MM/dd");
                this.dateX = (int)((float)this.rightLimit - 35f - e.Graphics.MeasureString(this.dateText, this.printFont).Width);
            }
            this.WriteLn(e, this.dateX, 0, 0, "Page=" + this.pageNo.ToString(), -1, false);
            this.WriteLn(e, this.dateX, this.CursorY, 0, this.dateText, -1, false);
            this.NewLine(0);
            // The title is measured with the enlarged font, so the centring matches what is drawn
            // at that size.
            int titleX = (int)(((float)this.rightLimit - e.Graphics.MeasureString(this.title, new System.Drawing.Font(this.fontName, (float)(AppGlobals.NN.PrintFontSize + 3))).Width) / 2f);
            this.WriteLn(e, titleX, this.halfIconSize, 0, this.title, AppGlobals.NN.PrintFontSize + 3, false);
            int headerY = this.CursorY;
            this.WriteLn(e, this.treeLeft, headerY, this.namePos - this.treeLeft, MessageTranslator.TransMsg(1739), -1, false);
            this.WriteLn(e, this.namePos, headerY, this.volumePos - this.namePos, MessageTranslator.TransMsg(1740), -1, false);
            if (this.treeMode == TreeGridPrinter.TTreeMode.Parts)
            {
                this.WriteLn(e, this.volumePos, headerY, this.rightLimit - this.volumePos, MessageTranslator.TransMsg(1809), -1, false);
                this.WriteLn(e, this.detailPos, headerY, this.rightLimit - this.volumePos, MessageTranslator.TransMsg(43512), -1, false);
                this.WriteLn(e, this.dateColumnPos, headerY, this.rightLimit - this.volumePos, MessageTranslator.TransMsg(39977), -1, false);
            }
            else if (this.treeMode == TreeGridPrinter.TTreeMode.Proj)
            {
                this.WriteLn(e, this.volumePos, headerY, this.rightLimit - this.volumePos, MessageTranslator.TransMsg(1176), -1, false);
                this.WriteLn(e, this.dateColumnPos, headerY, this.rightLimit - this.volumePos, MessageTranslator.TransMsg(39978), -1, false);
            }
            else
            {
                this.WriteLn(e, this.orderPos, headerY, this.volumePos - this.orderPos, MessageTranslator.TransMsg(39979), -1, false);
                this.WriteLn(e, this.volumePos, headerY, this.rightLimit - this.volumePos, MessageTranslator.TransMsg(39980), -1, false);
                this.WriteLn(e, this.dateColumnPos, headerY, this.rightLimit - this.volumePos, MessageTranslator.TransMsg(3249), -1, false);
            }
            this.NewLine(0);
        }
        /// <summary>
        /// Walks one node and, when it is expanded, its children depth-first. It draws only nodes
        /// whose visit order is above printedNodeCount; earlier nodes are still walked so the
        /// guide-line list is built the same way on every page. guideLines holds x positions of
        /// vertical connectors that must continue past the current row, and every level of the
        /// recursion shares the same list.
        /// </summary>
        private void PrintTreeNode(System.Drawing.Printing.PrintPageEventArgs e, int level, System.Windows.Forms.TreeNode node, System.Collections.Generic.List<int> guideLines)
        {
            bool nodeComplete = true;
            bool isNewNode = true;
            int lineX = 0;
            int lineEndX = 0;
            int lineTop = 0;
            int lineBottom = 0;
            this.visitedNodeCount++;
            // A node with this visit number was already printed on an earlier page, so it is
            // walked but not drawn.
            if (this.visitedNodeCount <= this.printedNodeCount)
            {
                isNewNode = false;
            }
            int rowY = this.CursorY;
            int textX;
            int iconY = rowY;
            string rest;
            string code = "";
            string name = "";
            string order = "";
            string volume = "";
            string detail1 = "";
            string detail2 = "";
            string dateStr = "";
            string part;
            string head = "";
            string subInfo = "";
            string unitInfo = "";
            string bracketInfo = "";
            // In Parts and Proj modes the cell texts come from splitting node.Text at the
            // separators shown. Each cut works on the string passed by ref, so the order of the
            // calls decides which piece each variable receives.
            if (this.treeMode == TreeGridPrinter.TTreeMode.Parts)
            {
                rest = node.Text;
                head = AppGlobals.UL.CutStr("\t× ", ref rest, false);
                code = AppGlobals.UL.CutStr("\t (", ref head, false).Trim();
                name = AppGlobals.UL.CutStrEnd(")", ref head).Trim();
                rest = rest.Trim();
                volume = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                volume = AppGlobals.UL.CutStr("]", ref volume, false).Trim();
                if (rest.Contains(MessageTranslator.TransMsg(43513)))
                {
                    unitInfo = AppGlobals.UL.CutStr(MessageTranslator.TransMsg(43514), ref rest, false).Trim();
                    subInfo = AppGlobals.UL.CutStr(" ", ref rest, false);
                    subInfo = "(" + subInfo + ")";
                }
                else if (rest.Contains("\t /"))
                {
                    rest = rest.Trim();
                    unitInfo = AppGlobals.UL.CutStr(" ", ref rest, false);
                }
                if (rest.StartsWith(MessageTranslator.TransMsg(43134)))
                {
                    part = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                    // The value CutStr returns here is replaced on the next line; detail1 keeps
                    // whatever CutStr left in part.
                    detail1 = AppGlobals.UL.CutStr("=", ref part, false).Trim();
                    detail1 = part.Trim();
                    part = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                    detail2 = AppGlobals.UL.CutStr("=", ref part, false).Trim();
                    detail2 = part.Trim();
                }
                else
                {
                    part = AppGlobals.UL.CutStrEnd(MessageTranslator.TransMsg(146), ref rest).Trim();
                    if (part.Contains("["))
                    {
                        // The return value is not used; bracketInfo is built from what remains in
                        // part after the cut, with "[" put back in front.
                        AppGlobals.UL.CutStr("[", ref part, false).Trim();
                        bracketInfo = "[" + part;
                    }
                    part = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                    detail1 = AppGlobals.UL.CutStr("=", ref part, false).Trim();
                    detail1 = part.Trim();
                    part = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                    detail2 = AppGlobals.UL.CutStr("=", ref part, false).Trim();
                    detail2 = part.Trim();
                }
                dateStr = rest.Trim();
            }
            else if (this.treeMode == TreeGridPrinter.TTreeMode.Proj)
            {
                rest = node.Text;
                name = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                code = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                volume = AppGlobals.UL.CutStr("×", ref rest, false);
                rest = rest.Trim();
                volume = AppGlobals.UL.CutStr(" ", ref rest, false).Trim();
                dateStr = rest.Trim();
            }
            else if (node.Tag is TTvRc)
            {
                code = ((TTvRc)node.Tag).Code;
                name = ((TTvRc)node.Tag).Name;
                if (TextExtensions.isNotNull(((TTvRc)node.Tag).POrder))
                {
                    order = ((TTvRc)node.Tag).POrder + ":" + ((TTvRc)node.Tag).PEda.ToString();
                }
                volume = AppGlobals.UL.ConvS(((TTvRc)node.Tag).KVol, false) + "(" + AppGlobals.UL.ConvS(((TTvRc)node.Tag).HVol, false) + ")";
                dateStr = AppGlobals.UL.ShowDateFormatSuraY2MDS(((TTvRc)node.Tag).NDate);
            }
            // Text starts right of the icon. For example, level 2, nodeIndent 20 and iconSize 16
            // give textX = treeLeft + 40 + 16 + 3 = treeLeft + 59.
            textX = this.treeLeft + level * this.nodeIndent + this.iconSize + 3;
            if (isNewNode)
            {
                // Only the code cell's result is checked. When it does not fit above the page
                // bottom, the node is left uncounted so the next page begins with it. CursorY is
                // unchanged, so every later node on this page fails the same way.
                if (!this.WriteLn(e, textX, rowY, this.namePos - textX, code, -1, false))
                {
                    nodeComplete = false;
                    return;
                }
                int nameWidth;
                if (this.treeMode == TreeGridPrinter.TTreeMode.Seiban)
                {
                    nameWidth = this.orderPos - this.namePos;
                }
                else
                {
                    nameWidth = this.volumePos - this.namePos;
                }
                this.WriteLn(e, this.namePos, rowY, nameWidth, name, -1, false);
                if (this.treeMode == TreeGridPrinter.TTreeMode.Seiban)
                {
                    this.WriteLn(e, this.orderPos, rowY, this.volumePos - this.orderPos, order, -1, false);
                }
                if (this.treeMode == TreeGridPrinter.TTreeMode.Parts)
                {
                    this.WriteLn(e, this.detailPos, rowY, this.volumePos - this.detailPos, detail1 + "        " + detail2, AppGlobals.NN.PrintFontSize - 2, false);
                }
                this.WriteLn(e, this.volumePos, rowY, this.dateColumnPos - this.volumePos, volume + unitInfo + subInfo + bracketInfo, -1, false);
                this.WriteLn(e, this.dateColumnPos, rowY, this.rightLimit - this.dateColumnPos, dateStr, -1, false);
                if (isNewNode)
                {
                    // The icon is taken from the tree's ImageList by the node's ImageIndex and
                    // drawn at the node's indent, 2 pixels below the row top.
                    this.DrawIcon(e, this.treeView.ImageList.Images[node.ImageIndex], this.treeLeft + level * this.nodeIndent, iconY + 2, this.iconSize, this.iconSize);
                }
                if (nodeComplete)
                {
                    this.printedNodeCount++;
                }
            }
            // lineX is the centre of the parent's icon column, and lineEndX is where this node's
            // icon begins. For example, iconSize 16, nodeIndent 20 and level 2 give lineX 8 + 20 =
            // 28 and lineEndX 28 + 20 - 8 = 40 = 2 * 20. lineTop and lineBottom span half an icon
            // starting a little below the row top.
            lineX = (int)((double)this.iconSize * 0.5 + (double)((level - 1) * this.nodeIndent));
            lineEndX = (int)((double)lineX + (double)this.nodeIndent - (double)this.iconSize * 0.5);
            lineTop = (int)((double)rowY + (double)this.halfIconSize * 0.2);
            lineBottom = lineTop + this.halfIconSize;
            // Draws the elbow from the parent column down and across to the icon. It also extends
            // every pending guide line through this row so that siblings further down stay
            // connected.
            if (isNewNode && level > 0)
            {
                int offset = 0;
                if (level == 1)
                {
                    offset = 1;
                }
                this.DrawLine(e, this.dotPen, lineX + offset, lineTop, lineX + offset, lineBottom);
                this.DrawLine(e, this.dotPen, lineX, lineBottom, lineEndX, lineBottom);
                if (guideLines.Count > 0)
                {
                    foreach (int guideX in guideLines)
                    {
                        this.DrawLine(e, this.dotPen, guideX, lineTop, guideX, lineBottom + this.halfIconSize);
                    }
                }
            }
            // A child that has a following sibling adds this node's child column to guideLines, so
            // the vertical line continues past that child's descendants. The last child removes
            // the most recent entry. For example, with children A, B and C, A and B keep x = lineX
            // + nodeIndent in the list, and C removes it before its own subtree is walked.
            if (node.IsExpanded)
            {
                foreach (System.Windows.Forms.TreeNode child in node.Nodes)
                {
                    if (node.Nodes.Count > 1)
                    {
                        if (child.NextNode != null)
                        {
                            if (isNewNode)
                            {
                                this.DrawLine(e, this.dotPen, lineX + this.nodeIndent, lineBottom + this.iconSize, lineX + this.nodeIndent, lineBottom + this.iconSize + this.halfIconSize);
                            }
                            if (!guideLines.Contains(lineX + this.nodeIndent))
                            {
                                guideLines.Add(lineX + this.nodeIndent);
                            }
                        }
                        else if (guideLines.Count > 0)
                        {
                            guideLines.RemoveAt(guideLines.Count - 1);
                        }
                    }
                    this.PrintTreeNode(e, level + 1, child, guideLines);
                }
            }
            else if (node.Nodes.Count > 0 & isNewNode)
            {
                int boxSize = (int)((double)this.iconSize * 0.6) + 1;
                int boxHalf = (int)((double)this.iconSize * 0.3) + 1;
                this.DrawRect(e, this.blackPen, lineX - boxHalf, lineTop + boxHalf - 2, boxSize, boxSize);
                this.DrawLine(e, this.whitePen, lineX, lineTop + boxHalf - 1, lineX, lineTop + boxHalf + boxSize - 3);
                this.DrawLine(e, this.whitePen, lineX - boxHalf + 2, lineBottom, lineX - boxHalf + boxSize - 1, lineBottom);
                this.DrawLine(e, this.blackPen, lineX, lineTop + boxHalf, lineX, lineTop + boxHalf + boxSize - 4);
                this.DrawLine(e, this.blackPen, lineX - boxHalf + 2, lineBottom, lineX - boxHalf + boxSize - 2, lineBottom);
            }
        }
        /// <summary>
        /// Lays out the columns on the first page of a run, then draws the centred title, the page
        /// number, the date and one row of column headers. Each header is cut to its column width.
        /// </summary>
        private void PrintListHeader(System.Drawing.Printing.PrintPageEventArgs e)
        {
            // A list run needs a title; an empty one goes to Err.Exit.
            if (TextExtensions.isNull(this.title))
            {
                AppGlobals.Err.Exit(MessageTranslator.TransMsg(39981));
            }
            // Column layout is worked out on the first page of each run and then reused. widthSpec
            // is read one entry per column. Omitted columns get width 0; a width of zero or less
            // becomes iconSize.
            if (this.pageNo == 1)
            {
                this.columnWidths.Clear();
                this.columnLefts.Clear();
                string specs = this.widthSpec;
                int total = 0;
                for (int col = 0; col < this.grid.ColumnCount; col++)
                {
                    string spec = AppGlobals.UL.CutStr(ref specs);
                    int width;
                    if (this.omittedColumns.Contains(this.grid.Columns[col].HeaderText))
                    {
                        width = 0;
                    }
                    else
                    {
                        if (TextExtensions.isNull(spec))
                        {
                            width = this.grid.Columns[col].Width;
                        }
                        else
                        {
                            width = AppGlobals.UL.ConvI(spec);
                        }
                        if (width <= 0)
                        {
                            width = this.iconSize;
                        }
                    }
                    this.columnWidths.Add(width);
                    total += width;
                }
                // With fitToWidth every width is scaled to span rightLimit. For example, widths
                // 100, 200 and 100 with rightLimit 800 give scale 2, widths 200, 400 and 200, and
                // lefts 0, 200 and 600. Without it, rightLimit becomes the plain total. The int
                // casts truncate, so scaled columns can fall a few pixels short of rightLimit.
                double scale = 1.0;
                if (this.fitToWidth)
                {
                    scale = (double)this.rightLimit / (double)total;
                }
                else
                {
                    this.rightLimit = total;
                }
                this.columnLefts.Add(0);
                this.columnWidths[0] = (int)((double)this.columnWidths[0] * scale);
                for (int index = 1; index < this.columnWidths.Count; index++)
                {
                    this.columnWidths[index] = (int)((double)this.columnWidths[index] * scale);
                    this.columnLefts.Add(this.columnLefts[index - 1] + this.columnWidths[index - 1]);
                }
                if (!this.fitToWidth)
                {
                    this.rightLimit = total;
                }
            }
            // The title is centred between marginLeft and rightLimit, then shifted right by
            // marginLeft.
            int titleX = (int)(((float)this.rightLimit - e.Graphics.MeasureString(this.title, new System.Drawing.Font(this.fontName, (float)(AppGlobals.NN.PrintFontSize + 3))).Width - (float)this.marginLeft) / 2f) + this.marginLeft;
            this.WriteLn(e, titleX, 0, 0, this.title, AppGlobals.NN.PrintFontSize + 3, false);
            if (this.dateX < 0)
            {
                this.dateText = System.DateTime.Today.ToString("yy/MM/dd");
                this.dateX = (int)((float)this.rightLimit - e.Graphics.MeasureString(this.dateText, this.printFont).Width);
            }
            this.WriteLn(e, this.dateX, 0, 0, "Page=" + this.pageNo.ToString(), -1, false);
            this.WriteLn(e, this.dateX, this.CursorY, 0, this.dateText, -1, false);
            this.NewLine(0);
            int headerY = this.CursorY;
            // From here CursorY rises only through the header WriteLn calls below, so after them
            // it sits at the bottom of the tallest header.
            this.CursorY = 0;
            for (int col = 0; col < this.grid.ColumnCount; col++)
            {
                if (!this.omittedColumns.Contains(this.grid.Columns[col].HeaderText))
                {
                    this.WriteLn(e, this.columnLefts[col], headerY, this.columnWidths[col], this.grid.Columns[col].HeaderText, -1, false);
                }
            }
            this.NewLine(0);
        }
        /// <summary>
        /// Prints every non-omitted cell of one row at the same y. CursorY ends at the bottom of
        /// the tallest cell, where the next row starts. Returns false when any cell did not fit
        /// above the page bottom; the caller then prints the whole row again on the next page.
        /// </summary>
        private bool PrintListRow(System.Drawing.Printing.PrintPageEventArgs e, int rowIndex)
        {
            bool failed = false;
            // A negative CursorY marks a row that wrote nothing, and the next row then starts one
            // character width below that row's top.
            if (this.CursorY < 0)
            {
                this.CursorY = -this.CursorY + this.charWidth;
            }
            int rowY = this.CursorY;
            this.CursorY = this.cursorY;
            for (int col = 0; col < this.grid.Columns.Count; col++)
            {
                if (!this.omittedColumns.Contains(this.grid.Columns[col].HeaderText))
                {
                    string text;
                    if (this.grid[col, rowIndex].FormattedValue == null)
                    {
                        text = "";
                    }
                    else
                    {
                        text = this.grid[col, rowIndex].FormattedValue.ToString();
                    }
                    if (!this.WriteLn(e, this.columnLefts[col], rowY, this.columnWidths[col], text, -1, false))
                    {
                        failed = true;
                    }
                }
            }
            return !failed;
        }
        /// <summary>
        /// Draws vertical grid lines between top and bottom at the left edges of columns 1 to
        /// fixedColumns. With withDays it also draws one line per day column, starting at index
        /// fixedColumns of columnLefts.
        /// </summary>
        private void DrawColumnLines(System.Drawing.Printing.PrintPageEventArgs e, int top, int bottom, bool withDays)
        {
            for (int col = 1; col <= this.fixedColumns; col++)
            {
                this.DrawLine(e, this.gridLinePen, this.columnLefts[col], top, this.columnLefts[col], bottom);
            }
            if (withDays)
            {
                int lineIndex = this.fixedColumns;
                for (int day = this.startDayColumn; day < this.endDayColumn; day++)
                {
                    this.DrawLine(e, this.gridLinePen, this.columnLefts[lineIndex], top, this.columnLefts[lineIndex], bottom);
                    lineIndex++;
                }
            }
        }
        /// <summary>
        /// Builds the chart column layout on the first page of a run from the fixed columns
        /// followed by the day range. It then draws the title, page number, date, two horizontal
        /// rules, the column lines, and the header row.
        /// </summary>
        private void PrintGanttHeader(System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (TextExtensions.isNull(this.title))
            {
                AppGlobals.Err.Exit(MessageTranslator.TransMsg(39981));
            }
            if (this.pageNo == 1)
            {
                this.columnWidths.Clear();
                this.columnLefts.Clear();
                int total = 0;
                for (int col = 0; col < this.fixedColumns; col++)
                {
                    int width = this.grid.Columns[col].Width;
                    // A zero or negative width becomes one character width, so no column
                    // disappears from the print.
                    if (width <= 0)
                    {
                        width = this.charWidth;
                    }
                    this.columnWidths.Add(width);
                    total += width;
                }
                for (int col = this.startDayColumn; col < this.endDayColumn; col++)
                {
                    int width = this.grid.Columns[col].Width;
                    // The Tag is set on the grid column itself, so it stays on the grid after
                    // printing.
                    if (width < this.planWidth)
                    {
                        this.grid.Columns[col].Tag = "No";
                    }
                    else
                    {
                        this.grid.Columns[col].Tag = "Pln";
                    }
                    if (width <= 0)
                    {
                        width = this.charWidth;
                    }
                    this.columnWidths.Add(width);
                    total += width;
                }
                double scale = 1.0;
                // If every width is zero while fitting to width, the NN message is shown and scale
                // stays 1, so no division by zero happens.
                if (this.fitToWidth)
                {
                    if (total != 0)
                    {
                        scale = (double)this.rightLimit / (double)total;
                    }
                    else
                    {
                        AppGlobals.UL.MsgS(MessageTranslator.TransMsg(42297), null, default(System.Nullable<bool>));
                    }
                }
                else
                {
                    this.rightLimit = total;
                }
                this.columnLefts.Add(0);
                this.columnWidths[0] = (int)((double)this.columnWidths[0] * scale);
                for (int index = 1; index < this.columnWidths.Count; index++)
                {
                    this.columnWidths[index] = (int)((double)this.columnWidths[index] * scale);
                    this.columnLefts.Add(this.columnLefts[index - 1] + this.columnWidths[index - 1]);
                }
                if (!this.fitToWidth)
                {
                    this.rightLimit = total;
                }
            }
            // The chart title uses the chart's own font size plus 3, separate from the list title
            // size.
            int titleX = (int)(((float)this.rightLimit - e.Graphics.MeasureString(this.title, new System.Drawing.Font(this.fontName, (float)(AppGlobals.NN.PrintFontSizeBGant + 3))).Width - (float)this.marginLeft) / 2f) + this.marginLeft;
            this.WriteLn(e, titleX, 0, 0, this.title, AppGlobals.NN.PrintFontSizeBGant + 3, false);
            if (this.dateX < 0)
            {
                this.dateText = System.DateTime.Today.ToString("yy/MM/dd");
                this.dateX = (int)((float)this.rightLimit - e.Graphics.MeasureString(this.dateText, this.printFont).Width);
            }
            this.WriteLn(e, this.dateX, 0, 0, "Page=" + this.pageNo.ToString(), -1, false);
            this.WriteLn(e, this.dateX, this.CursorY, 0, this.dateText, -1, false);
            this.NewLine(0);
            int headerY = this.CursorY;
            int lineY = headerY;
            this.CursorY = 0;
            this.DrawLine(e, new System.Drawing.Pen(AppGlobals.Gray7, 1f), this.leftEdge + 2, lineY, this.rightLimit, lineY);
            this.DrawLine(e, new System.Drawing.Pen(AppGlobals.Gray5, 1f), this.leftEdge + 2, lineY + this.lineHeight, this.rightLimit, lineY + this.lineHeight);
            // The column lines run three line heights down from the header rule.
            this.DrawColumnLines(e, lineY, lineY + this.lineHeight * 3, true);
            for (int col = 0; col < this.fixedColumns; col++)
            {
                this.WriteLn(e, this.columnLefts[col], headerY, this.columnWidths[col], this.grid.Columns[col].HeaderText, -1, false);
            }
            int lineIndex = this.fixedColumns;
            for (int col = this.startDayColumn; col < this.endDayColumn; col++)
            {
                // Day headers are passed with Migi set, so text wider than the column loses
                // characters from its start and keeps its end.
                this.WriteLn(e, this.columnLefts[lineIndex], headerY, this.columnWidths[lineIndex], this.grid.Columns[col].HeaderText, -1, true);
                lineIndex++;
            }
            this.NewLine(0);
        }
        /// <summary>
        /// Prints one grid row of the chart; hidden rows count as printed. A row whose Tag is "S"
        /// is a summary row. It gets a two-line shaded band, a baseline for the load bars, and its
        /// day values are shown with a percentage taken against the row below it. Returns false
        /// when the row does not fit, so the caller retries it on the next page.
        /// </summary>
        private bool PrintGanttRow(System.Drawing.Printing.PrintPageEventArgs e, int rowIndex)
        {
            if (!this.grid.Rows[rowIndex].Visible)
            {
                return true;
            }
            bool failed = false;
            if (this.CursorY < 0)
            {
                this.CursorY = -this.CursorY + this.charWidth;
            }
            int rowY = this.CursorY;
            int offset = 0;
            // CursorY is stored negated, so the first WriteLn of this row makes it positive again.
            // If nothing is written it stays negative and marks the row as empty for the next one.
            this.CursorY = -this.CursorY;
            string rowKind = (string)this.grid.Rows[rowIndex].Tag;
            if (this.IsPageFull(rowY))
            {
                return false;
            }
            if (rowKind == "S")
            {
                // A summary row needs two lines of height, so it moves to the next page unless
                // both lines fit above bottomLimit.
                if (rowY + this.lineHeight * 2 >= this.bottomLimit)
                {
                    return false;
                }
                this.summaryTop = rowY - 1;
                this.summaryHeight = this.lineHeight * 2;
                this.summaryBottom = this.summaryTop + this.summaryHeight;
                System.Drawing.Pen pen = new System.Drawing.Pen(AppGlobals.BGray2, 1f);
                this.DrawBox(e, pen, this.leftEdge, this.summaryTop, this.rightLimit, this.summaryHeight, true);
                pen = new System.Drawing.Pen(AppGlobals.BGray3, 1f);
                this.DrawBox(e, pen, this.leftEdge, this.summaryBottom, this.rightLimit, this.lineHeight + 2, true);
                pen = new System.Drawing.Pen(AppGlobals.BGray5, 1f);
                // The baseline sits loadBarHeight above the band's bottom, which is where a 100
                // percent bar reaches.
                this.DrawLine(e, pen, this.columnLefts[this.fixedColumns], this.summaryBottom - this.loadBarHeight, this.rightLimit - 3, this.summaryBottom - this.loadBarHeight);
                // Fixed cells of a summary row print one line lower, and day cells a further 4
                // pixels lower, inside the band.
                rowY += this.lineHeight;
                offset = 4;
                this.DrawColumnLines(e, this.summaryTop, this.summaryBottom + this.lineHeight + 1, true);
            }
            else
            {
                // A normal row draws its column lines one line height below its top.
                this.DrawColumnLines(e, rowY + this.lineHeight, rowY + this.lineHeight * 2, true);
            }
            for (int col = 0; col < this.fixedColumns; col++)
            {
                System.Windows.Forms.DataGridViewCell cell = this.grid[col, rowIndex];
                string text;
                if (cell.FormattedValue == null)
                {
                    text = "";
                }
                else
                {
                    text = cell.FormattedValue.ToString();
                }
                this.WriteLn(e, this.columnLefts[col], rowY, this.columnWidths[col], text, -1, false);
            }
            rowY += offset;
            int lineIndex = this.fixedColumns;
            for (int col = this.startDayColumn; col < this.endDayColumn; col++)
            {
                System.Windows.Forms.DataGridViewCell cell = this.grid[col, rowIndex];
                string text;
                if (cell.FormattedValue == null)
                {
                    text = "";
                }
                else
                {
                    text = cell.FormattedValue.ToString();
                }
                if (rowKind == "S")
                {
                    // A day value of "0" on a summary row prints blank and gets no bar.
                    if (text == "0")
                    {
                        text = "";
                    }
                    else
                    {
                        decimal value = AppGlobals.UL.ConvD(text);
                        // The percentage compares the cell with the same column in the next grid
                        // row. When that value is zero the cell is compared with itself, giving
                        // 100 percent.
                        decimal baseValue = AppGlobals.UL.ConvD(this.grid[col, rowIndex + 1].Value);
                        if (baseValue == decimal.Zero)
                        {
                            baseValue = value;
                        }
                        decimal rate = baseValue == decimal.Zero ? decimal.Zero : AppGlobals.UL.f45(value / baseValue * new decimal(100), 0, 0);
                        text = "   " + text + "(" + rate.ToString() + "%)";
                        System.Drawing.Color barColor = AppGlobals.BGray1;
                        // For example, with maxLoadRate 150 and checkLoadRate 120, a rate of 130
                        // is pink and a rate of 160 is red with its bar height capped at the 150
                        // level.
                        if (rate > this.maxLoadRate)
                        {
                            barColor = System.Drawing.Color.Red;
                            rate = new decimal(150);
                        }
                        else if (rate > this.checkLoadRate)
                        {
                            barColor = System.Drawing.Color.Pink;
                        }
                        // For example, loadBarHeight 21 and rate 130 give (int)(21 * 130 / 100) =
                        // 27 pixels, drawn upward from summaryBottom.
                        int barHeight = (int)((decimal)this.loadBarHeight * rate / new decimal(100));
                        this.DrawBox(e, new System.Drawing.Pen(barColor, 1f), this.columnLefts[lineIndex], this.summaryBottom - barHeight, this.columnWidths[lineIndex], barHeight, true);
                    }
                }
                // A non-empty cell whose Tag is a VendorRecord gets a background box in that
                // record's BkColor, drawn before its text.
                if (TextExtensions.isNotNull(text) && cell.Tag != null && cell.Tag is VendorRecord)
                {
                    VendorRecord vendor = (VendorRecord)cell.Tag;
                    this.DrawBox(e, new System.Drawing.Pen(vendor.BkColor, 1f), this.columnLefts[lineIndex], rowY - 1, this.columnWidths[lineIndex], this.lineHeight, true);
                }
                if (!this.WriteLn(e, this.columnLefts[lineIndex], rowY, this.columnWidths[lineIndex], text, AppGlobals.NN.PrintFontSizeBGantBody, false))
                {
                    failed = true;
                }
                lineIndex++;
            }
            return !failed;
        }
        /// <summary>
        /// The first page of a run measures line height, icon size and character width, then lays
        /// out limits with NN.MaxPrintLine lines per cell. It then prints rows from currentRow
        /// until one fails to fit or the grid ends. The last page calls ResetState, so a later
        /// print begins again at the first row.
        /// </summary>
        private void ListDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (this.pageNo == 0)
            {
                this.InitPageBounds(e);
                this.currentRow = 0;
                this.lineHeight = (int)this.printFont.GetHeight(e.Graphics);
                this.iconSize = this.lineHeight;
                this.halfIconSize = this.iconSize / 2;
                this.charWidth = (int)e.Graphics.MeasureString("A", this.printFont).Width;
                this.LoadLayoutSettings(e, AppGlobals.NN.MaxPrintLine, AppGlobals.NN.DoChouseiPrintWidth);
            }
            this.pageNo++;
            if (AppGlobals.NN.DevelopMode)
            {
                this.DrawRect(e, this.redPen, this.leftEdge, this.topEdge, this.rightLimit, this.bottomLimit);
            }
            this.PrintListHeader(e);
            do
            {
                if (!this.PrintListRow(e, this.currentRow))
                {
                    // The row that failed is not counted, so the next page starts with it.
                    e.HasMorePages = true;
                    this.charPos = 0;
                    this.CursorY = 0;
                    return;
                }
                this.currentRow++;
            }
            while (this.currentRow < this.grid.Rows.Count);
            if (this.currentRow >= this.grid.Rows.Count)
            {
                e.HasMorePages = false;
                this.ResetState();
                return;
            }
            e.HasMorePages = true;
            this.charPos = 0;
            this.CursorY = 0;
        }
        /// <summary>
        /// Works like ListDocument_PrintPage but uses the chart's line count and fit settings. It
        /// also recomputes loadBarHeight before the header is drawn.
        /// </summary>
        private void GanttDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (this.pageNo == 0)
            {
                this.InitPageBounds(e);
                this.currentRow = 0;
                this.lineHeight = (int)this.printFont.GetHeight(e.Graphics);
                this.iconSize = this.lineHeight;
                this.halfIconSize = this.iconSize / 2;
                this.charWidth = (int)e.Graphics.MeasureString("A", this.printFont).Width;
                this.LoadLayoutSettings(e, AppGlobals.NN.MaxPrintLineBGant, AppGlobals.NN.DoChouseiPrintWidthBGant);
            }
            this.pageNo++;
            if (AppGlobals.NN.DevelopMode)
            {
                this.DrawRect(e, this.redPen, this.leftEdge, this.topEdge, this.rightLimit, this.bottomLimit);
            }
            // For example, lineHeight 16 and maxLoadRate 150 give 3200 / 150, about 21 pixels, for
            // a 100 percent load. The 200 factor makes a bar at maxLoadRate twice that height.
            this.loadBarHeight = AppGlobals.UL.ConvI((object)((decimal)(this.lineHeight * 200) / this.maxLoadRate));
            this.PrintGanttHeader(e);
            do
            {
                if (!this.PrintGanttRow(e, this.currentRow))
                {
                    e.HasMorePages = true;
                    this.charPos = 0;
                    this.CursorY = 0;
                    return;
                }
                this.currentRow++;
            }
            while (this.currentRow < this.grid.Rows.Count);
            if (this.currentRow >= this.grid.Rows.Count)
            {
                e.HasMorePages = false;
                this.ResetState();
                return;
            }
            e.HasMorePages = true;
            this.charPos = 0;
            this.CursorY = 0;
        }
        /// <summary>
        /// Prints one top-level node per run of pages. Each page re-walks that node's expanded
        /// subtree from the start and draws only nodes not printed yet. When all of them are done,
        /// the next sibling starts on a new page. The run ends after the last sibling.
        /// </summary>
        private void TreeDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (this.pageNo == 0)
            {
                this.InitPageBounds(e);
                this.currentTopNode = this.startTopNode;
                this.lineHeight = (int)this.printFont.GetHeight(e.Graphics);
                this.iconSize = this.lineHeight;
                this.halfIconSize = this.iconSize / 2;
                this.charWidth = (int)e.Graphics.MeasureString("A", this.printFont).Width;
                // Tree cells are limited to one line each and always fitted to the page width.
                this.LoadLayoutSettings(e, 1, true);
            }
            this.pageNo++;
            if (AppGlobals.NN.DevelopMode)
            {
                this.DrawRect(e, this.redPen, this.leftEdge, this.topEdge, this.rightLimit, this.bottomLimit);
            }
            this.PrintTreeHeader(e);
            this.visitedNodeCount = 0;
            this.PrintTreeNode(e, 0, this.currentTopNode, new System.Collections.Generic.List<int>());
            // ExpandedNodeCount counts the same nodes PrintTreeNode walks. For example, a top node
            // with 50 such nodes, of which 30 fit on page one, leaves printedNodeCount at 30. Page
            // two then skips those 30 and continues with node 31.
            if (this.printedNodeCount >= this.ExpandedNodeCount(this.currentTopNode))
            {
                if (this.currentTopNode.NextNode != null)
                {
                    this.currentTopNode = this.currentTopNode.NextNode;
                    e.HasMorePages = true;
                    this.CursorY = 0;
                    this.printedNodeCount = 0;
                    return;
                }
                e.HasMorePages = false;
                this.ResetState();
                return;
            }
            else
            {
                e.HasMorePages = true;
                this.CursorY = 0;
                return;
            }
        }
        /// <summary>
        /// Runs after every print, including preview renders. Only a print that is not a preview
        /// render closes the preview dialog, and only if it still exists.
        /// </summary>
        private void PrintDocument_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (e.PrintAction != System.Drawing.Printing.PrintAction.PrintToPreview)
            {
                if (this.previewDialog != null)
                {
                    if (!this.previewDialog.IsDisposed)
                    {
                        this.previewDialog.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Counts the node itself plus, through expanded nodes only, all of its descendants;
        /// collapsed subtrees count as one. Each visited node's text is also written through
        /// Log.Write.
        /// </summary>
        public int ExpandedNodeCount(System.Windows.Forms.TreeNode pn)
        {
            int num = 1;
            AppGlobals.Log.Write(1, pn.Text, true);
            if (pn.IsExpanded)
            {
                foreach (System.Windows.Forms.TreeNode child in pn.Nodes)
                {
                    num += this.ExpandedNodeCount(child);
                }
            }
            return num;
        }
        /// <summary>
        /// The drawing helpers all take coordinates measured from the margins and add marginLeft
        /// and marginTop when drawing.
        /// </summary>
        private void DrawLine(System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Pen pen, int x1, int y1, int x2, int y2)
        {
            e.Graphics.DrawLine(pen, x1 + this.marginLeft, y1 + this.marginTop, x2 + this.marginLeft, y2 + this.marginTop);
        }
        private void DrawRect(System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Pen pen, int x, int y, int width, int height)
        {
            e.Graphics.DrawRectangle(pen, x + this.marginLeft, y + this.marginTop, width, height);
        }
        /// <summary>
        /// With fill set, the pen's colour becomes a solid brush and the rectangle is filled
        /// instead of outlined.
        /// </summary>
        private void DrawBox(System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Pen pen, int x, int y, int width, int height, bool fill)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(x + this.marginLeft, y + this.marginTop, width, height);
            if (fill)
            {
                e.Graphics.FillRectangle(new System.Drawing.SolidBrush(pen.Color), rect);
                return;
            }
            e.Graphics.DrawRectangle(pen, rect);
        }
        private void DrawIcon(System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Image image, int x, int y, int width, int height)
        {
            e.Graphics.DrawImage(image, x + this.marginLeft, y + this.marginTop, width, height);
        }
        /// <summary>
        /// Wraps txt starting at (x, y) one character at a time. A line breaks at a newline, at
        /// rightLimit, or at width w when w is positive. Every line drawn raises CursorY to at
        /// least its bottom. Returns true when all of the text was drawn or maxLines was reached,
        /// dropping the rest. Returns false when the page bottom stopped it first. Empty text
        /// returns true without drawing.
        /// </summary>
        public bool WriteLn(System.Drawing.Printing.PrintPageEventArgs e, int x, int y, int w, string txt, int fontSize = -1, bool Migi = false)
        {
            if (TextExtensions.isNull(txt))
            {
                this.charPos = 0;
                return true;
            }
            int num = 0;
            txt = txt.Replace("\r\n", this.newLineText);
            txt = txt.Replace("\r", this.newLineText);
            System.Drawing.Font font;
            if (fontSize < 0)
            {
                font = this.printFont;
            }
            else
            {
                font = new System.Drawing.Font(this.fontName, (float)fontSize);
            }
            // Migi drops leading characters until the whole text fits in w, so the end of the text
            // is what remains visible.
            if (Migi)
            {
                while (e.Graphics.MeasureString(txt, font).Width > (float)w)
                {
                    txt = TextExtensions.RemoveStart(txt, 1);
                }
            }
            while (y + this.lineHeight < this.bottomLimit && this.charPos < txt.Length)
            {
                string text = "";
                while (true)
                {
                    // A newline, or the end of the text, ends the line; charPos steps past it so
                    // the newline itself is not drawn.
                    if (this.charPos >= txt.Length || txt[this.charPos] == this.newLineChar)
                    {
                        this.charPos++;
                        break;
                    }
                    text += txt[this.charPos].ToString();
                    // The character that overflows is taken off the line and charPos is not
                    // advanced, so that character starts the next line. For example, 8-pixel
                    // characters with w 100 give lines of 12 characters, since 13 would measure
                    // 104.
                    if (e.Graphics.MeasureString(text, font).Width > (float)(this.rightLimit - x) || (w > 0 && e.Graphics.MeasureString(text, font).Width > (float)w))
                    {
                        text = text.Substring(0, text.Length - 1);
                        break;
                    }
                    this.charPos++;
                }
                e.Graphics.DrawString(text, font, System.Drawing.Brushes.Black, (float)(x + this.marginLeft), (float)(y + this.marginTop));
                y += this.lineHeight;
                if (y > this.CursorY)
                {
                    this.CursorY = y;
                }
                num++;
                if (num >= this.maxLines)
                {
                    this.charPos = 0;
                    return true;
                }
            }
            if (this.charPos >= txt.Length)
            {
                this.charPos = 0;
                return true;
            }
            this.charPos = 0;
            return false;
        }
        /// <summary>
        /// Right-aligns the text so it ends at rightLimit, then hands it to WriteLn with the same
        /// width, font size and Migi values.
        /// </summary>
        public bool WriteR(System.Drawing.Printing.PrintPageEventArgs e, int x, int y, int w, string txt, int fontSize = -1, bool Migi = false)
        {
            System.Drawing.Font font;
            if (fontSize < 0)
            {
                font = this.printFont;
            }
            else
            {
                font = new System.Drawing.Font(this.fontName, (float)fontSize);
            }
            int rightX = (int)((float)this.rightLimit - e.Graphics.MeasureString(txt, font).Width);
            return this.WriteLn(e, rightX, y, w, txt, fontSize, Migi);
        }
        /// <summary>
        /// A height of 0 uses lineGap, 10 pixels by default.
        /// </summary>
        private void NewLine(int height = 0)
        {
            if (height == 0)
            {
                height = this.lineGap;
            }
            this.CursorY += height;
        }
        /// <summary>
        /// True when a line starting at top would reach bottomLimit, which is the same condition
        /// that stops WriteLn from drawing.
        /// </summary>
        private bool IsPageFull(int top)
        {
            return top + this.lineHeight >= this.bottomLimit;
        }

        /// <summary>
        /// Chooses the tree layout. Parts and Proj read the cell texts from node.Text and show
        /// volume and date columns. Seiban reads them from a TTvRc Tag and adds an order column.
        /// </summary>
        public enum TTreeMode
        {
            Parts,
            Proj,
            Seiban
        }
    }
}

/*
 * Shows an outgoing mail's recipients, subject, body and attachment before sending, and previews
 * the attachment either as PDF pages or as a CSV table in a grid. The caller builds the form
 * around a MailSender and calls SetMailAdr, which fills the fields, picks the preview from the
 * first file in the list and sets the toolbar view buttons. The send buttons build a TMailRc from
 * the edited fields and hand it to that same MailSender. The no-send, cancel and title buttons
 * only set flags on the sender and close. The PDF viewer and document are disposed before sending
 * and again on closing, and SetPdfPull rebuilds them when they are needed again.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;
using System.Collections.Generic;
using O2S.Components.PDFView4NET;
using Exception = System.Exception;

namespace OrderEntry {
    public class MailBoxForm : BaseDockForm2
    {
        #region クローズ・終了外部メソッド
        public bool Cancel;                 // とりやめ=T、実行=F
        /// <summary>
        /// Assigned to PdfDoc.SerialNumber at design time and again before every load in
        /// SetPdfFile.
        /// </summary>
        private const string PdfViewerSerial = "PDFVIEW4NET-SERIAL-PLACEHOLDER";
        #endregion

        #region フォーム制御
        /// <summary>
        /// The handlers below share this object with the caller. They write Canceled, Success and
        /// skipAll on it, and it also supplies the CC/BCC lists, the address and company lookups,
        /// and the actual send.
        /// </summary>
        private MailSender mailSender;   // 呼出元のダイアログ （TMail もしくはTFormMail）

        private System.ComponentModel.IContainer components;
        private HeaderStrip Header;
        private MacroButton BtnSend;
        private SplitPanelControl tsPnl2;
        private System.Windows.Forms.SplitContainer PnlMain;
        private TextBoxWithLabel EditBody;
        private TextBoxWithLabel EditSubject;
        private TextBoxWithLabel EditCompanyName;
        private TextBoxWithLabel EditTo;
        private EnhancedGrid Grid;
        private TextBoxWithLabel EditFileName;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private MacroButton BtnNoSend;
        private MacroButton BtnCancel;
        private PDFDocument PdfDoc;
        private PDFPageView PdfPull;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private MacroButton BtnNoChkSend;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private MacroButton BtnDispDenp;
        private MacroButton BtnDispGenp;
        private TextBoxWithLabel EditBcc;
        private TextBoxWithLabel EditCC;
        private MacroButton BtnDispCSV;
        /// <summary>
        /// Attachment paths set by SetMailAdr. Entry 0 is the main attachment and decides the
        /// preview. setToolStripButtons and the view handlers index this list directly, so it needs
        /// at least one entry. The GENP view needs a second entry when entry 0 has no GENP in its
        /// path.
        /// </summary>
        List<string> fileList = new List<string>();

        public static Type ThisType = typeof(MailBoxForm);

        /// <summary>
        /// Only stores the sender here; the fields stay empty until SetMailAdr is called.
        /// </summary>
        public MailBoxForm(MailSender _ML)
        {
            InitializeComponent();
            mailSender = _ML;
        }

        // フォーム・ロード
        private void FormMain_Load(object sender, System.EventArgs e)
        {
            PnlMain.Dock = DockStyle.Fill;

            Header.BtnTitle.Click += BtnTitle_Click;
            Header.BtnTitle.ForeColor = Color.Teal;
            Header.BtnTitle.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Bold);

            foreach (Control c in PnlMain.Panel1.Controls)
            {
                if (c is TextBoxWithLabel)
                {
                    TextBoxWithLabel e1 = (TextBoxWithLabel) c;
                    // For example, with Left 45 and a form 846 wide, the field becomes 846 - 135 =
                    // 711 wide and its editor 591.
                    e1.Width = Width - (e1.Left * 3); // あまり縦横比は気にしないとしてまぁフォームサイズに従って横幅は同じようにする
                    e1.EditorWidth = e1.Width - 120;

                    // Only subject and body stay editable; recipients, company, file name, CC and
                    // Bcc are shown read-only.
                    if (TextExtensions.In(e1, new object[] { EditCompanyName, EditTo, EditFileName, EditCC, EditBcc }))
                    {
                        e1.ReadOnly = true;
                    }
                }
            }

            // Hooked here so PdfClose runs however the form is closed.
            FormClosing += FormMain_FormClosing;
        }

        /// <summary>
        /// The title button behaves like the cancel button.
        /// </summary>
        private void BtnTitle_Click(object sender, EventArgs e)
        {
            Close();
            mailSender.Canceled = true;
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            // Places the splitter 10 pixels below the body field, so the grid or PDF preview gets
            // the rest of the height.
            PnlMain.SplitterDistance = EditBody.Bottom + 10;
            setToolStripButtons();
            EditSubject.SetFocus();
            // In auto-task mode the no-check send button is clicked programmatically as soon as
            // the form is shown.
            if (AppGlobals.AutoTask.On)
				FormEnvironment.Click(BtnNoChkSend, true);
        }

        /// <summary>
        /// Splits one CSV line with Dialogs.CutStr into the grid row, one field per column. When a
        /// field starts with a quote but does not end with one, pieces are rejoined with commas
        /// until the closing quote. For example, "a,b",c yields "a and b", which rejoin to "a,b"
        /// and become a,b once the quotes are stripped. On row 0, quoted columns are typed as
        /// string and unquoted ones get no type.
        /// </summary>
        private void SetData(int row, string sLine)
        {
            //--- 各列データにセットする
            for (int i = 0; i <= Grid.ColumnCount - 1; i++) {
                string s0 = Dialogs.CutStr(ref sLine);
                while (s0.StartsWith("\"") && !s0.EndsWith("\"") && !string.IsNullOrEmpty(sLine)) {
                    s0 = s0 + "," + Dialogs.CutStr(ref sLine);       // フィールド中のカンマだった場合は取り出し後カンマが行末に來るので。。
                }
                if (s0.StartsWith("\"") && s0.EndsWith("\"")) {
                    s0 = TextExtensions.Substr(s0, 1, s0.Length - 2);
                    if (row == 0) {
                        Grid.Columns[i].ValueType = typeof (string);
                    }
                } else {
                    if (row == 0) {
                        Grid.Columns[i].ValueType = null;
                    }
                }
                // Adds at most one row per call, so rows are expected to arrive in order.
                if (row >= Grid.Rows.Count) {
                    Grid.Rows.Add();
                }
                Grid.Rows[row].Cells[i].Value = s0;
            }
        }

		public void SetMailAdr(string Atesaki, string Title, string Honbun, List<string> FileList, bool DenpMailMode)
        {
            fileList = FileList;
            string fileName = FileList[0];
            // The To field shows a semicolon-separated list, and the address check below compares
            // against this converted value.
            Atesaki = Atesaki.Replace(",", ";");
            EditTo._StrVal = Atesaki;
            EditSubject._StrVal = Title;
            EditBody._StrVal = Honbun;
            EditFileName._StrVal = fileName;
            EditCC._StrVal = mailSender.GetCCListAdr();
            EditBcc._StrVal = mailSender.GetBCCListAdr();
            if (DenpMailMode) {
                if (fileName.ToUpper().EndsWith(".PDF")) {
                    SetPdfPull();
                    SetPdfFile(fileName);
                } else {
                    PdfPull.Visible = false;
                    Grid.Visible = true;
                    ReadCSV2Grid(fileName);
                }
            } else {
                PdfPull.Visible = false;
                Grid.Visible = true;
                StreamReader st = new StreamReader(fileName, Dialogs.GetEncodingFromName(AppConfig.CSVFileEncode));
                string s;
                string s0 = st.ReadLine();
                string adr = mailSender.GetMailAdr(s0);
                EditCompanyName._StrVal = mailSender.GetCompanyName(s0);
                // If the address taken from the file differs from the requested recipient, the
                // application exits with both addresses in the message.
                if (adr != Atesaki) {
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(36474) + "\r\n" + MessageTranslator.TransMsg(36475) + Atesaki + "\r\n" + MessageTranslator.TransMsg(36476) + adr);
                }
                // The second line holds the column names; its field count sets the grid width.
                s0 = st.ReadLine();
                Grid.RowCount = 0;
                Grid.ColumnCount = Dialogs.CountField(s0);
                for (int i = 0; i <= Grid.ColumnCount - 1; i++) {
                    s = Dialogs.CutStr(ref s0);
                    if (s.StartsWith("\"") && s.EndsWith("\"")) {
                        s = TextExtensions.Substr(s, 1, s.Length - 2);
                    }
                    //--- Gridの列宣言  ２行目 SetDataでセットする
                    Grid.Columns[i].DataPropertyName = s;
                    Grid.Columns[i].HeaderText = s;
                }
                int j = 0;
                while (!st.EndOfStream) {
                    s0 = st.ReadLine();
                    if (s0.isNotNull()) {
                        SetData(j, s0);
                    }
                    j++;
                }
                st.Close();
            }
            // Recomputed after every load because the button states depend on fileList.
            setToolStripButtons();
        }

        // PDF表示モードになっている。
        private void SetPdfPull()
        {
            if (PdfPull.IsDisposed) {
                PdfPull = new PDFPageView();
                PdfDoc = new PDFDocument();
                PdfPull.AutoScroll = true;
                PdfPull.BorderStyle = BorderStyle.FixedSingle;
                PdfPull.Dock = DockStyle.Fill;
                PdfPull.Document = PdfDoc;
                PdfPull.Location = new Point(0, 25);
                PdfPull.Name = "pdfPageView";
                PdfPull.PageDisplayLayout = PDFPageDisplayLayout.ContinuousFacing;
                PdfPull.PageNumber = 0;
                PdfPull.ScrollPosition = new Point(0, 0);
                PdfPull.Size = new Size(899, 408);
                PdfPull.TabIndex = 1;
                PdfPull.VerticalPageSpacing = 5;
                PdfPull.WorkMode = UserInteractiveWorkMode.Viewer;  
                if (PnlMain.Panel2.Controls.Contains(PdfPull))
                    PnlMain.Panel2.Controls.Remove(PdfPull);
                PnlMain.Panel2.Controls.Add(PdfPull);
            }
            Grid.Visible = false;
            PdfPull.Visible = true;
            PdfPull.BackColor = AppGlobals.Gray8;
            PdfDoc.PageLayout = PDFPageLayout.SinglePage;
            PdfDoc.PageMode = PDFPageMode.DocumentOnly;
            PdfPull.Zoom = 100;
        }

        /// <summary>
        /// Loads only a non-null path that ends in .PDF and exists; any other path leaves the
        /// current document on screen. The previous document is closed first.
        /// </summary>
        private void SetPdfFile(string filename)
        {
            if (filename.isNotNull() && filename.ToUpper().EndsWith(".PDF") && File.Exists(filename)) {
                PdfDoc.SerialNumber = PdfViewerSerial;
                PdfDoc.Close();
                PdfDoc.Load(filename);
                PdfPull.Document = PdfDoc;
            }
        }

        /// <summary>
        /// Disposes both objects; SetPdfPull checks IsDisposed and rebuilds them.
        /// </summary>
        private void PdfClose()
        {
            PdfDoc.Close();         // ドキュメント・クローズしておかないと、File in Use になる
            PdfDoc.Dispose();
            PdfPull.Dispose();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            PdfClose();
        }

        /// <summary>
        /// メール送信
        /// </summary>
        private void SendMailButton_Click(object sender, System.EventArgs e)
        {
            // The mail record is built before the PDF is closed, from the current field text and
            // the full attachment list.
            TMailRc rc = new TMailRc(mailSender, EditTo._StrVal, EditSubject._StrVal, EditBody._StrVal, fileList);
            if (PdfDoc != null) {
                PdfClose();
            }
            try {
                FormEnvironment.MouseHG(this);
                // A failed send is reported in a message box with the exception text, and the form
                // still closes afterwards.
                mailSender.SendMailRc(rc, true);
            } catch (Exception ex) {
                Dialogs.MsgS(MessageTranslator.TransMsg(41203) + "\r\nErrMessage=" + ex.Message);
            } finally {
                FormEnvironment.MouseDef(this);
            }
            Close();
        }

        /// <summary>
        /// After the user confirms, skipAll is set on the sender and the normal send path runs.
        /// </summary>
        private void BtnNoChkSend_Click(object sender, EventArgs e)
        {
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(36810)))
                return;
            mailSender.skipAll = true;
            SendMailButton_Click(null, null);
        }

        /// <summary>
        /// A PDF first file checks Denp by default. A single file with GENP in its path switches to
        /// Genp only. Otherwise CSV is enabled if any file has a .CSV extension, and Genp if any
        /// file name starts with GENP. For example, [X.pdf, GENPY.pdf] leaves Denp checked, Genp
        /// enabled and CSV disabled. A non-PDF first file hides all three buttons.
        /// </summary>
        private void setToolStripButtons()
        {

            bool pdf = fileList[0].ToUpper().EndsWith(".PDF");
            bool retCsv = false;
            bool retPdf = false;
            foreach (string s in fileList) {
                if (Path.GetExtension(s).ToUpper() == ".CSV") {
                    retCsv = true;
                }
                if (Path.GetFileName(s).StartsWith("GENP")) {
                    retPdf = true;
                }
            }
            if (pdf) {
                BtnDispDenp.Checked = true;
                BtnDispGenp.Checked = false;
                BtnDispCSV.Checked = false;
                if (fileList.Count < 2 && fileList[0].ToUpper().Contains("GENP")) {
                    BtnDispDenp.Enabled = false;
                    BtnDispDenp.Checked = false;
                    BtnDispGenp.Enabled = true;
                    BtnDispGenp.Checked = true;
                } else {
                    if (fileList.Count < 2) {
                        BtnDispGenp.Enabled = false;
                    } else {
                        BtnDispGenp.Enabled = true;
                    }
                    BtnDispCSV.Enabled = retCsv;
                    BtnDispGenp.Enabled = retPdf;
                }
            } else {
                BtnDispDenp.Visible = false;
                BtnDispGenp.Visible = false;
                BtnDispCSV.Visible = false;
            }
        }


        /// <summary>
        /// Closes without sending, marking the send as not successful rather than cancelled.
        /// </summary>
        private void BtnNoSend_Click(object sender, EventArgs e)
        {
            mailSender.Success = false;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
            mailSender.Canceled = true;
        }

        /// <summary>
        /// Wired to Click on both PDF view buttons. Denp shows fileList[0]. Genp shows fileList[0]
        /// if its path contains GENP, otherwise fileList[1]. The file is reloaded only when it
        /// differs from the open document's path, and the grid is then hidden.
        /// </summary>
        private void Btn_CheckedChanged(object sender, EventArgs e)
        { 
            if (sender is MacroButton) {
                MacroButton b = (MacroButton)sender;
                if (b == BtnDispDenp) {
                    BtnDispDenp.Checked = true;
                    EditFileName._StrVal = fileList[0];
                    if (PdfDoc.FilePath != fileList[0]) {
                        SetPdfFile(fileList[0]);
                    }
                } else if (b == BtnDispGenp) {
                    BtnDispGenp.Checked = true;
                    if (fileList[0].Contains("GENP")) {
                        EditFileName._StrVal = fileList[0];
                        if (PdfDoc.FilePath != fileList[0]) {
                            SetPdfFile(fileList[0]);
                        }
                    } else {
                        EditFileName._StrVal = fileList[1];
                        if (PdfDoc.FilePath != fileList[1]) {
                            SetPdfFile(fileList[1]);
                        }
                    }
                }
                Grid.Visible = false;
                PdfPull.Visible = true;
            }
        }

        /// <summary>
        /// Shows the first attachment whose upper-cased path ends in CSV, reloading it into the
        /// grid on every click.
        /// </summary>
        private void BtnDispCSV_CheckedChanged(object sender, EventArgs e)
        {
            Grid.Visible = true;
            PdfPull.Visible = false;
            foreach (var f in fileList) {
                if (f.ToUpper().EndsWith("CSV")) {
                    EditFileName._StrVal = f;
                    ReadCSV2Grid(f);
                    break;
                }
            }
        }

        public void ReadCSV2Grid(string csvFileName)
        {
            using (StreamReader st = new StreamReader(csvFileName, Dialogs.GetEncodingFromName(AppConfig.PrintCSVFileEncode))) {
                string s;
                string s0 = st.ReadLine();
                Grid.RowCount = 0;
                Grid.ColumnCount = Dialogs.CountField(s0);
                for (int i = 0; i < Grid.ColumnCount; i++) {
                    s = Dialogs.CutStr(ref s0);
                    if (s.StartsWith("\"") && s.EndsWith("\"")) {
                        s = TextExtensions.Substr(s, 1, s.Length - 2);
                    }
                    Grid.Columns[i].DataPropertyName = s;
                    Grid.Columns[i].HeaderText = s;
                }
                int j = 0;
                while (!st.EndOfStream) {
                    s0 = st.ReadLine();
                    if (s0.isNotNull()) {
                        SetData(j, s0);
                    }
                    j++;
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer container, which holds the buttons and the PDF document created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the split panel with its fields, the grid and the PDF viewer, taking
        /// captions from MessageTranslator. The PDF viewer starts hidden, so the grid is the
        /// default preview until SetMailAdr chooses.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailBoxForm));
            System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.Header = new HeaderStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.BtnSend = new MacroButton(this.components);
            this.BtnNoSend = new MacroButton(this.components);
            this.BtnCancel = new MacroButton(this.components);
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnNoChkSend = new MacroButton(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnDispDenp = new MacroButton(this.components);
            this.BtnDispGenp = new MacroButton(this.components);
            this.BtnDispCSV = new MacroButton(this.components);
            this.tsPnl2 = new SplitPanelControl();
            this.PnlMain = new System.Windows.Forms.SplitContainer();
            this.EditBcc = new TextBoxWithLabel();
            this.EditCC = new TextBoxWithLabel();
            this.EditFileName = new TextBoxWithLabel();
            this.EditBody = new TextBoxWithLabel();
            this.EditSubject = new TextBoxWithLabel();
            this.EditCompanyName = new TextBoxWithLabel();
            this.EditTo = new TextBoxWithLabel();
            this.Grid = new EnhancedGrid();
            this.PdfPull = new PDFPageView();
            this.PdfDoc = new PDFDocument(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.Header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PnlMain)).BeginInit();
            this.PnlMain.Panel1.SuspendLayout();
            this.PnlMain.Panel2.SuspendLayout();
            this.PnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // Header
            // 
            this.Header._AllUpOnClosing = false;
            this.Header._CanClose = false;
            this.Header._ColorBtn = false;
            this.Header._HeaderText = MessageTranslator.TransMsg(36463);
            this.Header.ClickThrough = false;
            this.Header.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Header.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.toolStripLabel2,
            this.BtnSend,
            this.BtnNoSend,
            this.BtnCancel,
            this.toolStripSeparator2,
            this.BtnNoChkSend,
            this.toolStripSeparator3,
            this.BtnDispDenp,
            this.BtnDispGenp,
            this.BtnDispCSV});
            this.Header.Location = new System.Drawing.Point(0, 0);
            this.Header.Name = "Header";
            this.Header.Size = new System.Drawing.Size(650, 25);
            this.Header.TabIndex = 2;
            this.Header.Text = "tHeaderStrp1";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(13, 22);
            this.toolStripLabel3.Text = "  ";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(13, 22);
            this.toolStripLabel2.Text = "  ";
            // 
            // BtnSend
            // 
            this.BtnSend._WriteSelectedRows = true;
            this.BtnSend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSend.ForeColor = System.Drawing.Color.Maroon;
            this.BtnSend.Image = ((System.Drawing.Image)(resources.GetObject("BtnSend.Image")));
            this.BtnSend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSend.Name = "BtnSend";
            this.BtnSend.Size = new System.Drawing.Size(35, 22);
            this.BtnSend.Text = MessageTranslator.TransMsg(36465);
            this.BtnSend.ToolTipText = MessageTranslator.TransMsg(36466);
            this.BtnSend.Click += new System.EventHandler(this.SendMailButton_Click);
            // 
            // BtnNoSend
            // 
            this.BtnNoSend._WriteSelectedRows = true;
            this.BtnNoSend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNoSend.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnNoSend.Image = ((System.Drawing.Image)(resources.GetObject("BtnNoSend.Image")));
            this.BtnNoSend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNoSend.Name = "BtnNoSend";
            this.BtnNoSend.Size = new System.Drawing.Size(47, 22);
            this.BtnNoSend.Text = MessageTranslator.TransMsg(36467);
            this.BtnNoSend.ToolTipText = MessageTranslator.TransMsg(36468);
            this.BtnNoSend.Click += new System.EventHandler(this.BtnNoSend_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel._WriteSelectedRows = true;
            this.BtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
            this.BtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(57, 22);
            this.BtnCancel.Text = MessageTranslator.TransMsg(3770);
            this.BtnCancel.ToolTipText = MessageTranslator.TransMsg(36469);
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnNoChkSend
            // 
            this.BtnNoChkSend._WriteSelectedRows = true;
            this.BtnNoChkSend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNoChkSend.Image = ((System.Drawing.Image)(resources.GetObject("BtnNoChkSend.Image")));
            this.BtnNoChkSend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNoChkSend.Name = "BtnNoChkSend";
            this.BtnNoChkSend.Size = new System.Drawing.Size(141, 22);
            this.BtnNoChkSend.Text = MessageTranslator.TransMsg(36812);
            this.BtnNoChkSend.ToolTipText = MessageTranslator.TransMsg(36813);
            this.BtnNoChkSend.Click += new System.EventHandler(this.BtnNoChkSend_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // BtnDispDenp
            // 
            this.BtnDispDenp._WriteSelectedRows = true;
            this.BtnDispDenp.AccessibleName = "DenpGenp";
            this.BtnDispDenp.Checked = true;
            this.BtnDispDenp.CheckOnClick = true;
            this.BtnDispDenp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtnDispDenp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDispDenp.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDispDenp.Image = ((System.Drawing.Image)(resources.GetObject("BtnDispDenp.Image")));
            this.BtnDispDenp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDispDenp.Name = "BtnDispDenp";
            this.BtnDispDenp.Size = new System.Drawing.Size(59, 22);
            this.BtnDispDenp.Text = MessageTranslator.TransMsg(36814);
            this.BtnDispDenp.ToolTipText = MessageTranslator.TransMsg(36815);
            this.BtnDispDenp.Click += new System.EventHandler(this.Btn_CheckedChanged);
            // 
            // BtnDispGenp
            // 
            this.BtnDispGenp._WriteSelectedRows = true;
            this.BtnDispGenp.AccessibleName = "DenpGenp";
            this.BtnDispGenp.CheckOnClick = true;
            this.BtnDispGenp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDispGenp.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDispGenp.Image = ((System.Drawing.Image)(resources.GetObject("BtnDispGenp.Image")));
            this.BtnDispGenp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDispGenp.Name = "BtnDispGenp";
            this.BtnDispGenp.Size = new System.Drawing.Size(71, 22);
            this.BtnDispGenp.Text = MessageTranslator.TransMsg(36816);
            this.BtnDispGenp.ToolTipText = MessageTranslator.TransMsg(36817);
            this.BtnDispGenp.Click += new System.EventHandler(this.Btn_CheckedChanged);
            // 
            // BtnDispCSV
            // 
            this.BtnDispCSV._WriteSelectedRows = true;
            this.BtnDispCSV.AccessibleName = "DenpGenp";
            this.BtnDispCSV.CheckOnClick = true;
            this.BtnDispCSV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnDispCSV.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnDispCSV.Image = ((System.Drawing.Image)(resources.GetObject("BtnDispCSV.Image")));
            this.BtnDispCSV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDispCSV.Name = "BtnDispCSV";
            this.BtnDispCSV.Size = new System.Drawing.Size(89, 22);
            this.BtnDispCSV.Text = MessageTranslator.TransMsg(45481);
            this.BtnDispCSV.ToolTipText = MessageTranslator.TransMsg(45482);
            this.BtnDispCSV.Click += new System.EventHandler(this.BtnDispCSV_CheckedChanged);
            // 
            // tsPnl2
            // 
            this.tsPnl2.Location = new System.Drawing.Point(213, 224);
            this.tsPnl2.Name = "tsPnl2";
            this.tsPnl2.Size = new System.Drawing.Size(8, 70);
            this.tsPnl2.SplitterDistance = 70;
            this.tsPnl2.TabIndex = 26;
            // 
            // PnlMain
            // 
            this.PnlMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.PnlMain.Location = new System.Drawing.Point(30, 28);
            this.PnlMain.Name = "PnlMain";
            this.PnlMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.PnlMain.Panel1.Controls.Add(this.EditBcc);
            this.PnlMain.Panel1.Controls.Add(this.EditCC);
            this.PnlMain.Panel1.Controls.Add(this.EditFileName);
            this.PnlMain.Panel1.Controls.Add(this.EditBody);
            this.PnlMain.Panel1.Controls.Add(this.EditSubject);
            this.PnlMain.Panel1.Controls.Add(this.EditCompanyName);
            this.PnlMain.Panel1.Controls.Add(this.EditTo);
            this.PnlMain.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.PnlMain.Panel2.Controls.Add(this.Grid);
            this.PnlMain.Panel2.Controls.Add(this.PdfPull);
            this.PnlMain.Size = new System.Drawing.Size(746, 340);
            this.PnlMain.SplitterDistance = 289;
            this.PnlMain.TabIndex = 27;
            // 
            // EditBcc
            // 
            this.EditBcc.EditorWidth = 618;
            this.EditBcc._Caption = "Bcc";
            this.EditBcc._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditBcc._FieldType = AppGlobals.TFieldType.ftString;
            this.EditBcc._HintMsg = null;
            this.EditBcc._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBcc._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditBcc.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditBcc.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditBcc._PropertyName = "";
            this.EditBcc._RowCount = 0;
            this.EditBcc._StrVal = "";
            this.EditBcc._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditBcc._UseSSBinding = false;
            this.EditBcc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditBcc.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBcc.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditBcc.Location = new System.Drawing.Point(45, 65);
            this.EditBcc.Name = "EditBcc";
            this.EditBcc.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditBcc.Size = new System.Drawing.Size(618, 20);
            this.EditBcc.TabIndex = 4;
            this.EditBcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditBcc.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBcc.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditCC
            // 
            this.EditCC.EditorWidth = 618;
            this.EditCC._Caption = "CC";
            this.EditCC._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCC._FieldType = AppGlobals.TFieldType.ftString;
            this.EditCC._HintMsg = null;
            this.EditCC._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditCC._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditCC.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCC.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCC._PropertyName = "";
            this.EditCC._RowCount = 0;
            this.EditCC._StrVal = "";
            this.EditCC._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditCC._UseSSBinding = false;
            this.EditCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditCC.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditCC.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditCC.Location = new System.Drawing.Point(45, 39);
            this.EditCC.Name = "EditCC";
            this.EditCC.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditCC.Size = new System.Drawing.Size(618, 20);
            this.EditCC.TabIndex = 3;
            this.EditCC.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditCC.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditCC.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditFileName
            // 
            this.EditFileName.EditorWidth = 618;
            this.EditFileName._Caption = MessageTranslator.TransMsg(36470);
            this.EditFileName._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditFileName._FieldType = AppGlobals.TFieldType.ftString;
            this.EditFileName._HintMsg = null;
            this.EditFileName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditFileName._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditFileName.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditFileName.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditFileName._PropertyName = "";
            this.EditFileName._RowCount = 0;
            this.EditFileName._StrVal = "";
            this.EditFileName._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditFileName._UseSSBinding = false;
            this.EditFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditFileName.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditFileName.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditFileName.Location = new System.Drawing.Point(45, 117);
            this.EditFileName.Name = "EditFileName";
            this.EditFileName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditFileName.Size = new System.Drawing.Size(618, 20);
            this.EditFileName.TabIndex = 6;
            this.EditFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditFileName.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditFileName.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditBody
            // 
            this.EditBody.EditorWidth = 618;
            this.EditBody._Caption = MessageTranslator.TransMsg(36471);
            this.EditBody._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditBody._FieldType = AppGlobals.TFieldType.ftString;
            this.EditBody._HintMsg = null;
            this.EditBody._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditBody._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditBody.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditBody.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditBody._PropertyName = "";
            this.EditBody._RowCount = 0;
            this.EditBody._StrVal = "";
            this.EditBody._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditBody._UseSSBinding = false;
            this.EditBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditBody.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBody.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditBody.Location = new System.Drawing.Point(45, 169);
            this.EditBody.Multiline = true;
            this.EditBody.Name = "EditBody";
            this.EditBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.EditBody.Size = new System.Drawing.Size(618, 114);
            this.EditBody.TabIndex = 1;
            this.EditBody.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditBody.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditBody.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditSubject
            // 
            this.EditSubject.EditorWidth = 618;
            this.EditSubject._Caption = MessageTranslator.TransMsg(36472);
            this.EditSubject._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSubject._FieldType = AppGlobals.TFieldType.ftString;
            this.EditSubject._HintMsg = null;
            this.EditSubject._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditSubject._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditSubject.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSubject.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditSubject._PropertyName = "";
            this.EditSubject._RowCount = 0;
            this.EditSubject._StrVal = "";
            this.EditSubject._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditSubject._UseSSBinding = false;
            this.EditSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditSubject.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditSubject.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditSubject.Location = new System.Drawing.Point(45, 143);
            this.EditSubject.Name = "EditSubject";
            this.EditSubject.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditSubject.Size = new System.Drawing.Size(618, 20);
            this.EditSubject.TabIndex = 0;
            this.EditSubject.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditSubject.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditSubject.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditCompanyName
            // 
            this.EditCompanyName.EditorWidth = 618;
            this.EditCompanyName._Caption = MessageTranslator.TransMsg(4151);
            this.EditCompanyName._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCompanyName._FieldType = AppGlobals.TFieldType.ftString;
            this.EditCompanyName._HintMsg = null;
            this.EditCompanyName._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditCompanyName._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditCompanyName.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCompanyName.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditCompanyName._PropertyName = "";
            this.EditCompanyName._RowCount = 0;
            this.EditCompanyName._StrVal = "";
            this.EditCompanyName._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditCompanyName._UseSSBinding = false;
            this.EditCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditCompanyName.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditCompanyName.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditCompanyName.Location = new System.Drawing.Point(45, 91);
            this.EditCompanyName.Name = "EditCompanyName";
            this.EditCompanyName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditCompanyName.Size = new System.Drawing.Size(618, 20);
            this.EditCompanyName.TabIndex = 5;
            this.EditCompanyName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditCompanyName.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditCompanyName.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EditTo
            // 
            this.EditTo.EditorWidth = 618;
            this.EditTo._Caption = MessageTranslator.TransMsg(36473);
            this.EditTo._DefNum = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditTo._FieldType = AppGlobals.TFieldType.ftString;
            this.EditTo._HintMsg = null;
            this.EditTo._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EditTo._LblPos = AppGlobals.EditLabelPos.Left;
            this.EditTo.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditTo.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EditTo._PropertyName = "";
            this.EditTo._RowCount = 0;
            this.EditTo._StrVal = "";
            this.EditTo._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditTo._UseSSBinding = false;
            this.EditTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditTo.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditTo.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EditTo.Location = new System.Drawing.Point(45, 13);
            this.EditTo.Name = "EditTo";
            this.EditTo.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EditTo.Size = new System.Drawing.Size(618, 20);
            this.EditTo.TabIndex = 2;
            this.EditTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EditTo.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditTo.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToOrderColumns = true;
            this.Grid.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
            this.Grid.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.Location = new System.Drawing.Point(0, 0);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersWidth = 21;
            this.Grid.RowTemplate.Height = 21;
            this.Grid.Size = new System.Drawing.Size(746, 47);
            this.Grid.TabIndex = 0;
            // 
            // PdfPull
            // 
            this.PdfPull.AutoScroll = true;
            this.PdfPull.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PdfPull.DefaultEllipseAnnotationBorderWidth = 1D;
            this.PdfPull.DefaultInkAnnotationWidth = 1D;
            this.PdfPull.DefaultRectangleAnnotationBorderWidth = 1D;
            this.PdfPull.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PdfPull.Document = this.PdfDoc;
            this.PdfPull.DownscaleLargeImages = false;
            this.PdfPull.EnableRepeatedKeys = false;
            this.PdfPull.Location = new System.Drawing.Point(0, 0);
            this.PdfPull.Name = "pdfPageView";
            this.PdfPull.PageDisplayLayout = PDFPageDisplayLayout.ContinuousFacing;
            this.PdfPull.PageNumber = 0;
            this.PdfPull.RenderingProgressColor = System.Drawing.Color.Empty;
            this.PdfPull.RequiredFormFieldHighlightColor = System.Drawing.Color.Empty;
            this.PdfPull.ScrollPosition = new System.Drawing.Point(0, 0);
            this.PdfPull.Size = new System.Drawing.Size(746, 47);
            this.PdfPull.SubstituteFonts = null;
            this.PdfPull.TabIndex = 1;
            this.PdfPull.VerticalPageSpacing = 5;
            this.PdfPull.Visible = false;
            this.PdfPull.WorkMode = UserInteractiveWorkMode.Viewer;
            // 
            // PdfDoc
            // 
            this.PdfDoc.Metadata = null;
            this.PdfDoc.PageLayout = default(PDFPageLayout);
            this.PdfDoc.PageMode = PDFPageMode.DocumentOnly;
            this.PdfDoc.SerialNumber = PdfViewerSerial;
            // 
            // MailBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(846, 447);
            this.Controls.Add(this.PnlMain);
            this.Controls.Add(this.tsPnl2);
            this.Controls.Add(this.Header);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "TMailBox";
            this.Text = "MailBox";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.Controls.SetChildIndex(this.Header, 0);
            this.Controls.SetChildIndex(this.tsPnl2, 0);
            this.Controls.SetChildIndex(this.PnlMain, 0);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.Header.ResumeLayout(false);
            this.Header.PerformLayout();
            this.PnlMain.Panel1.ResumeLayout(false);
            this.PnlMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PnlMain)).EndInit();
            this.PnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}

}

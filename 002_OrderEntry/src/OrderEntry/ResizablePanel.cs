/*
 * A TransactionPanel whose body frame holds a top panel, a splitter and a content panel that fills
 * the remaining space. WritePos saves the panel's left, top, width, height and split position as
 * one comma-separated string under the form and panel name. ReadPos restores those values, or
 * centres the panel at its designed size when nothing is saved or the saved position would fall
 * off the parent. The first paint moves the frame under Header.
 */
namespace OrderEntry
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using global::AlneNix;

    public class ResizablePanel : TransactionPanel
    {
        private IContainer components;
        private Panel pnlFrame3;
        public Splitter splitter;
        public Panel topPanel;
        public Panel contentPanel;
        private readonly AppUtilities UL = AppStartup.Ui;
        /// <summary>
        /// Cleared after the first paint, so the frame is placed under Header only once.
        /// </summary>
        private bool firstPaint = true;

        // Modes handed to Switch(int). The one caller closes a visible panel and leaves the
        // toolbar where it is; Switch(int) hides the panel on -1.
        public enum EVisible
        {
            NoChangeToolbarY = -1,
        }

        public ResizablePanel()
        {
            this.InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (this.firstPaint)
            {
                this.pnlFrame3.Top = Header.Bottom;
            }
            this.firstPaint = false;
            base.OnPaint(pe);
        }

        public override void WritePos()
        {
            if (TextExtensions.isNotNull(this.Name))
            {
                string frmNm = base.FindForm().Name;
                // For example, "120,80,354,200,64". ReadPos reads the fields back in this order,
                // and the header text is saved alongside.
                string str3 = ((this.Left.ToString() + "," + this.Top.ToString()) + "," + this.Width.ToString()) + "," + this.Height.ToString() + "," + this.splitter.SplitPosition.ToString();
                AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID, frmNm, this.Name, "NONE", base._HeaderText, 0, 0M, str3, AppGlobals.AttribType.prv);
            }
        }

        public override void ReadPos()
        {
            // The designed size is captured before anything is restored, so both fallback paths
            // can return to it.
            base.OriginalHeight = base.Height;
            base.OriginalWidth = base.Width;
            this.SetBtns();
            if (!base.DesignMode && TextExtensions.isNotNull(this.Name))
            {
                string frmNm = base.FindForm().Name;
                Form form = base.FindForm();
                int width = base.Parent.Width;
                int height = base.Parent.Height;
                TContRc rc = AppStartup.ClientDb.GetRc(frmNm, this.Name, "NONE", AppGlobals.AttribType.prv);
                if (TextExtensions.isNull(rc.TextVal))
                {
                    // With no saved record, the panel keeps its designed size, is centred
                    // horizontally on the form and sits 80 pixels from the top.
                    base.Height = base.OriginalHeight;
                    base.Width = base.OriginalWidth;
                    base.Left = (form.Width - base.Width) / 2;
                    base.Top = 80;
                }
                else
                {
                    int num3;
                    base._HeaderText = rc.StrVal;
                    // Each CutInt takes the next comma field. A zero field leaves that property
                    // unchanged, so a saved left or top of 0 is not applied.
                    if ((num3 = this.UL.CutInt(ref rc.TextVal)) != 0)
                    {
                        base.Left = num3;
                    }
                    if ((num3 = this.UL.CutInt(ref rc.TextVal)) != 0)
                    {
                        base.Top = num3;
                    }
                    if ((num3 = this.UL.CutInt(ref rc.TextVal)) != 0)
                    {
                        base.Width = num3;
                    }
                    if ((num3 = this.UL.CutInt(ref rc.TextVal)) != 0)
                    {
                        base.Height = num3;
                    }
                    if ((num3 = this.UL.CutInt(ref rc.TextVal)) != 0)
                    {
                        this.splitter.SplitPosition = num3;
                        // The top-docked panel is resized along with the splitter, so the content
                        // panel starts at the restored split.
                        this.topPanel.Height = num3;
                    }
                    // If the restored left is within 40 pixels of the parent's right edge, or the
                    // top is within 35 of its bottom, the panel is recentred and its width reset,
                    // while the height stays as restored. For example, with parent width 800 and
                    // Left 770, 810 ≥ 800, so the panel is recentred.
                    if (((base.Left + 40) >= width) || ((base.Top + 0x23) >= height))
                    {
                        base.Left = (form.Width - base.Width) / 2;
                        base.Top = 80;
                        base.Width = base.OriginalWidth;
                    }
                    this.SetTabIndex();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlFrame3 = new Panel();
            this.splitter = new Splitter();
            this.topPanel = new Panel();
            this.contentPanel = new Panel();
            this.pnlFrame3.SuspendLayout();
            base.SuspendLayout();
            this.pnlFrame3.Controls.Add(this.contentPanel);
            this.pnlFrame3.Controls.Add(this.splitter);
            this.pnlFrame3.Controls.Add(this.topPanel);
            this.pnlFrame3.Dock = DockStyle.Bottom;
            this.pnlFrame3.Location = new Point(0, 0x26);
            this.pnlFrame3.Name = "pnlBase";
            this.pnlFrame3.Size = new Size(0x162, 0xa2);
            this.pnlFrame3.TabIndex = 0;
            this.splitter.Dock = DockStyle.Top;
            this.splitter.Location = new Point(0, 0x40);
            this.splitter.Name = "splttr";
            this.splitter.Size = new Size(0x162, 3);
            this.splitter.TabIndex = 1;
            this.splitter.TabStop = false;
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Location = new Point(0, 0);
            this.topPanel.Name = "pnl1";
            this.topPanel.Size = new Size(0x162, 0x40);
            this.topPanel.TabIndex = 0;
            this.contentPanel.BackColor = SystemColors.Control;
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Location = new Point(0, 0x43);
            this.contentPanel.Name = "pnl2";
            this.contentPanel.Size = new Size(0x162, 0x5f);
            this.contentPanel.TabIndex = 2;
            base.Controls.Add(this.pnlFrame3);
            base.Name = "TdPnlW";
            base.Size = new Size(0x162, 200);
            this.pnlFrame3.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}

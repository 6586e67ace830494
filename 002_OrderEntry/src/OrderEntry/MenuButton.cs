/*
 * A collapsible menu entry: a checkbox styled as a button. When checked, it builds a column of
 * FlatButton children for the permitted menu functions under its FuncItem; when unchecked, it
 * removes them and shrinks back. Load must run before the first check, because it captures the
 * main form, function catalog and form manager that building and sorting use. StartMakeBtnsAll
 * resets the vertical cursor, then MakeBtnsAll walks the function tree recursively and hands each
 * allowed item to subMakeOnOff, which stacks a button and grows the control. After each toggle the
 * hosting tab's menu buttons are re-sorted.
 */
namespace OrderEntry {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Linq;


    using AlneNix;

    public class MenuButton: UserControl {

        private MainForm6 mainForm;


        private AlneNix.FunctionCatalog functions;


        private AlneNix.AppUtilities utilities;


        private FormManager formManager;


        private FuncItem func;


        private bool forSet;


        private AlneNix.AppGlobals.AttribType access;

        /// <summary>
        /// Y position for the next child button. It starts below the header at ButtonHeight times
        /// the font ratio and grows by each child's height.
        /// </summary>
        private int nextTop;

        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.CheckBox Btn;
        public System.Windows.Forms.PictureBox PictureDraw;

        public MenuButton() {
            this.InitializeComponent();
            // Starts collapsed to the header button's height.
            this.Height = this.Btn.Height;
        }

        private void UserControl_Load(object sender, EventArgs e) {
            if (this.DesignMode) {
                return;
            }

            // Load expects the host form to be a MainForm6; the cast throws on any other form.
            mainForm = (MainForm6)this.FindForm();
            functions = mainForm.Commands;
            utilities = AlneNix.AppStartup.Ui;
            this.formManager = SharedState.Vocabulary;
            // When RegistryKigen has a value, the header gets a white background instead of the
            // menu color; the font color is the same either way.
            if (AlneNix.TextExtensions.isNotNull(AlneNix.AppGlobals.RegistryKigen)) {
                this.Btn.BackColor = Color.White;
                this.Btn.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
            } else {
                this.Btn.BackColor = AlneNix.AppGlobals.MenuBtnColor;
                this.Btn.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
            }
        }

        public string _Text {
            get {
                return this.Btn.Text;
            }
            set {
                this.Btn.Text = value;
            }
        }

        public FuncItem _Func {
            get { return func; }
            set { func = value; }
        }

        public bool _ForSet {
            get { return forSet; }
            set { forSet = value; }
        }

        public System.Drawing.Image _Image
        {
            get { return this.PictureDraw.Image; }
            set { this.PictureDraw.Image = value; }
        }

        public AlneNix.AppGlobals.AttribType Access {    // 役割属性
            get { return access; }
            set { access = value; }
        }

        /// <summary>
        /// Sets each FlatButton's width to w minus twice its left offset; with w = 170 and Left =
        /// 2, that gives 166.
        /// </summary>
        public void SetSizeChildLabel(int w) {
            foreach (Control itm in this.Controls) {
                if (itm is FlatButton) {
                    itm.Width = w - itm.Left * 2;
                }
            }
        }

        /// <summary>
        /// Skips functions the session has no permission for, and children of the log-maintenance
        /// function unless the NaibuTou option is on. The child's height is scaled by
        /// FontSizeRatioSys and truncated: 23 at a ratio of 1.25 becomes 28.
        /// </summary>
        private void subMakeOnOff(AlneNix.FuncItem fc, AlneNix.AppGlobals.AttribType Atr, AlneNix.TKengen kg) {
            if (AlneNix.AppStartup.Sessions.MyKengen(fc) == AlneNix.TKengen.None) {
                // 権限が無い場合
                return;
            }
            if ((object)fc.ParentFunc == (object)AlneNix.AppStartup.FileLib.fcMentLog && AlneNix.AppStartup.Opt.NaibuTou == false) {
                return;
            }
            FlatButton obj = new FlatButton();   // 新規オブジェクト
            obj._Func = fc;
            obj.Text = fc.Text;
            obj.Height = (int)(obj.Height * AlneNix.AppGlobals.FontSizeRatioSys);
            this.Controls.Add(obj);
            obj.Left = 2;
            obj.Top = nextTop;
            // The control grows to the new child's bottom so every stacked button stays visible.
            this.Height = obj.Bottom;
            obj.Width = this.Width - 4;
            obj.Click += new System.EventHandler(subChildClick);
            obj.ForeColor = AlneNix.AppGlobals.ChildFontColor;
            obj.BackColor = AlneNix.AppGlobals.ChildBtnColor;
            obj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            obj.Attribute = Atr;
            obj.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);

            nextTop = nextTop + obj.Height;

            // While ShuuchuuReading is set or the main reading form's timer runs, most children
            // get the highlight color. The two message-named items, and the send item while
            // ETeikForm is visible, keep the normal color.
            if (AlneNix.AppGlobals.ShuuchuuReading || (AlneNix.TextExtensions.isNotNull(TranReadForm.MainForm) && TranReadForm.MainForm.TimerTeik.Enabled)) {
                if (obj.Text != AlneNix.MessageTranslator.TransMsg(43993)    // 試験実施
                    && obj.Text != AlneNix.MessageTranslator.TransMsg(3945)) {  // 結果確認

                    if (!(obj.Text == AlneNix.MessageTranslator.TransMsg(28350) // 受講者に送信
                           && AlneNix.TextExtensions.isNotNull(ETeikForm.Current) && ETeikForm.Current.Visible)) {
                        obj.ForeColor = AlneNix.AppGlobals.ShuuchuuReadingBtnColor;
                    }
                }
            }

            // subChildClick ignores clicks on buttons with MikanBtnColor, so this coloring also
            // makes unfinished functions unclickable.
            if (!AlneNix.AppStartup.Network.CheckMode && !AlneNix.AppStartup.Network.DevelopMode) {  // プログラム開発合宿中は未完機能も色が変わらない
                if (mainForm.MikanFuncList.Contains(fc)) {
                    obj.ForeColor = AlneNix.AppGlobals.MikanBtnColor;
                }
            }
        }

        /// <summary>
        /// Clicks on children colored MikanBtnColor are dropped; all others go to
        /// mainForm.btn_Click.
        /// </summary>
        private void subChildClick(object sender, System.EventArgs e) {
            if (sender is FlatButton && ((FlatButton)sender).ForeColor == AlneNix.AppGlobals.MikanBtnColor) {
                return;
            }
            mainForm.btn_Click(sender, e);
        }

        /// <summary>
        /// A menu item is added only if the session has some permission for it, it passes the
        /// attribute filter when _ForSet is on, it is one of the two ETran functions when
        /// TranIntfSenyou is set, and, on BtnEGym or BtnAllLevel, it is not the system, database or
        /// user function. Non-menu nodes are not shown but are recursed into, so nested menu items
        /// appear in one flat list under this button.
        /// </summary>
        public void MakeBtnsAll(FuncItem pf) {
            foreach (FuncItem I in pf.ChildFuncs) {
                if (I.IsMenuItem) {
                    AlneNix.TKengen kg = AlneNix.AppStartup.Sessions.MyKengen(I);
                    if (((kg != AlneNix.TKengen.None)
                        && (_ForSet == false || functions.HyoujiFuncByAtr(I, Access))
                        && (AlneNix.AppGlobals.TranIntfSenyou == false
                            || AlneNix.TextExtensions.NotIn(I, functions.fcETranRead, functions.fcETranWrite) == false)
                        && (AlneNix.TextExtensions.In(this, mainForm.BtnEGym, mainForm.BtnAllLevel) == false
                            || AlneNix.TextExtensions.In(I, functions.fcS_Sys, functions.fcDatabase, functions.fcS_User) == false))) {
                        subMakeOnOff(I, Access, kg);
                    }
                } else {

                    MakeBtnsAll(I);
                }
            }
            // For public access at the root, fcMsgSWFukkatu is appended last, with the prv
            // attribute.
            if (Access == AlneNix.AppGlobals.AttribType.pub && (object)pf == (object)functions.fcRoot) {
                this.subMakeOnOff(functions.fcMsgSWFukkatu, AlneNix.AppGlobals.AttribType.prv, AlneNix.TKengen.ReadWrite2);
            }
        }

        /// <summary>
        /// A null fc builds nothing. Errors are shown rather than thrown, and buttons added before
        /// the failure remain.
        /// </summary>
        public void StartMakeBtnsAll(FuncItem fc) {
            this.nextTop = System.Convert.ToInt32(AlneNix.AppStartup.Network.ButtonHeight * AlneNix.AppGlobals.FontSizeRatioSys);
            try {
                if (fc != null) {
                    MakeBtnsAll(fc);
                }
            } catch (Exception ex) {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(29079), ex, 0);
            }
        }

        /// <summary>
        /// Children are built only while the header is the sole control, so checking again does not
        /// duplicate them. If nothing was built, it unchecks itself, which re-enters this handler
        /// on the uncheck path, resets and sorts; the return then skips a second sort.
        /// </summary>
        private void cbxBtnCheckedChanged(object sender, System.EventArgs e) {
            if (Btn.Checked) {
                if (this.Controls.Count <= 1) {
                    StartMakeBtnsAll(_Func);
                }

                if (this.Controls.Count > 1) {
                    Btn.ForeColor = AlneNix.AppGlobals.MenuBtnOpendFontColor;
                    this.BringToFront();
                } else {
                    Btn.Checked = false;
                    return;
                }
            } else {
                for (int I = 0; I < this.Controls.Count; I++) {
                    if (this.Controls[I] is FlatButton) {
                        Control removed = this.Controls[I];
                        this.Controls.RemoveAt(I);
                        removed.Dispose();
                        I = I - 1;
                    }
                }
                // Resets to the unscaled ButtonHeight, although building starts its cursor at the
                // scaled height.
                this.Height = AlneNix.AppStartup.Network.ButtonHeight;
                Btn.ForeColor = AlneNix.AppGlobals.MenuBtnFontColor;
            }
            // Btn.Parent is this control, so its parent is the container. Only the main or
            // environment tab is re-sorted; other hosts are left alone.
            if (Btn.Parent.Parent == mainForm.tabMain) {
                this.formManager.SortMenuBtn(mainForm.tabMain, 0, true);
            } else {
                if (Btn.Parent.Parent == mainForm.tabEnv) {
                    this.formManager.SortMenuBtn(mainForm.tabEnv, 0, true);
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.Btn = new System.Windows.Forms.CheckBox();
            this.PictureDraw = new System.Windows.Forms.PictureBox();
            this.Btn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureDraw)).BeginInit();
            this.SuspendLayout();


            // Btn
            // 
            this.Btn.Appearance = System.Windows.Forms.Appearance.Button;
            this.Btn.BackColor = System.Drawing.SystemColors.Control;
            this.Btn.Controls.Add(this.PictureDraw);
            this.Btn.Dock = System.Windows.Forms.DockStyle.Top;
            this.Btn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Btn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn.Location = new System.Drawing.Point(0, 0);
            this.Btn.Name = "Btn";
            this.Btn.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.Btn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn.Size = new System.Drawing.Size(170, 23);
            this.Btn.TabIndex = 2;
            this.Btn.Text = "Button";
            this.Btn.UseVisualStyleBackColor = false;
            this.Btn.CheckedChanged += new System.EventHandler(this.cbxBtnCheckedChanged);
            // 
            // PictureDraw
            // 
            this.PictureDraw.BackColor = System.Drawing.Color.Transparent;
            this.PictureDraw.Location = new System.Drawing.Point(5, 3);
            this.PictureDraw.Name = "PictureDraw";
            this.PictureDraw.Size = new System.Drawing.Size(16, 16);
            this.PictureDraw.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureDraw.TabIndex = 3;
            this.PictureDraw.TabStop = false;


            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.Btn);
            this.Name = "TMenuButton";
            this.Size = new System.Drawing.Size(170, 62);
            this.Load += new System.EventHandler(this.UserControl_Load);
            this.Btn.ResumeLayout(false);
            this.Btn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureDraw)).EndInit();
            this.ResumeLayout(false);
        }

    }
} // End of OrderEntry_MenuButton

/*
 * Declares six nearly identical data-entry screens, each a DataEntryForm subclass paired with an
 * empty SharedServices subclass that serves as its library. Construction follows a fixed order:
 * the base constructor builds the inherited controls, InitializeComponent reorders them and sets
 * the size and caption, the FrmCnt flags leave only the main detail area on, and the library
 * object is created and stored in both FrmLib and the inherited Lib. Each_Load is an empty hook,
 * and Dispose releases the designer container before the base form. The forms differ only in their
 * class names and their Name/Text string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Resources;
using System.ServiceModel;
using System.ServiceProcess;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;
using System.IO.Compression;
using System.DirectoryServices;
using System.ServiceModel.Security;

namespace OrderEntry
{
    /// <summary>
    /// This screen's name and caption are QLBai. It adds no controls of its own and only rearranges
    /// the ones inherited from DataEntryForm.
    /// </summary>
    public class QlBaiForm : DataEntryForm
    {

        /// <summary>
        /// Because this field is static, it is a single slot shared by every QlBaiForm instance
        /// rather than a value stored per window.
        /// </summary>
        public static QlBaiForm Current;
        /// <summary>
        /// Holds the same object that is placed in the inherited Lib, typed as QlBaiFormLibrary so
        /// code in this class can use it without a cast.
        /// </summary>
        public QlBaiFormLibrary FrmLib;
        /// <summary>
        /// Dispose skips this container while it is null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The base constructor runs before this body, so the inherited panels that
        /// InitializeComponent touches already exist when it is called.
        /// </summary>
        public QlBaiForm():base()
        {
            //------------------
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //------------------
            FrmCnt.UseMainMei = true;
            // UseMainMei is the only flag set to true. These lines switch off each of the other
            // optional areas that the flags name.
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            //------Lib関連
            FrmLib = new QlBaiFormLibrary();
            // Lib is the inherited field, so base-class code that reads Lib sees this library.
            // After construction, FrmLib and Lib refer to the same object.
            Lib = FrmLib;

        }

        ///<summary>
        ///Load後の各データオブジェクト設定
        ///</summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

  
        }

        // Form は dispose をオーバーライドしてコンポーネント一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form whose designer created no container. base.Dispose still
            // runs on both paths, so the inherited controls are released either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Layout is suspended on every panel touched here so the reordering triggers no
        /// intermediate layout passes, and the same panels are resumed at the end. Each
        /// SetChildIndex(control, 0) moves a control to the front, so within one parent the last
        /// call ends on top: DPnlSort ends frontmost on the form, and LabelTrans0 ends frontmost in
        /// DPnlTrans. WinForms docks controls from the back of the z-order toward the front, so
        /// changing this call order changes which docked panel claims edge space first.
        /// </summary>
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // QlBaiForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLBai";
            this.Text = "QLBai";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Exposes the form's Type through a static field so it can be read without creating an
        /// instance.
        /// </summary>
        public static System.Type FormType = typeof(QlBaiForm);
    }

    /// <summary>
    /// Adds nothing to SharedServices. It exists as the distinct library type that QlBaiForm
    /// creates and assigns to Lib.
    /// </summary>
    public class QlBaiFormLibrary : SharedServices
    {
        public QlBaiFormLibrary():base()
        {
        }
    }
 
    /// <summary>
    /// Uses the same construction, layout and disposal as QlBaiForm. Only the class names and the
    /// QLBnk name and caption differ.
    /// </summary>
    public class QlBnkForm : DataEntryForm
    {

        public static QlBnkForm Current;
        public QlBnkFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;

        public QlBnkForm():base()
        {
            //------------------
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //------------------
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            //------Lib関連
            FrmLib = new QlBnkFormLibrary();
            // As in the other forms, FrmLib and the inherited Lib end up pointing to the same
            // QlBnkFormLibrary.
            Lib = FrmLib;

        }

        ///<summary>
        ///Load後の各データオブジェクト設定
        ///</summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

  
        }

        // Form は dispose をオーバーライドしてコンポーネント一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Uses the same suspend, reorder and resume sequence as QlBaiForm, so DPnlSort again ends
        /// frontmost on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // QlBnkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLBnk";
            this.Text = "QLBnk";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static System.Type FormType = typeof(QlBnkForm);
    }

    public class QlBnkFormLibrary : SharedServices
    {
        public QlBnkFormLibrary():base()
        {
        }
    }
 
    /// <summary>
    /// Follows the QlBaiForm pattern, with QLCal as the name and caption.
    /// </summary>
    public class QlCalForm : DataEntryForm
    {

        public static QlCalForm Current;
        public QlCalFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;

        public QlCalForm():base()
        {
            //------------------
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //------------------
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            //------Lib関連
            FrmLib = new QlCalFormLibrary();
            // The library is assigned after InitializeComponent and the FrmCnt flags, so it is the
            // last step of construction.
            Lib = FrmLib;

        }

        ///<summary>
        ///Load後の各データオブジェクト設定
        ///</summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

  
        }

        // Form は dispose をオーバーライドしてコンポーネント一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // QlCalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLCal";
            this.Text = "QLCal";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Static Type handle for QlCalForm, readable without an instance.
        /// </summary>
        public static System.Type FormType = typeof(QlCalForm);
    }

    public class QlCalFormLibrary : SharedServices
    {
        public QlCalFormLibrary():base()
        {
        }
    }
 
    /// <summary>
    /// Follows the QlBaiForm pattern, with QLChg as the name and caption.
    /// </summary>
    public class QlChgForm : DataEntryForm
    {

        public static QlChgForm Current;
        public QlChgFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;

        public QlChgForm():base()
        {
            //------------------
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //------------------
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            //------Lib関連
            FrmLib = new QlChgFormLibrary();
            Lib = FrmLib;

        }

        ///<summary>
        ///Load後の各データオブジェクト設定
        ///</summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

  
        }

        // Form は dispose をオーバーライドしてコンポーネント一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only when it exists, then always hands off to the
            // base form's Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // QlChgForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLChg";
            this.Text = "QLChg";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Static Type handle for QlChgForm, readable without an instance.
        /// </summary>
        public static System.Type FormType = typeof(QlChgForm);
    }

    public class QlChgFormLibrary : SharedServices
    {
        public QlChgFormLibrary():base()
        {
        }
    }
 
    /// <summary>
    /// Follows the QlBaiForm pattern, with QLCst as the name and caption.
    /// </summary>
    public class QlCstForm : DataEntryForm
    {

        public static QlCstForm Current;
        public QlCstFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;

        public QlCstForm():base()
        {
            //------------------
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //------------------
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            //------Lib関連
            FrmLib = new QlCstFormLibrary();
            Lib = FrmLib;

        }

        ///<summary>
        ///Load後の各データオブジェクト設定
        ///</summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

  
        }

        // Form は dispose をオーバーライドしてコンポーネント一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The calls here match the other forms' z-order steps, so both panel stacking and docking
        /// priority are the same as on those screens.
        /// </summary>
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // QlCstForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLCst";
            this.Text = "QLCst";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static System.Type FormType = typeof(QlCstForm);
    }

    /// <summary>
    /// Empty SharedServices subclass whose only role is to be the type that QlCstForm stores in
    /// FrmLib and Lib.
    /// </summary>
    public class QlCstFormLibrary : SharedServices
    {
        public QlCstFormLibrary():base()
        {
        }
    }
 
    /// <summary>
    /// Follows the QlBaiForm pattern, with QLCur as the name and caption.
    /// </summary>
    public class QlCurForm : DataEntryForm
    {

        /// <summary>
        /// Static, so one reference is shared across all QlCurForm windows.
        /// </summary>
        public static QlCurForm Current;
        public QlCurFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;

        public QlCurForm():base()
        {
            //------------------
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //------------------
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            //------Lib関連
            FrmLib = new QlCurFormLibrary();
            Lib = FrmLib;

        }

        ///<summary>
        ///Load後の各データオブジェクト設定
        ///</summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

  
        }

        // Form は dispose をオーバーライドしてコンポーネント一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // QlCurForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLCur";
            this.Text = "QLCur";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Static Type handle for QlCurForm, readable without an instance.
        /// </summary>
        public static System.Type FormType = typeof(QlCurForm);
    }

    public class QlCurFormLibrary : SharedServices
    {
        public QlCurFormLibrary():base()
        {
        }
    }
 
    /// <summary>
    /// Follows the QlBaiForm pattern, with QLDiv as the name and caption.
    /// </summary>
    public class QlDivForm : DataEntryForm
    {

        public static QlDivForm Current;
        public QlDivFormLibrary FrmLib;
        private System.ComponentModel.IContainer components;

        public QlDivForm():base()
        {
            //------------------
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            //------------------
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            //------Lib関連
            FrmLib = new QlDivFormLibrary();
            // As with each form here, Lib and FrmLib hold the one QlDivFormLibrary created in this
            // constructor.
            Lib = FrmLib;

        }

        ///<summary>
        ///Load後の各データオブジェクト設定
        ///</summary>
        public override void Each_Load(System.Object sender, System.EventArgs e)
        {

  
        }

        // Form は dispose をオーバーライドしてコンポーネント一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Resumes and performs layout only after every SetChildIndex call, so the final z-order is
        /// applied in a single pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.DPanelSQL.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.SplitBase.SuspendLayout();
            this.DPnlSort.SuspendLayout();
            this.plSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // QlDivForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Name = "QLDiv";
            this.Text = "QLDiv";
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static System.Type FormType = typeof(QlDivForm);
    }

    /// <summary>
    /// Adds no members. Its constructor only runs the SharedServices constructor.
    /// </summary>
    public class QlDivFormLibrary : SharedServices
    {
        public QlDivFormLibrary():base()
        {
        }
    }
}

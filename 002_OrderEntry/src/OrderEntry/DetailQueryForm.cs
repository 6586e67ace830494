/*
 * Sets up a query screen on DataEntryForm that shows only the main list. The constructor switches
 * off every other FrmCnt layout part, builds the designer controls, then attaches an empty
 * DetailQueryFormLib as Lib.
 */
using System;

namespace OrderEntry
{
    public partial class DetailQueryForm : DataEntryForm
    {
        public static DetailQueryForm Instance;
        public DetailQueryFormLib FrmLib;
        public DetailQueryForm()
        {
            // The FrmCnt flags are set before InitializeComponent runs, so they are already in
            // place while the controls are built.
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            this.InitializeComponent();

            FrmLib = new DetailQueryFormLib();
            this.Lib = FrmLib;
        }

        /// <summary>
        /// This override is empty and does not call base.Each_Load, so nothing from the base load
        /// step runs for this form.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
        }
    }

    public class DetailQueryFormLib : SharedServices
    {
        #region FrmProc
        #region 初期化 & Formの情報取得
        public DetailQueryFormLib()
        {
        }
        #endregion

        #endregion

    }
}

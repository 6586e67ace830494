/*
 * Builds a query screen on DataEntryForm that shows only the main list. All other FrmCnt layout
 * parts are turned off before InitializeComponent, and an empty MasterQueryFormLib becomes the
 * form's Lib.
 */
using System;

namespace OrderEntry
{
    public partial class MasterQueryForm : DataEntryForm
    {
        public static MasterQueryForm Instance;
        public MasterQueryFormLib FrmLib;

        public MasterQueryForm()
        {
            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;

            InitializeComponent();

            // FrmLib and Lib refer to the same instance, so FrmLib keeps typed access.
            FrmLib = new MasterQueryFormLib();
            this.Lib = FrmLib;
        }

        /// <summary>
        /// This override is empty and never calls the base Each_Load.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {
        }
    }

    public class MasterQueryFormLib : SharedServices
    {
        #region FrmProc
        #region 初期化 & Formの情報取得
        public MasterQueryFormLib()
        {
        }
        #endregion

        #endregion

    }
}

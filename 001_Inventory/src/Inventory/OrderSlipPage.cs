/*
 * Static fields here hold values shared by every OrderSlipPage instance, and CanMoveDetail
 * combines three checks on the page's detail data.
 */
using System;
using System.Windows.Forms;
using AlneNix;

using System.Data.OleDb;
using WeifenLuo.WinFormsUI.Docking;


namespace Inventory
{
    public partial class OrderSlipPage : TemplatePage
    {
        /// <summary>
        /// The new modifier hides the base class's ThisType, so OrderSlipPage.ThisType yields this
        /// class.
        /// </summary>
        public static new System.Type ThisType = typeof(OrderSlipPage);



        public static bool DoBatch = false;


        public static string ssSetPriceDType = string.Empty;


        public static string SActFields = "";
        public static string SActTitles = "";
        public static string SActCol = "";
        public static int SActFCount = 0;


        public static bool ChofukuByCancelFlg = false;


        public static int SyouninPanelAPIndex = 0;
        public static string OldPOrder = "";
        public static int OldEda     = 0;


        /// <summary>
        /// The &amp;&amp; chain short-circuits, so an empty table skips the Code and panel checks.
        /// </summary>
        private bool CanMoveDetail()
        {
            return 0 != SubData.Table.Rows.Count &&
                   TextExtensions.isNotNull(SubData.Code) &&
                   PnlNaviMeisaiIsVisible(10);
        }
    }



    /// <summary>
    /// Adds no members, so it behaves as SharedServices.
    /// </summary>
    public class OrderPageDefaults : SharedServices
    {
    }



}

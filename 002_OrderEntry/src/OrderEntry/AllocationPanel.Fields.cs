/*
 * Keeps static state shared by every AllocationPanel, a check for whether detail rows can be
 * shown, and a nested helper that adds a volume to a slip row and records that an update ran.
 * Static fields belong to the class, so a change made through one panel is seen by all of them.
 * OrderDetailPanelHost's constructor only calls its base constructor.
 */
using System ;

using AlneNix ;

namespace OrderEntry
{
    public partial class AllocationPanel : DataEntryForm
    {
        public static  System.Type  PanelType = typeof(AllocationPanel) ;

        public static  bool   BatchMode                        = false ;
        public static  string ssSetPriceDType                  = "" ;

        public static  string SActFields = "", SActTitles = "", SActCol = "" ;
        public static  int    SActFCount = 0 ;

        public static  bool   ChofukuByCancelFlg               = false ;

        public static  int    SyouninPanelAPIndex              = 0 ;
        public static  string OldPOrder                        = "" ;
        public static  int    OldEda                           = 0 ;

        // Codes used as ints: 手配登録 is order-number kind 9 (added orders) of GetSetLastOrder,
        // 木取レイアウト the detail-panel height 10 that PnlNaviMeisaiIsVisible is given elsewhere.
        enum TSLK { 手配登録 = 9, 木取レイアウト = 10 }

        /// <summary>
        /// Short-circuits in order: the Code check and the panel call run only when the table has
        /// rows.
        /// </summary>
        bool HasDetailRows() {
            return
                SubData.Table.Rows.Count != 0 &&
                TextExtensions.isNotNull(SubData.Code) &&
                PnlNaviMeisaiIsVisible(10) ;
        }

        private sealed class HikiateContext
        {
            public AllocationPanel Owner ;
            public TSlipRc         Slip ;
            public bool            Updated ;

            /// <summary>
            /// Adds volume to HVOL on the row matched by the slip's POrder and PEda; Updated is set
            /// once and stays true, telling the caller at least one update ran.
            /// </summary>
            internal void AddVolume( decimal volume )
            {
                Owner.SqlHelper.ExeSQL( "update " + AppStartup.SlipTbl
                    + " set HVOL=HVOL+" + Owner.SqlHelper.KakkoF(volume)
                    + Owner.SqlHelper.SetInputDate(false)
                    + " where " + Owner.SqlHelper.MakePOrderEStr(Slip.POrder, Slip.PEda, "") ) ;
                if ( !Updated )
                    Updated = true ;
            }
        }
    }

    public class OrderDetailPanelHost : SharedServices
    {
        public OrderDetailPanelHost() : base()
        {
        }
    }
}

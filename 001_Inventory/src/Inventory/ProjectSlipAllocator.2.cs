using AlneNix;

namespace Inventory
{
    /// <summary>
    /// The helpers the allocation steps of this screen work through.
    /// </summary>
    public partial class ProjectSlipAllocator : Inventory.TemplatePage
    {
        public InventoryCalculator ConfigLookup = AppGlobals.LL;
        public AppSettings Query = AppGlobals.NN;
        /// <summary>引当の処理</summary>
        public AllocationManager ec = new AllocationManager(AppGlobals.NN);
        /// <summary>伝票の処理</summary>
        public SlipProcessor mps = new SlipProcessor(AppGlobals.NN);
        /// <summary>品目の読込み先</summary>
        public TItemMemoryRc ru;
    }
}

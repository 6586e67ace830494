using AlneNix;

namespace Inventory
{
    /// <summary>
    /// The helpers the candidate steps of this screen work through.
    /// </summary>
    public partial class HikiateCandidateBuilder : TemplatePage
    {
        /// <summary>伝票の処理</summary>
        public SlipProcessor mqc = new SlipProcessor(AppGlobals.NN);
        public ContStore CL = AppGlobals.CL;
    }
}

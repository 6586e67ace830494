using System;
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// Working state that the allocation routines and their callers share across calls, and the
    /// finished-seiban test the screens ask for.
    /// </summary>
    public partial class AllocationManager
    {
        /// <summary>Seiban/branch/job-branch keys whose project rows are to be maintained.</summary>
        public List<TMentRc> MentRcList = new List<TMentRc>();
        /// <summary>Keys left out at the end of a process expansion (filled by SetMentRcJogaiList).</summary>
        public List<TMentRc> MentRcJogaiList = new List<TMentRc>();
        /// <summary>Largest allocated volume seen per maintenance key.</summary>
        public Dictionary<string, decimal> MentRcListMaxHVol = new Dictionary<string, decimal>();
        /// <summary>Volume difference already applied per maintenance key.</summary>
        public Dictionary<string, decimal> MentRcSyorizumiList = new Dictionary<string, decimal>();
        /// <summary>HIDs of allocations split by the last MentSeibAllPOrder.</summary>
        public List<string> BunkatuHIDList = new List<string>();
        private bool isSplitting;
        /// <summary>Set when an expansion asks the caller to run a full allocation afterwards.</summary>
        public bool DoFHikiate;

        /// <summary>True when the seiban and branch has a finish date (FDATE).</summary>
        public bool IsFinshed(string Seiban, int BEda)
        {
            return Database.IsGntSeibanFinished(Seiban, BEda);
        }
    }
}

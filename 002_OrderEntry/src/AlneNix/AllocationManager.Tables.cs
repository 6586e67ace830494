namespace AlneNix
{
	public partial class AllocationManager
	{
		// Record editors that the change counters read through (slip and allocation rows), and the
		// department records kept between calls (requesting department and destination).
		private SlipTable slipQuery = new SlipTable();
		private HikiTable map = new HikiTable();
		private TSectRc BumoSectRecord;
		private TSectRc DesSectRecord;
	}
}

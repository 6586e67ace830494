using AlneNix;

namespace OrderEntry
{
	public partial class AllocationTreeForm : DataEntryForm
	{
		/// <summary>
		/// State of one drop in AllocateDroppedItem: c is the target slip, d the slip made from the
		/// dropped item, f the item memory of the target, e the allocation table and luu the
		/// allocation record last written (its HID is read after a or b). a writes the allocation
		/// for a new slip (with AddFMRPSlip it takes the new slip's HVOL and links to it), b the
		/// plain allocation. Carried over from the Inventory copy of this writer
		/// (HikiateRecordWriter, left out of that build).
		/// </summary>
		private sealed class DropContext
		{
			public THikiRc luu;
			public AllocationTreeForm luv;
			public TSlipRc c;
			public TSlipRc d;
			public HikiTable e;
			public TItemMemoryRc f;

			internal void a(TPrtsMemoryRc parts, TItemMemoryRc item)
			{
				luu.Clear();
				luv.SqlHelper.GetOyak(c.Code);
				luu.OyaCode = c.Code;
				// With AddFMRPSlip, the record takes the new slip's HVol instead of KVol.
				if (luv.SystemSettings.AddFMRPSlip) {
					luu.KVol = d.HVol;
				} else {
					luu.KVol = d.KVol;
				}
				luu.WCode = c.WCode;
				luu.POrder = c.POrder;
				luu.PEda = c.PEda;
				luu.Hand = 0;
				luu.NDate = c.NDate;
				luu.Code = d.Code;
				if (item.DoSeiban == 0 && TextExtensions.In(c.DoSeiban, AppGlobals.fbs_SeibanSet)) {
					luu.Seiban = c.Seiban;
					luu.BEda = c.BEda;
				}
				luu = luv.closeOperations.SetNaiyouHiki(d.Code, d.Bumo, false, false, parts, c, c.Note, "", luu, ref item, false, -1m, -1m, 0);
				// Assigned after SetNaiyouHiki so these values replace whatever that call put in
				// the record.
				if (luv.SystemSettings.AddFMRPSlip) {
					luu.Seiban = c.Seiban;
					luu.BEda = c.BEda;
					luu.iPOrder = d.POrder;
					luu.iEda = d.PEda;
				}
				// The ID is read right before Insert so it reflects the table's current maximum.
				luu.HID = luv.CommonLib.GetMaxID(AppStartup.HikiTbl);
				e.Insert(luu, TDMode.New, true, true, false);
				luv.closeOperations.SetHikiWCode(c, f);
			}

			internal void b(TPrtsMemoryRc parts, TItemMemoryRc item)
			{
				luu.Clear();
				luv.SqlHelper.GetOyak(c.Code);
				luu.OyaCode = c.Code;
				luu.KVol = d.KVol;
				luu.WCode = c.WCode;
				luu.POrder = c.POrder;
				luu.PEda = c.PEda;
				luu.Hand = 0;
				luu.NDate = c.NDate;
				luu.Code = d.Code;
				luu = luv.closeOperations.SetNaiyouHiki(d.Code, d.Bumo, false, false, parts, c, c.Note, "", luu, ref item, false, -1m, -1m, 0);
				luu.HID = luv.CommonLib.GetMaxID(AppStartup.HikiTbl);
				e.Insert(luu, TDMode.New, true, true, false);
				luv.closeOperations.SetHikiWCode(c, f);
			}
		}
	}
}

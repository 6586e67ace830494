/*
 * Keeps one shared set of in-memory record caches and loads, clears and logs them as a group,
 * including the production-order cache, its companion copy, and the section, item, change, parts,
 * customer, work, currency and pack caches. The read methods call each cache's loader in a fixed
 * order and stop at the first one that returns false. A static time offset here is filled in
 * lazily by the base record cache and shared by every cache in the process. It also queries
 * kernel32 GlobalMemoryStatus and ends the process when free virtual address space is low.
 */
using System;
using System.IO;
using System.Xml.Serialization ;
using System.Data.OracleClient;
using System.Runtime.InteropServices;

namespace AlneNix
{
	public class MemoryCache //JmSPNFn用共有領域
	{
		/// <summary>
		/// -1 means not yet computed; the first SetGottenTime or SetAllGottenTime call in
		/// RecordCacheBase sets it from JikanGosa, and every cache then reuses that one value.
		/// </summary>
		static public decimal SakanoboriTime = -1 ;
		public SeikMemory2 SeikMemory = new SeikMemory2(); //製造指図指示書
		/// <summary>
		/// Companion production-order cache, passed into SeikMemory.ReadMemorySeik and always
		/// cleared together with SeikMemory.
		/// </summary>
		public SeikMemory2 OrgSeikMemory = new SeikMemory2();
		public SectMemoryCache SectMemory = new SectMemoryCache(); //部署マスタ
		public ItemMemoryCache ItemMemory = new ItemMemoryCache(); //品目マスタ
		public ChngMemoryCache ChngMemory = new ChngMemoryCache(); //変更指示書
		public PrtsMemoryCache PrtsMemory = new PrtsMemoryCache(); //部品表
		public CustMemoryCache CustMemory = new CustMemoryCache();  //得意先マスタ
		public WorkMemoryCache WorkMemory = new WorkMemoryCache();  //作業依頼
		public CurrencyMemory CurrMemory = new CurrencyMemory();  //通貨マスタ
		public PackMemory2 PackMemory = new PackMemory2();  //梱包マスタ
		/// <summary>
		/// One buffer reused by every CheckAvailMemory call; its dwLength is set once, in the
		/// constructor.
		/// </summary>
		private tagMEMORYSTATUS mbu;
		/// <summary>
		/// Sequential layout keeps the field order the native call expects when the struct is
		/// passed by reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct tagMEMORYSTATUS
		{
			public Int32 dwLength;//構造体のサイズ。Marshal.SizeOfで取得
			public Int32 dwMemoryLoad;//システムの現在使用しているメモリの割合
			public UIntPtr dwTotalPhys;//搭載されている物理メモリ総容量
			public UIntPtr dwAvailPhys;//物理メモリの空容量
			public UIntPtr dwTotalPageFile;//スワップファイルのサイズ
			public UIntPtr dwAvailPageFile;//アプリケーションコミット領域
			public UIntPtr dwTotalVirtual;//仮想アドレス空間の総容量。
			public UIntPtr dwAvailVirtual;//仮想アドレス空間の空容量。
		}
		[DllImport("kernel32.dll")]
		static extern void GlobalMemoryStatus(ref   tagMEMORYSTATUS lpBuffer);

		public MemoryCache()  //コンストラクタ
		{
			mbu = new tagMEMORYSTATUS();
			// The API needs dwLength set to the struct size before each call; two Int32 and six
			// pointer-sized fields give 32 in a 32-bit process and 56 in a 64-bit one.
			mbu.dwLength = Marshal.SizeOf(this.mbu);
		}

		/// <summary>
		/// Clears every cache, whatever its UpDated flag.
		/// </summary>
		public void AllMemoryClose()
		{
			SeikMemory.ClearMemory();
			OrgSeikMemory.ClearMemory();
			ItemMemory.ClearMemory();
			SectMemory.ClearMemory();
			ChngMemory.ClearMemory();
			PrtsMemory.ClearMemory();
			CustMemory.ClearMemory();
			CurrMemory.ClearMemory();
			WorkMemory.ClearMemory();
			PackMemory.ClearMemory();
		}

		public void SeikMemoryClearMemory()
		{
			SeikMemory.ClearMemory();
			OrgSeikMemory.ClearMemory();
		}

		/// <summary>
		/// Clears only caches whose UpDated is 1, which RecordCacheBase sets on any put, add or
		/// delete; the SeikMemory flag alone decides whether both production-order caches are
		/// cleared.
		/// </summary>
		public void RBMemoryDelete()
		{
			if (ItemMemory.UpDated == 1) ItemMemory.ClearMemory();
			if (SectMemory.UpDated == 1) SectMemory.ClearMemory();
			if (SeikMemory.UpDated == 1) SeikMemoryClearMemory();
			if (PrtsMemory.UpDated == 1) PrtsMemory.ClearMemory();
			if (ChngMemory.UpDated == 1) ChngMemory.ClearMemory();
			if (CustMemory.UpDated == 1) CustMemory.ClearMemory();
			if (CurrMemory.UpDated == 1) CurrMemory.ClearMemory();
			if (WorkMemory.UpDated == 1) WorkMemory.ClearMemory();
			if (PackMemory.UpDated == 1) PackMemory.ClearMemory();
		}
		/// <summary>
		/// Loads item, section, production order, parts and change in that order. Customer,
		/// currency, work and pack load only when DoRead is false.
		/// </summary>
		public bool AllMemoryRead(bool DoRead = false, bool FromFmrp = false)  //品目マスタ部品表部署マスタ製造指図指示書
		{
			if (ItemMemory.ReadMemoryItem(DoRead, "", FromFmrp) == false) return false;
			if (SectMemory.ReadMemorySect(DoRead) == false) return false;
			// The last argument is true only when FromFmrp and Network.DoFlat are both true.
			if (SeikMemory.ReadMemorySeik(this.OrgSeikMemory, DoRead, FromFmrp && AppStartup.Network.DoFlat) == false) return false;
			if (PrtsMemory.ReadMemoryPrts(DoRead, FromFmrp) == false) return false;
			if (ChngMemory.ReadMemoryChng(DoRead) == false) return false;
			if (DoRead == false)
			{
				if (CustMemory.ReadMemoryCust() == false) return false;
				if (CurrMemory.ReadMemoryCurr() == false) return false;
				if (WorkMemory.ReadMemoryWork() == false) return false;
				if (PackMemory.ReadMemoryPack() == false) return false;
			}
			// Cancellation is checked only after all loads, so a cancel returns false while the
			// caches stay filled.
			if (AppStartup.CounterForMemoryLib.Canceled == true) return false;
			AppStartup.Err.Return();
			return true;
		}

		public void WriteAllMemoryLog()
		{
			string logdir;
			// The log folder is a translated folder name under the current working directory.
			logdir = Environment.CurrentDirectory +"\\"+ MessageTranslator.TransMsg(39049) +"\\" ;

			// Nothing is written unless the user confirms the dialog; the folder is created first
			// if missing.
			if (AppStartup.Ui.MsgDlg(MessageTranslator.TransMsg(39758) +"\r\n"+ logdir) == true)
			{
				if (Directory.Exists(logdir) == false)
				{
					Directory.CreateDirectory(logdir);
				}
				ItemMemory.WriteMemoryLog();
				SectMemory.WriteMemoryLog();
				SeikMemory.WriteMemoryLog0();
				PrtsMemory.WriteMemoryLog();
				ChngMemory.WriteMemoryLog();
				CustMemory.WriteMemoryLog();
				CurrMemory.WriteMemoryLog();
				WorkMemory.WriteMemoryLog();
				PackMemory.WriteMemoryLog();
			}
		}

		/// <summary>
		/// Parts, item and section each load only when DoRead is set, or that cache was already
		/// gotten, or the network setting asks for it. The production-order and change caches are
		/// not read here.
		/// </summary>
		public bool AllMemoryReadSeib(bool DoRead = false)  //品目マスタ部品表部署マスタ製造指図指示書
		{
			if (DoRead || AppGlobals.GottenMemoryPrts || AppStartup.Network.UseMemorySeiban_Prts) if (PrtsMemory.ReadMemoryPrts(DoRead) == false) return false;
			if (DoRead || AppGlobals.GottenMemoryItem || AppStartup.Network.UseMemorySeiban_Item) if (ItemMemory.ReadMemoryItem(DoRead) == false) return false;
			if (DoRead || AppGlobals.GottenMemorySect || AppStartup.Network.UseMemorySeiban_Sect) if (SectMemory.ReadMemorySect(DoRead) == false) return false;
			if (DoRead == false)
			{
				if (CustMemory.ReadMemoryCust() == false) return false;
				if (CurrMemory.ReadMemoryCurr() == false) return false;
				if (WorkMemory.ReadMemoryWork() == false) return false;
				if (PackMemory.ReadMemoryPack() == false) return false;
			}
			if (AppStartup.CounterForMemoryLib.Canceled == true) return false;
			AppStartup.Err.Return();
			return true;
		}
		/// <summary>
		/// Ends the process with exit code 999 when free virtual address space is under the
		/// threshold.
		/// </summary>
		public void CheckAvailMemory()
		{
			GlobalMemoryStatus(ref mbu);
			// GlobalMemoryStatus fills pointer-sized unsigned fields; the threshold compares raw
			// bytes, roughly 350 MB.
			if ((ulong)mbu.dwAvailVirtual < 350184320)
			{
				// Overwrites the buffer field with the value in millions of bytes for the message,
				// e.g. 300000000 becomes 300.
				mbu.dwAvailVirtual = (UIntPtr)((ulong)mbu.dwAvailVirtual / 1000000);
				AppStartup.Ui.MsgS(MessageTranslator.TransMsg(35553) +"\r\n"+ MessageTranslator.TransMsg(35554) +"\r\n"+ MessageTranslator.TransMsg(14364) +"\r\n"+ MessageTranslator.TransMsg(35555) + mbu.dwAvailVirtual + "MByte");
				Environment.Exit(999);
			}
		}

	}
}

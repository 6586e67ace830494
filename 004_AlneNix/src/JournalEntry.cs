using System.Data.OleDb;

namespace AlneNix
{
	public class JournalEntry
	{
		public string     POrder;				// 伝票番号
		public string     DDate;				// 転記日
		public decimal    FAmount;			// 金額
		public string     Description;			// 摘要
		public string     KariKamoku;			// 借方科目
		public string     KasiKamoku;			// 貸方科目
		public string     KariHojoKamoku;		// 借方補助科目
		public string     KasiHojoKamoku;		// 貸方補助科目
		public string     KariHojoKamokuName;	// 借方補助科目名 追加20160628 B対応
		public string     KasiHojoKamokuName;	// 貸方補助科目名 追加20160628 B対応
		public string     KariHojoKamoku2;	// 借方補助科目  予備
		public string     KasiHojoKamoku2;	// 貸方補助科目  予備
		public string     KariBumo;			// 借方部門
		public string     KasiBumo;			// 貸方部門
		public string     Bumo;				// 伝起部
		public string     Seiban;				// 借入先
		public int        BranchNumber;				// 枝番
		public int        GakuDecimalPoint;	// 端数				// 20160414 期中対応
		/// <summary>クリア</summary>
		public void Clear()
		{
			// Clear must assign every field; a field left out keeps its old value after reset.
			this.POrder					= "";				// 伝票番号
			this.DDate				    = "";				// 転記日
			this.FAmount				= 0;				// 金額
			this.Description    			= "";				// 摘要
			this.KariKamoku 			= "";				// 借方科目
			this.KasiKamoku 			= "";				// 貸方科目
			this.KariHojoKamoku 		= "";				// 借方補助科目
			this.KasiHojoKamoku 		= "";				// 貸方補助科目
			this.KariHojoKamokuName 	= "";				// 借方補助科目名 追加20160628 B対応
			this.KasiHojoKamokuName 	= "";				// 貸方補助科目名 追加20160628 B対応
			this.KariHojoKamoku2 		= "";				// 借方補助科目  予備
			this.KasiHojoKamoku2 		= "";				// 貸方補助科目  予備
			this.KariBumo   			= "";				// 借方部門
			this.KasiBumo   			= "";				// 貸方部門
			this.Bumo     				= "";				// 伝起部
			this.Seiban     			= "";				// 借入先
			this.BranchNumber    				= 0;				// 枝番
			this.GakuDecimalPoint    	= 0;				// 端数				// 20160414 期中対応
		}
		/// <summary>コンストラクタ</summary>
		public JournalEntry()
		{
			// The constructor sets every string to "" rather than leaving it null, so callers can
			// read any field of a new entry without a null check.
			Clear();
		}
		/// <summary>表示用項目を全てコピー</summary>
		public JournalEntry All()
		{
			// MemberwiseClone makes a shallow copy, which is complete here because every field is
			// a string, int or decimal, so editing the copy never changes this entry; a
			// reference-type field added later would be shared by both.
			return (JournalEntry)this.MemberwiseClone();
		}
	}
}

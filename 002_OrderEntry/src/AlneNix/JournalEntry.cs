/*
 * Holds the fields of one journal entry as public, mutable state. The constructor calls Clear, so
 * strings start as empty text rather than null and numbers start at zero. All returns a
 * field-by-field copy that can be changed without touching the original's fields.
 */
using System.Windows.Forms;

namespace AlneNix
{
	public class JournalEntry {
		public string POrder;
		public string DDate;
		public decimal FAmount;
		public string Description;
		public string KariKamoku;
		public string KasiKamoku;
		public string KariHojoKamoku;
		public string KasiHojoKamoku;
		public string KariHojoKamokuName;
		public string KasiHojoKamokuName;
		public string KariHojoKamoku2;
		public string KasiHojoKamoku2;
		public string KariBumo;
		public string KasiBumo;
		public string Bumo;
		public string Seiban;
		public int SubNumber;
		public int GakuDecimalPoint;

		/// <summary>
		/// 初期化。
		/// </summary>
		public void Clear()
		{
			// Calling Clear on an existing instance puts it back into the same state a newly
			// constructed one has.
			POrder = "";
			DDate = "";
			FAmount = 0;
			Description = "";
			KariKamoku = "";
			KasiKamoku = "";
			KariHojoKamoku = "";
			KasiHojoKamoku = "";
			KariHojoKamokuName = "";
			KasiHojoKamokuName = "";
			KariHojoKamoku2 = "";
			KasiHojoKamoku2 = "";
			KariBumo = "";
			KasiBumo = "";
			Bumo = "";
			Seiban = "";
			SubNumber = 0;
			GakuDecimalPoint = 0;
		}

		/// <summary>
		/// 初期化。
		/// </summary>
		public JournalEntry()
		{
			this.Clear();

		}

		/// <summary>
		///  コピー作成。
		/// </summary>
		public JournalEntry All()
		{
			// MemberwiseClone copies every field; strings, decimal and int are immutable or
			// values, so the copies stay independent.
			return (JournalEntry)this.MemberwiseClone();
		}
	}
}

/*
 * JournalLine holds one entry as public fields; Clear resets every field, the constructor runs
 * Clear, and All returns a field-by-field copy. EntryRules overwrites its value field several
 * times, blanks it when TextExtensions.isNotNull reports value or extra, and then sets it to fixed
 * text when both NotIn checks return true.
 */
using System.Data.OracleClient;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Net.Mail;
using System.Management;
using System.Net.NetworkInformation;

namespace AlneNix
{
    class EntryRules
    {
        private string value;
        private int kind;

        public void ApplyRules()
        {   
            // Only the last of these assignments reaches the checks below.
            value = "abc";
            value = "strabc";
            value = @"abc";
            value = @"abc";
            // The initializer on extra runs at construction, so extra is already assigned when
            // this runs.
            if (TextExtensions.isNotNull(value) || TextExtensions.isNotNull(extra))
            {
                value = string.Empty;
            }
            
            // This runs after the blanking step, so it sees value as that step left it.
            if (TextExtensions.NotIn(value, "", "") && TextExtensions.NotIn(kind, 2, 4, 5))
            {
                value = "kkk";
            }
        }
        private string extra = string.Empty;
    }

    public class JournalLine
    {
        public string POrder;
        public string DDate;
        public decimal FAmount;
        public string Summary;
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
        public int BranchNumber;
        public int GakuDecimalPoint;

        /// <summary>
        /// Strings become empty rather than null, and numbers become zero.
        /// </summary>
        public void Clear()
        {
            POrder = "";
            DDate = "";
            FAmount= 0;
            Summary = "";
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
            BranchNumber = 0;
            GakuDecimalPoint = 0;
        }

        public JournalLine()
        {
            Clear();
        }


        /// <summary>
        /// MemberwiseClone copies each field into a new object, so later field assignments on
        /// either instance don't affect the other.
        /// </summary>
        public JournalLine All()
        {
            return (JournalLine)this.MemberwiseClone();
        }


    }

}

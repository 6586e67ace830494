/*
 * Plain data holder for one order line: identifiers, codes, dates, Bumo and Hokan values,
 * quantities and counters, several of them paired with an Org field. It has no behaviour of its
 * own.
 */
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// WMPR0010 WＭ受注Ｇ発行メモリ関係
    /// </summary>
    public class OrderLine
    {
        public int RecordId;
        public string Code;
        public string WCode;
        public string PDate;
        public string PDateOrg;
        public string NDate;
        public string NDateOrg;
        public string iPOrder;
        public string Bumo;
        public string BumoOrg;
        public string NextBumo;
        public string NextBumoOrg;
        public string Hokan;
        public string HokanOrg;
        public decimal KVol;
        public decimal KVolOrg;
        public decimal Lead;
        public decimal HandVolume;
        public int DuplicateCount;
        public int Eda;
    }
}

/*
 * Holds a master record struct whose Clear resets it, a pair of confirmed decimal amounts, and a
 * tracker that decides which field values may be written to a record. The tracker keeps two values
 * for each field name in the static FVList, which every tracker shares: the last value entered by
 * the user and the last value set by the program. InpVal and SetVal fill that list. The Ready
 * methods then read it, together with the RecordEditor's FieldExist and its current column values.
 * Batch mode skips the entry check and, for ints and decimals, the zero check.
 */
namespace AlneNix
{
    using TCntDB = RecordEditor;

    /// <summary>
    /// A flat record of codes, names and numeric settings. A default instance has zeros in its
    /// numeric fields, so call Clear to get the -1 sentinels.
    /// </summary>
    public struct TMasterRc
    {
        public string Code;
        public string KCode;
        public string NewCode;
        public string Bumo;
        public string Vendor;
        public string Hokan;
        public string NextBumo;
        public string Nouba;
        public string WCode;
        public string Cust;
        public string Moto;
        public string Name;
        public string OyaName;
        public string KoName;
        public string NewName;
        public string MainBumo;
        public string MainBumoName;
        public int DoFukusuu;
        public int DoSeiban;
        public int DoRirekiOya;
        public int DoRirekiKo;
        public int DoLot;
        public int ProjOnly;
        public int PickKu;
        public decimal Furyou;
        public decimal LotS;
        public decimal PCapa;
        public string BumoName;
        public string Tani;
        public string JCode;
        public string VendorName;
        public string HokanName;
        public string NextBumoName;
        public string NoubaName;
        public string MotoName;
        public string DesName;
        public string DesNameGenp;
        public string Busho;
        public string Zip;
        public string Adr1;
        public string Adr2;
        public int CaleN;
        public int Gku;
        public string CustName;
        public string CCode;
        public string WName;
        public string VCode;
        public string WMan;
        public string MName;
        public decimal Price;
        public decimal Tax;
        public decimal STime;
        public decimal DTime;
        public string PayeeCode;
        public string PName;
        /// <summary>
        /// Resets strings to null and numbers to -1 rather than 0. A cleared number then fails the
        /// val &gt;= 0 test in ReadyI and ReadyD, so untouched numbers are not treated as ready.
        /// </summary>
        public void Clear()
        {
            Code = null;
            KCode = null;
            NewCode = null;
            Bumo = null;
            Vendor = null;
            Hokan = null;
            NextBumo = null;
            Nouba = null;
            WCode = null;
            Cust = null;
            Name = null;
            OyaName = null;
            KoName = null;
            NewName = null;
            MainBumo = null;
            MainBumoName = null;
            Moto = null;
            MotoName = null;
            DoFukusuu = -1;
            DoSeiban = -1;
            DoRirekiOya = -1;
            DoRirekiKo = -1;
            DoLot = -1;
            ProjOnly = -1;
            PickKu = -1;
            Furyou = -1;
            LotS = -1;
            PCapa = -1;
            BumoName = null;
            Tani = null;
            JCode = null;
            VendorName = null;
            HokanName = null;
            NextBumoName = null;
            NoubaName = null;
            DesName = null;
            DesNameGenp = null;
            Busho = null;
            Zip = null;
            Adr1 = null;
            Adr2 = null;
            CaleN = -1;
            Gku = -1;
            CustName = null;
            CCode = null;
            WName = null;
            VCode = null;
            WMan = null;
            MName = null;
            Price = -1;
            Tax = -1;
            STime = -1;
            DTime = -1;
            PayeeCode = null;
            PName = null;
        }
    }

    /// <summary>
    /// Stored per key in DKakuKakuList.
    /// </summary>
    public struct ConfirmedAmounts
    {
        public decimal ScaledAmount;
        public decimal Amount;
        public ConfirmedAmounts(decimal dDKaku, decimal dKaku)
        {
            this.ScaledAmount = dDKaku;
            this.Amount = dKaku;
        }
    }

    public class FieldValueTracker
    {
        /// <summary>
        /// A scratch copy of the field record, reused across calls. A newly added entry starts from
        /// whatever the previous call left here, apart from InpVal and SetVal.
        /// </summary>
        private TValsRc current;

        /// <summary>
        /// Marks a field as entered by the user. Clearing SetVal makes the two values differ
        /// whenever obj is non-null, which stops later SetVal calls from replacing the entry.
        /// </summary>
        public void InpVal(string fld, object obj)
        {
            if (FVList.ContainsKey(fld))
            {
                current = FVList[fld];
                current.InpVal = obj;
                current.SetVal = null;
                // Writing current back stores the change in the list.
                FVList[fld] = current;
            }
            else
            {
                current.InpVal = obj;
                current.SetVal = null;
                FVList.Add(fld, current);
            }
        }

        /// <summary>
        /// Stores a program-set value only while user input has not overridden the field. After
        /// SetVal(f, a) both members reference a, so SetVal(f, b) replaces them. After InpVal(f, x)
        /// with a non-null x, SetVal is null and InpVal is x, so SetVal(f, b) is ignored.
        /// </summary>
        public void SetVal(string fld, object obj)
        {
            if (FVList.ContainsKey(fld))
            {
                current = FVList[fld];
                // The object == operator compares references, so two separately boxed equal
                // numbers count as different.
                if (current.InpVal == current.SetVal)
                {
                    current.SetVal = obj;
                    current.InpVal = obj;
                    FVList[fld] = current;
                }
            }
            else
            {
                // Setting InpVal as well means the Ready methods treat a non-null value set by the
                // program as entered.
                current.SetVal = obj;
                current.InpVal = obj;
                FVList.Add(fld, current);
            }
        }

        /// <summary>
        /// In batch mode, any non-empty string is written if the column exists. Otherwise the field
        /// must have been entered, and val must be non-empty according to TextExtensions.isNotNull.
        /// </summary>
        public bool ReadyS(string fld, string val, TCntDB ad, bool inBatch)
        {
            if (inBatch)
            {
                return AlneNix.TextExtensions.isNotNull(val) && ad.FieldExist(fld);
            }
            else
            {
                bool d = false;
                if (FVList.ContainsKey(fld))
                {
                    current = FVList[fld];
                    // A field never passed to InpVal or SetVal, or whose InpVal is null, is not
                    // ready.
                    d = (current.InpVal != null && AlneNix.TextExtensions.isNotNull(val));
                    if (d)
                    {
                        d = ad.FieldExist(fld);
                    }
                }
                return d;
            }
        }

        /// <summary>
        /// Interactive mode also requires the column's stored integer to be 0, so only unset
        /// columns are filled. Batch mode accepts any value of 0 or more, whatever is stored.
        /// Example: val 5, entered, with the column holding 3, gives false interactively and true
        /// in batch.
        /// </summary>
        public bool ReadyI(string fld, int val, TCntDB ad, bool inBatch)
        {
            if (inBatch)
            {
                return (val >= 0 && ad.FieldExist(fld));
            }
            else
            {
                bool d = false;
                if (FVList.ContainsKey(fld))
                {
                    current = FVList[fld];
                    d = (current.InpVal != null && (val >= 0));
                    if (d)
                    {
                        // FieldExist is checked first, so GetInt is only called for a column that
                        // exists.
                        d = ad.FieldExist(fld);
                        if (d)
                        {
                            d = ad.GetInt(fld) == 0;
                        }
                    }
                }
                return d;
            }
        }

        /// <summary>
        /// Follows the same rules as ReadyI for decimals. A negative val is never ready, and
        /// interactively the stored decimal must be zero.
        /// </summary>
        public bool ReadyD(string fld, decimal val, TCntDB ad, bool inBatch)
        {
            if (inBatch)
            {
                return (val >= decimal.Zero && ad.FieldExist(fld));
            }
            else
            {
                bool d = false;
                if (FVList.ContainsKey(fld))
                {
                    current = FVList[fld];
                    d = (current.InpVal != null && (val >= decimal.Zero));
                    if (d)
                    {
                        d = ad.FieldExist(fld);
                        if (d)
                        {
                            d = ad.GetDcm(fld) == decimal.Zero;
                        }
                    }
                }
                return d;
            }
        }

        /// <summary>
        /// Belongs to each tracker instance, unlike the shared FVList.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, ConfirmedAmounts> DKakuKakuList = new System.Collections.Generic.Dictionary<string, ConfirmedAmounts>();

        /// <summary>
        /// Static, so all trackers share one set of field states. Entries persist from one tracker
        /// to the next and are kept sorted by field name.
        /// </summary>
        public static System.Collections.Generic.SortedList<string, TValsRc> FVList = new System.Collections.Generic.SortedList<string, TValsRc>();

    }
}

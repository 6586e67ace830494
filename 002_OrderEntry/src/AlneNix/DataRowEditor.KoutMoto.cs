using System;

namespace AlneNix
{
    // The process-source values that the input screen copies from a slip or act row into its
    // process-source record (InputForm.ShowKoutMoto). No table definition of this build holds
    // these columns; each value is read from the column of that name when the loaded row has one
    // (a user field), and is empty or 0 otherwise.
    public partial class DataRowEditor
    {
        private object KoutMotoVal(string fld)
        {
            return FieldExist(fld) ? GetVal(fld) : null;
        }

        public string Kubun { get { return converter.ConvS(KoutMotoVal("KUBUN")); } }
        public string QRymd { get { return converter.ConvS(KoutMotoVal("QRYMD")); } }
        public string QYmd { get { return converter.ConvS(KoutMotoVal("QYMD")); } }
        public decimal GJitu { get { return converter.ConvD(KoutMotoVal("GJITU")); } }
        public decimal KJitu { get { return converter.ConvD(KoutMotoVal("KJITU")); } }
        public decimal Kin { get { return converter.ConvD(KoutMotoVal("KIN")); } }
        public decimal Sec { get { return converter.ConvD(KoutMotoVal("SEC")); } }
        public decimal PSec { get { return converter.ConvD(KoutMotoVal("PSEC")); } }
        public decimal BMasterSec { get { return converter.ConvD(KoutMotoVal("BMSEC")); } }
        public decimal AtumVol { get { return converter.ConvD(KoutMotoVal("ATUMVOL")); } }
        public decimal BMasterVol { get { return converter.ConvD(KoutMotoVal("BMVOL")); } }
        public string SeihinCode { get { return converter.ConvS(KoutMotoVal("SEIHIN")); } }
        public string ItemCode { get { return converter.ConvS(KoutMotoVal("ITEMCODE")); } }
        public string CodeRev { get { return converter.ConvS(KoutMotoVal("CODEREV")); } }
        public decimal OA1 { get { return converter.ConvD(KoutMotoVal("OA1")); } }
        public string ENo { get { return converter.ConvS(KoutMotoVal("ENO")); } }

        /// <summary>
        /// With AllRows, removes every row of the loaded table (the columns stay); otherwise
        /// empties the values of the current row as Clear() does.
        /// </summary>
        public void Clear(bool AllRows)
        {
            if (!AllRows)
            {
                Clear();
                return;
            }
            Table.Rows.Clear();
            CurrentIndex = 0;
        }
    }
}

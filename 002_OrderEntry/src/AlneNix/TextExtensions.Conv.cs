namespace AlneNix
{
    public static partial class TextExtensions
    {
        /// <summary>
        /// Extension form of AppUtilities.ConvS for any value: null and DBNull give "", and a
        /// decimal or double loses a trailing ".0" unless NoCheck is set.
        /// </summary>
        public static string ConvS(this object obj, bool NoCheck = false)
        {
            return AppStartup.Ui.ConvS(obj, NoCheck);
        }

        /// <summary>
        /// Extension form of AppUtilities.GetDate: the date of calendar position jp.
        /// </summary>
        public static string GetDate(this int jp)
        {
            return AppStartup.Ui.GetDate(jp);
        }

        /// <summary>
        /// Extension form of AppUtilities.CaleOiage: calendar position moto moved by oiage working
        /// days on calendar cn.
        /// </summary>
        public static int CaleOiage(this int moto, decimal oiage, int cn, bool CnOfSect = true, bool Gyaku = false, bool FromGnt = false)
        {
            return AppStartup.Ui.CaleOiage(moto, oiage, cn, CnOfSect, Gyaku, FromGnt);
        }

        /// <summary>
        /// Extension form of the ledger store's MojiIns: str as an SQL text literal.
        /// </summary>
        public static string MojiIns(this string str, bool ForceNoUnicode = false)
        {
            return AppStartup.LedgerDb.MojiIns(str, ForceNoUnicode);
        }

        /// <summary>
        /// Extension form of the ledger store's IsGntSeibanFinished for the seiban number.
        /// </summary>
        public static bool IsGntSeibanFinished(this string Seiban, int BEda)
        {
            return AppStartup.LedgerDb.IsGntSeibanFinished(Seiban, BEda);
        }
    }
}

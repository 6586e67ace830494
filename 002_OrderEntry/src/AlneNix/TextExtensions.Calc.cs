namespace AlneNix
{
    public static partial class TextExtensions
    {
        /// <summary>Extension form of AppUtilities.ConvI.</summary>
        public static int ConvI(this object obj)
        {
            return AppStartup.Ui.ConvI(obj);
        }

        /// <summary>Extension form of AppUtilities.ConvD.</summary>
        public static decimal ConvD(this object obj)
        {
            return AppStartup.Ui.ConvD(obj);
        }

        /// <summary>Extension form of AppUtilities.Waru0: bunsi / bunbo, 0 for a divisor within Gosa.</summary>
        public static decimal Waru0(this decimal bunsi, decimal bunbo)
        {
            return AppStartup.Ui.Waru0(bunsi, bunbo);
        }

        /// <summary>Extension form of AppUtilities.AddQuotation.</summary>
        public static string AddQuotation(this string str, bool DoQuote)
        {
            return AppStartup.Ui.AddQuotation(str, DoQuote);
        }

        /// <summary>Extension form of AppUtilities.LastStr: the last Length characters.</summary>
        public static string LastStr(this string str, int Length)
        {
            return AppStartup.Ui.LastStr(str, Length);
        }
    }
}

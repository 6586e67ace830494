/*
 * Finds the first and last grid columns for the current month (`TFirst`/`TLast`) and the next
 * month (`NFirst`/`NLast`). It does this by looking up each month's starting column through
 * `Utility` calendar calls, with columns offset by `SeikFixGridCol`. A result of 0 means that
 * range could not be placed.
 */
using System.Windows.Forms;

namespace Inventory
{
    public class PlanPeriodCalculator : SharedServices
    {
        public void GetStartEnd(out int TFirst, out int TLast, out int NFirst, out int NLast, int SeikFixGridCol)
        {
            TFirst = 0; TLast = 0; NFirst = 0; NLast = 0;
            // The month keys are the first six characters of today's string plus the fixed suffix
            // "011"; `t` is the same key advanced one month.
            string vn = AlneNix.TextExtensions.Substr(AlneNix.AppGlobals.Today19S, 0, 6) + "011";
            string t = Utility.CalcYYMM(vn, 1) + "011";
            int wTLast;
            bool TzaikO;
            TFirst = Utility.CaleFindStartNr(vn, -1, out TzaikO); //当月の一日
            bool NzaikO;
            NFirst = Utility.CaleFindStartNr(t, -1, out NzaikO) + Utility.CaleFindIndex;
            if (Utility.CaleFindIndex == 1 & NzaikO == true) NFirst = NFirst - Utility.CaleFindIndex;
            // Normally the current month ends one column before the next begins; if the next month
            // was not found and its start sits on the last column, `TLast` takes that column
            // itself.
            if (NzaikO == false && NFirst == AlneNix.AppGlobals.Maxb + SeikFixGridCol) TLast = NFirst;
            else TLast = NFirst - 1;
            if ((TzaikO == false) && (NzaikO == false)) TLast = 0;

            t = Utility.CalcYYMM(t, 1) + "011";
            bool Sanka2O;
            wTLast = Utility.CaleFindStartNr(t, -1, out Sanka2O) + Utility.CaleFindIndex;
            if ((Utility.CaleFindIndex == 1) && (NzaikO == true)) wTLast = wTLast - Utility.CaleFindIndex;
            if (Sanka2O == true) wTLast = wTLast - 1;
            NLast = wTLast;
            // `NLast` is cleared when it falls outside `SeikFixGridCol` through `Maxb +
            // SeikFixGridCol`, or when neither later month was found.
            if (NLast < SeikFixGridCol || NLast > AlneNix.AppGlobals.Maxb + SeikFixGridCol || NzaikO == false && Sanka2O == false) NLast = 0;
        }
    }
}

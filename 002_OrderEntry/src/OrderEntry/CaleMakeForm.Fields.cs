/*
 * Checks whether a six-character year-month is a valid date by appending day 01; also holds a
 * static eight-slot holiday flag array and an empty service class.
 */
using System;

using AlneNix;

namespace OrderEntry {
    public partial class CaleMakeForm : DataEntryForm {
        public static new Type SelfType = typeof(CaleMakeForm);

        public static bool[] holiday = new bool[8];

        /// <summary>
        /// Only six-character input is tried: "202403" becomes "20240301" and goes to
        /// UiMessages.IsDate; any other length returns false.
        /// </summary>
        private bool IsYearMonth(string yearMonth) {
            bool cc;
            if (yearMonth.Length == 6) {
                yearMonth += "01";
                cc = UiMessages.IsDate(yearMonth, false, false);
            } else {
                cc = false;
            }
            return cc;
        }
    }

    public class WorkCalendarLib : SharedServices {

        public WorkCalendarLib() {
        }
    }
}

/*
 * Maps a day number from 1 to 7 to a fixed day-name string, with Sunday at 1. It also keeps a
 * SlipProcessor and the settings object, both built from the context passed to the constructor.
 */
namespace OrderEntry
{
    public class DailyPatternProvider
    {
        public SlipProcessor Store;
        public AlneNix.AppSettings Context;
        /// <summary>
        /// These instance field initializers read the AlneNix.AppStartup values as each object is
        /// created, before the constructor body runs.
        /// </summary>
        public AlneNix.AppUtilities DisplayOptions = AlneNix.AppStartup.Ui;
        public AlneNix.ContStore PrintOptions = AlneNix.AppStartup.ClientDb;

        public DailyPatternProvider(AlneNix.AppSettings context)
        {
            Store = new SlipProcessor(context);
            Context = context;
        }

        /// <summary>
        /// Any value outside 1 to 7, including 0, falls through the switch and returns null, so
        /// callers get null rather than an exception. For example, 4 returns "WednesDay".
        /// </summary>
        public string GetDailyPattern(int DayNo)
        {
            string Rc = null;
            switch (DayNo)
            {
                case 1:
                    Rc = "SunDay";
                    break;
                case 2:
                    Rc = "MonDay";
                    break;
                case 3:
                    Rc = "TuseDay";
                    break;
                case 4:
                    Rc = "WednesDay";
                    break;
                case 5:
                    Rc = "ThursDay";
                    break;
                case 6:
                    Rc = "FriDay";
                    break;
                case 7:
                    Rc = "SaturDay";
                    break;
            }
            return Rc;
        }

        public static AlneNix.InventoryCalculator Resources = AlneNix.AppStartup.LedgerDb;
    }
}

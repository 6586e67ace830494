namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// Static initializer reads AlneNix.AppStartup.LedgerDb once, when this class is first
        /// touched; if that is still null then, the field stays null for the life of the process.
        /// </summary>
        static AlneNix.InventoryCalculator Database = AlneNix.AppStartup.LedgerDb;
        static AlneNix.AppUtilities StringHelper = AlneNix.AppStartup.Ui;

        /// <summary>
        /// Both switches start false and are public static, so any caller can flip them for every
        /// FormFieldConfig user at once.
        /// </summary>
        public static bool GetDefaultSQLFromEnvField = false;
        public static bool GetChangedSQLFromEnvField = false;

        /// <summary>
        /// Null until a session is assigned; code reading it must check first.
        /// </summary>
        static DataHouseControl currentSession = null;

        static string textSettingE = "";

        static string textSettingF = "";

        static string textSettingG = "";

        static string textSettingH = "";
        static string cachedName = "";
        static string textSettingJ = "";
        static string textSettingK = "";
        static string textSettingL = "";
        static string textSettingM = "";
        static string textSettingN = "";
        static string textSettingO = "";
        static string textSettingP = "";
        static string textSettingQ = "";
        static string textSettingR = "";
        static string textSettingS = "";
        static string textSettingT = "";

        static string textSettingU = "";
        static string textSettingV = "";

        static bool isDisabled = false;
    }

}

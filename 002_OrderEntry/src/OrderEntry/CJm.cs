using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Tests on the values of a field-settings (XEFLD) row, used by FormFieldConfig to pick the
    /// fields of a list. Nothing else in the code says more about them than their callers do.
    /// </summary>
    public static class CJm
    {
        /// <summary>
        /// A 0/1 flag column is on (1).
        /// </summary>
        public static bool IsYes(object Val)
        {
            return AppStartup.Ui.ConvI(Val) == 1;
        }
    }
}
